/*
 * Shows a fixed conversation as on-screen boxes of text, speaker name and portrait, one line at a
 * time. Start fills the list of lines and calls BeginConversation, which resets the position and
 * shows the dialog. Update moves to the next line on each Space press and hides the dialog after
 * the last one. OnGUI reads the current line only when the page has just turned, caches what to
 * draw, then draws it every GUI pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogSystem : MonoBehaviour {

	public GUISkin gui_skin;
	/// <summary>
	/// Each entry is a Hashtable with a "text" string, an optional "speaker" name and an optional
	/// "portrait" name.
	/// </summary>
	protected List<object> lines;
	protected int current_line;
	/// <summary>
	/// Exclusive bound: equals lines.Count, so a list of 12 lines is shown for indices 0 to 11.
	/// </summary>
	protected int end_line;
	protected bool showing;
	/// <summary>
	/// Set whenever current_line changes so that OnGUI refreshes its cached text, name and portrait
	/// once instead of on every GUI event.
	/// </summary>
	protected bool turned_page_last_frame;
	protected string text_to_display;
	protected string speaker_name;
	protected Texture portrait_to_display;
	public Texture[] portraits;

	public void Start() {
		this.lines = new List<object>() {
			new Hashtable(){
				{"speaker", "Harek"},
				{"text", "Hi there! We're here to demonstrate a simple dialog system! (Hit Space to turn the page.)"}
			},
			new Hashtable(){
				{"speaker", "Harek"},
				{"text", "To set this system up, create an empty GameObject in your project and attach this script to it, eg. by dragging and dropping."}
			},
			new Hashtable(){
				{"speaker", "Rollo"},
				{"text", "Each conversation is a List of Hash (dictionary) objects. Each item in that List normally contains a field called 'text' which is what we say, and one called 'speaker' which identifies the name and portrait to show."}
			},
			new Hashtable(){
				{"speaker", "Hazel"},
				{"text", "For instance, a typical line looks like this: {\"speaker\":\"Harek\",\"text\":\"Hazel, you're way more awesome than me.\"},"}
			},
			new Hashtable(){
				{"speaker", "Harek"},
				{"text", "Haz... I mean, hey!"}
			},
			new Hashtable(){
				{"speaker", "Harek"},
				{"text", "Word wrapping is important for long monologs like this one. You should specify a GUISkin other than the default. Do that by dragging one over to the public variable 'gui_skin' on this script's GameObject. We're using the free APT_GUI skin by Tessmark, free on the Asset Store. (Thanks!) Click on the skin, in this case called APT, select 'Box', and check the checkbox marked 'Word Wrap'. You might want to set 'Alignment' to 'Upper Left' too."}
			},
			new Hashtable(){
				{"speaker", "Hazel"},
				{"text", "Upper left alignment? I thought you were Chaotic, not Lawful."}
			},
			new Hashtable(){
				{"speaker", "Rollo"},
				{"text", "If you want, you can specify a field called 'portrait' that overrides the 'speaker' field. That feature is meant for when you have several portraits for one character, and want to display the name 'Harek' but show the portrait called 'Harek_Cowering'."}
			},
			new Hashtable(){
				{"speaker", "Harek"},
				{"text", "*grumbles* Anyway, the portraits are stored as a public variable of user-changeable length. Just drag and drop images into it. Then you can reference them with the 'portrait' variable, so long as you use exactly the same name. (Case-sensitive.)"}
			},
			new Hashtable(){
				{"speaker", "Rollo"},
				{"text", "The OnGUI function draws the text box, speaker name, and portrait in particular locations and sizes, but of course you can change those to suit your needs."}
			},
			new Hashtable(){
				{"speaker", "Hazel"},
				{"text", "We hope this little demo is helpful! The script (at least this version of it) is free as public domain. Not the portraits though; those are from Mirelle, who takes commissions at portraits.example."}
			},
			new Hashtable(){
				{"speaker", "Harek"},
				{"text", "Feedback is welcome. This version of the demo has only one conversation built in, so there needs to be a way to pass Hash objects to the system. That much should be simple. Ideally it'd handle branching conversations, but that's a more advanced topic. We're done here for now! Hit Space and the dialog system will close."}
			},
		};

		this.BeginConversation();
	}

	/// <summary>
	/// The list must hold at least one line, because OnGUI reads lines[0] as soon as showing is
	/// true.
	/// </summary>
	public void BeginConversation() {
		current_line = 0;
		end_line = lines.Count;
		showing = true;
		turned_page_last_frame = true;
		Debug.Log(showing);
		Debug.Log(current_line);
		Debug.Log(end_line);
	}

	public void Update() {
		if (showing && Input.GetKeyDown(KeyCode.Space)) {
			current_line++;
			turned_page_last_frame = true;
			// The index grows by exactly one per press from 0, so it reaches end_line and hides
			// the dialog before OnGUI can index past the list.
			if (current_line == end_line) {
				showing = false;
			}
		}
	}

	/// <summary>
	/// Linear search for the first texture whose name equals the given value, case-sensitively;
	/// returns null and logs a warning when none matches.
	/// </summary>
	public Texture GetPortrait(object name) {
		foreach (Texture candidate in portraits) {
			if (object.Equals(candidate.name, name)) {
				return candidate;
			}
		}

		Debug.LogWarning("Portrait '" + name + "' is missing.");
		return null;
	}

	public void OnGUI() {
		if (showing) {
			GUI.skin = gui_skin;

			if (turned_page_last_frame) {
				var line = lines[current_line] as Hashtable;
				text_to_display = line["text"] as string;
				// A missing "speaker" key gives an empty string, which hides the name box and the
				// portrait.
				speaker_name = (line["speaker"] ?? string.Empty) as string;
				if (!string.IsNullOrEmpty(speaker_name)) {
					// A non-empty "portrait" value overrides the speaker name when looking up the
					// texture.
					string portrait_name = line["portrait"] as string;
					portrait_to_display = GetPortrait(string.IsNullOrEmpty(portrait_name) ? speaker_name : portrait_name);
				} else {
					portrait_to_display = null;
				}
				turned_page_last_frame = false;
			}

			// The text box sits right of the 150-pixel-wide name and portrait column.
			GUI.Box(new Rect(150, 0, 700, 300), text_to_display);

			if (!string.IsNullOrEmpty(speaker_name))
				GUI.Box(new Rect(0, 0, 150, 75), speaker_name);

			// Unity's implicit bool is false for a null texture, so a failed lookup draws no
			// portrait box.
			if (portrait_to_display)
				GUI.Box(new Rect(0, 75, 150, 150), portrait_to_display);
		}
	}
}
