// Plays the host's part that Unity plays: attaches DialogSystem, calls Start once, then runs one
// frame at once and one for each key pressed, passing Space on. Escape quits.
using System;
using UnityEngine;

var dialog = new DialogSystem {
	gui_skin = new GUISkin(),
	portraits = new[] { new Texture { name = "Harek" }, new Texture { name = "Rollo" }, new Texture { name = "Hazel" } },
};
dialog.Start();

var key = default(ConsoleKeyInfo);
do {
	Input.key_down_this_frame = key.Key == ConsoleKey.Spacebar ? KeyCode.Space : KeyCode.None;
	dialog.Update();
	dialog.OnGUI();
	key = Console.ReadKey(true);
} while (key.Key != ConsoleKey.Escape);
