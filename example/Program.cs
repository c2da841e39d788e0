// The example does the engine's part: it loads scene 0 and plays it from typed commands, one a line:
// "N KEY..." plays N frames (60 a second) holding those keys; "click TEXT" presses the button whose caption
// starts with TEXT. After each command it prints the frame count, the drawn objects and the screen's text.
using System;
using System.Linq;
using UnityEngine;

Engine.Load(Scene0.Build);
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith('#'))
        continue;
    if (words[0] == "click")
    {
        Engine.Click(line.Trim().Substring(5).Trim());
        Engine.Frame();
    }
    else if (int.TryParse(words[0], out int frames) && words.Skip(1).All(w => Enum.TryParse(w, out KeyCode _)))
    {
        KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames && !Engine.HasQuit; i++)
            Engine.Frame(keys);
    }
    else
    {
        Console.WriteLine("unknown command: " + line);
        continue;
    }
    Console.WriteLine("frame " + Engine.FrameCount + (Engine.HasQuit ? " (quit)" : ""));
    foreach (IGrouping<string, SpriteRenderer> drawn in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().GroupBy(r => r.gameObject.name))
        Console.WriteLine("  " + drawn.Key + " " + string.Join(" ", drawn.Select(r => $"({r.transform.position.x:0.0}, {r.transform.position.y:0.0})")));
    foreach (string text in Engine.ScreenText)
        Console.WriteLine("  | " + text.Trim());
}
PlayerPrefs.Save();
