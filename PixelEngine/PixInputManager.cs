using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
	/// <summary>
	/// Named inputs mapped onto keys, read from Unity once per frame. A mouse click is a Tap gesture.
	/// </summary>
	public class PixInputManager
	{
		readonly Dictionary<string, List<UnityEngine.KeyCode>> mappings = new Dictionary<string, List<UnityEngine.KeyCode>>();
		readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
		readonly HashSet<string> down = new HashSet<string>();
		readonly HashSet<string> clicked = new HashSet<string>();
		readonly List<PixGesture> gestures = new List<PixGesture>();
		bool hadInitialInput;
		bool initialInput;

		/// <summary>
		/// This frame's taps; ClearPressed empties it.
		/// </summary>
		public IList<PixGesture> Gestures { get { return gestures; } }

		public void AddMapping(string name, params UnityEngine.KeyCode[] keys)
		{
			if (!mappings.ContainsKey(name))
				mappings[name] = new List<UnityEngine.KeyCode>();
			mappings[name].AddRange(keys);
		}

		/// <summary>
		/// The alias answers exactly like the mapping it names.
		/// </summary>
		public void AddMappingAlias(string alias, string existingMapping)
		{
			aliases[alias] = existingMapping;
		}

		/// <summary>
		/// True while a key of the mapping is held.
		/// </summary>
		public bool IsDown(string name)
		{
			return down.Contains(Resolve(name));
		}

		/// <summary>
		/// True if a key of the mapping went down this frame and ClearPressed was not called since.
		/// </summary>
		public bool WasClicked(string buttonName)
		{
			return clicked.Contains(Resolve(buttonName));
		}

		/// <summary>
		/// A touch button stands for its named input: it counts as clicked in this frame.
		/// </summary>
		public void Click(string buttonName)
		{
			clicked.Add(Resolve(buttonName));
		}

		/// <summary>
		/// True in the first frame in which any key or click went down (once per run).
		/// </summary>
		public bool GetInitialInput()
		{
			return initialInput;
		}

		public void ClearPressed()
		{
			clicked.Clear();
			gestures.Clear();
		}

		/// <summary>
		/// Keyboard and touch are the primary input here, not a game controller.
		/// </summary>
		public bool UseControllerAsPrimaryInput()
		{
			return false;
		}

		public PixImage GetInputImage(string buttonName)
		{
			return PixGame.Instance.GetImage("Input" + buttonName);
		}

		public void Update()
		{
			down.Clear();
			clicked.Clear();
			foreach (KeyValuePair<string, List<UnityEngine.KeyCode>> mapping in mappings)
			{
				foreach (UnityEngine.KeyCode key in mapping.Value)
				{
					if (UnityEngine.Input.GetKey(key))
						down.Add(mapping.Key);
					if (UnityEngine.Input.GetKeyDown(key))
						clicked.Add(mapping.Key);
				}
			}

			gestures.Clear();
			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				UnityEngine.Vector3 mouse = UnityEngine.Input.mousePosition;
				gestures.Add(new PixGesture(EPixGestureType.Tap, new Vector2(mouse.x, mouse.y)));
			}

			initialInput = !hadInitialInput && UnityEngine.Input.anyKeyDown;
			hadInitialInput |= initialInput;
		}

		string Resolve(string name)
		{
			string target;
			while (name != null && aliases.TryGetValue(name, out target))
				name = target;
			return name;
		}
	}

	public enum EPixGestureType
	{
		Tap
	}

	public class PixGesture
	{
		public PixGesture(EPixGestureType gestureType, Vector2 position)
		{
			GestureType = gestureType;
			Position = position;
		}

		public EPixGestureType GestureType { get; }

		/// <summary>
		/// Screen position.
		/// </summary>
		public Vector2 Position { get; }
	}
}
