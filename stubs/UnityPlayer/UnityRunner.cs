// Plays Unity's part for the game: creates the CandyUnityHost component, sends it the Unity messages Start and
// then, frame after frame at a fixed step, Update and OnGUI (for the layout and the repaint), feeds typed input
// into the UnityEngine.Input stand-in, and prints what the last frame drew.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace UnityPlayer
{
	public class UnityRunner
	{
		public const float FrameSeconds = 1f / 30f;

		private CandyUnityHost host;

		public void Start()
		{
			host = new CandyUnityHost();
			Send("Start");
		}

		public void Frame()
		{
			// The step is fixed here, unlike Unity, where deltaTime is the measured length of the
			// last frame.
			Time.deltaTime = FrameSeconds;
			Send("Update");
			// the camera renders the scene over the whole screen, then each GUI event reaches OnGUI
			FrameRecord.Clear();
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current = new Event { type = type };
				Send("OnGUI");
			}
			Input.NextFrame();
		}

		// Held for that many frames (at least one), then released for one frame.
		public void Hold(KeyCode key, float seconds)
		{
			Input.SetKey(key, true);
			for (int i = Math.Max(1, Frames(seconds)); i > 0; i--)
				Frame();
			Input.SetKey(key, false);
			Frame();
		}

		public void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Frame();
			Input.SetKey(key, false);
			Frame();
		}

		public void Click(float x, float y)
		{
			Input.SetMouse(x, y, true);
			Frame();
			Input.SetMouse(x, y, false);
			Frame();
		}

		public void Wait(float seconds)
		{
			for (int i = Frames(seconds); i > 0; i--)
				Frame();
		}

		public string Screen()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("room " + AdventureLib.AdventureGameState.Instance?.CurrentRoom?.Name);
			foreach (DrawnItem item in FrameRecord.Items)
			{
				string what = item.IsText ? "text \"" + item.Name + "\"" : "image " + item.Name;
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1} {2}", what, item.X, item.Y));
			}
			return text.ToString();
		}

		// One command a line: hold KEY SECONDS, press KEY, click X Y, wait SECONDS, screen, quit.
		// Returns false on quit.
		public bool Execute(string line, TextWriter output)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;

			KeyCode key;
			float a, b;
			switch (words[0].ToLowerInvariant())
			{
				case "hold":
					if (words.Length == 3 && ParseKey(words[1], out key) && ParseNumber(words[2], out a))
						Hold(key, a);
					else
						output.WriteLine("usage: hold KEY SECONDS (KEY is a UnityEngine.KeyCode name)");
					break;
				case "press":
					if (words.Length == 2 && ParseKey(words[1], out key))
						Press(key);
					else
						output.WriteLine("usage: press KEY (KEY is a UnityEngine.KeyCode name)");
					break;
				case "click":
					if (words.Length == 3 && ParseNumber(words[1], out a) && ParseNumber(words[2], out b))
						Click(a, b);
					else
						output.WriteLine("usage: click X Y");
					break;
				case "wait":
					if (words.Length == 2 && ParseNumber(words[1], out a))
						Wait(a);
					else
						output.WriteLine("usage: wait SECONDS");
					break;
				case "screen":
					output.Write(Screen());
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + line.Trim());
					break;
			}
			return true;
		}

		private static int Frames(float seconds)
		{
			return (int)Math.Round(seconds / FrameSeconds);
		}

		// A KeyCode name, any case; numbers are not key names.
		private static bool ParseKey(string word, out KeyCode key)
		{
			return Enum.TryParse(word, true, out key) && char.IsLetter(word[0]);
		}

		private static bool ParseNumber(string word, out float value)
		{
			return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0f;
		}

		// Unity finds a message by name among the component's methods, private ones and those of its base classes included.
		private void Send(string message)
		{
			for (Type type = host.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					// An exception from a message stops the run here, unlike Unity, which logs it
					// and keeps sending messages.
					method.Invoke(host, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
