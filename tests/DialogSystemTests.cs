using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, since the stand-in's state is static.
public class DialogSystemTests {

	// Gives its own lines, as a script built on DialogSystem would.
	class Conversation : DialogSystem {
		public Conversation(params Hashtable[] given) {
			portraits = Portraits("Harek", "Harek_Cowering");
			lines = new List<object>(given);
		}

		public void Add(Hashtable line) {
			lines.Add(line);
		}
	}

	static Texture[] Portraits(params string[] names) {
		return names.Select(name => new Texture { name = name }).ToArray();
	}

	// One frame as the host runs it: the key of that frame, Update, then OnGUI.
	static string[] Frame(DialogSystem dialog, KeyCode key = KeyCode.None) {
		// Redirecting the console turns GUI.Box and Debug output into strings, and a new writer
		// each frame returns only this frame's lines.
		var output = new StringWriter();
		Console.SetOut(output);
		Input.key_down_this_frame = key;
		dialog.Update();
		dialog.OnGUI();
		// Empty entries are dropped, so a frame that draws nothing gives an empty array.
		return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	static string[] Page(string text, string speaker = null, string portrait = null) {
		// The expected order is text, speaker, then portrait, and a null argument leaves out its
		// box.
		var boxes = new List<string> { "Box (150, 0, 700, 300): " + text };
		if (speaker != null)
			boxes.Add("Box (0, 0, 150, 75): " + speaker);
		if (portrait != null)
			boxes.Add("Box (0, 75, 150, 150): texture " + portrait);
		return boxes.ToArray();
	}

	static DialogSystem Demo() {
		var dialog = new DialogSystem { portraits = Portraits("Rollo", "Harek", "Hazel") };
		dialog.Start();
		return dialog;
	}

	[Fact]
	public void StartShowsTheDemosFirstPage() {
		Assert.Equal(Page("Hi there! We're here to demonstrate a simple dialog system! (Hit Space to turn the page.)", "Harek", "Harek"), Frame(Demo()));
	}

	[Fact]
	public void SpaceTurnsThePageAndClosesAfterTheLastLine() {
		var dialog = Demo();
		// Two frames without Space print the same page, so only a Space frame advances.
		Assert.Equal(Frame(dialog), Frame(dialog));
		Frame(dialog, KeyCode.Space);
		Assert.Equal(Page("Each conversation is a List of Hash (dictionary) objects. Each item in that List normally contains a field called 'text' which is what we say, and one called 'speaker' which identifies the name and portrait to show.", "Rollo", "Rollo"), Frame(dialog, KeyCode.Space));
		for (int line = 3; line < 11; line++)
			Frame(dialog, KeyCode.Space);
		Assert.StartsWith("Box (150, 0, 700, 300): Feedback is welcome.", Frame(dialog, KeyCode.Space)[0]);
		Assert.Empty(Frame(dialog, KeyCode.Space));
		Assert.Empty(Frame(dialog, KeyCode.Space));
	}

	[Fact]
	public void PortraitFieldPicksTheImageAndNamesMatchWithCase() {
		var dialog = new Conversation(
			new Hashtable { { "speaker", "Harek" }, { "portrait", "Harek_Cowering" }, { "text", "Eek." } },
			new Hashtable { { "speaker", "harek" }, { "text", "Who?" } });
		dialog.BeginConversation();
		Assert.Equal(Page("Eek.", "Harek", "Harek_Cowering"), Frame(dialog));
		// The speaker's case differs from every portrait name, so the warning prints first and no
		// portrait box follows.
		Assert.Equal(new[] { "Warning: Portrait 'harek' is missing." }.Concat(Page("Who?", "harek")), Frame(dialog, KeyCode.Space));
	}

	[Fact]
	public void LineWithoutSpeakerShowsTheTextBoxAlone() {
		var dialog = new Conversation(new Hashtable { { "text", "The wind howls." } });
		dialog.BeginConversation();
		Assert.Equal(Page("The wind howls."), Frame(dialog));
	}

	[Fact]
	public void BeginConversationStartsAgainWithTheLinesItFinds() {
		var dialog = new Conversation(new Hashtable { { "speaker", "Harek" }, { "text", "Hello." } });
		dialog.BeginConversation();
		Frame(dialog);
		dialog.Add(new Hashtable { { "text", "Later." } });
		// The line added after BeginConversation is not shown, and Space ends the conversation
		// after its one line.
		Assert.Empty(Frame(dialog, KeyCode.Space));
		// Calling BeginConversation again restarts at the first line and now reaches the added
		// one.
		dialog.BeginConversation();
		Assert.Equal(Page("Hello.", "Harek", "Harek"), Frame(dialog));
		Assert.Equal(Page("Later."), Frame(dialog, KeyCode.Space));
	}
}
