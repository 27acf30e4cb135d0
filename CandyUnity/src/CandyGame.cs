/*
 * Builds the game: binds each named input to one or more Unity keys, fills the shared costume
 * list, then registers the InGame state under its name and switches to it.
 */
using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The game: maps the named inputs, knows the costumes and runs the InGame state.
	/// </summary>
	public class CandyGame : AdventureGame
	{
		public CandyGame(int width, int height, bool showAd, bool playAudio)
			: base(width, height)
		{
			// A key may serve several names: Return also counts for ContinueOrBack, Backspace for
			// ContinueOrBack and MenuBack, and the arrow keys for both the menus and movement.
			InputManager.AddMapping("Continue", UnityEngine.KeyCode.Return);
			InputManager.AddMapping("ContinueOrBack", UnityEngine.KeyCode.Return, UnityEngine.KeyCode.Space, UnityEngine.KeyCode.Backspace);
			InputManager.AddMapping("Interact", UnityEngine.KeyCode.E);
			InputManager.AddMapping("Item", UnityEngine.KeyCode.Q);
			InputManager.AddMapping("Interrupt", UnityEngine.KeyCode.Escape);
			InputManager.AddMapping("MenuBack", UnityEngine.KeyCode.Backspace);
			InputManager.AddMapping("MenuLeft", UnityEngine.KeyCode.LeftArrow);
			InputManager.AddMapping("MenuRight", UnityEngine.KeyCode.RightArrow);
			InputManager.AddMapping("MenuUp", UnityEngine.KeyCode.UpArrow);
			InputManager.AddMapping("MenuDown", UnityEngine.KeyCode.DownArrow);
			InputManager.AddMapping("VisitWebsite", UnityEngine.KeyCode.Tab);
			InputManager.AddMapping("MoveLeft", UnityEngine.KeyCode.LeftArrow, UnityEngine.KeyCode.A);
			InputManager.AddMapping("MoveRight", UnityEngine.KeyCode.RightArrow, UnityEngine.KeyCode.D);

			AddCostumes();

			// InGame is created only after the costume list is filled.
			AddGameState("InGame", new InGame());
			SetGameState("InGame");
		}

		static void AddCostumes()
		{
			// Costumes is static, so it is cleared first; a second game built in the same run
			// would otherwise find every costume twice.
			Costume.Costumes.Clear();

			// No costume
			Costume.Costumes.Add(new Costume
			{
				Name = "Girl",
				ImageName = "CostumeGirl",
				MirrorText = "Just plain old me.\nI need a costume!"
			});
			// Brother costumes carry IsForBrother and, unlike the girl's, no MirrorText.
			Costume.Costumes.Add(new Costume
			{
				Name = "Brother",
				ImageName = "CostumeBrother",
				IsForBrother = true
			});

			// Costumes made in the wardrobe
			Costume.Costumes.Add(new Costume
			{
				Name = "Witch",
				ImageName = "CostumeWitch",
				MirrorText = "Looking wicked!",
				Conversation = new string[]
				{
					"I'll get you, my pretty!\nHee hee hee!",
					"Can you really fly\non that broom?",
					"Only on Halloween."
				}
			});
			// Ghost is the brother's counterpart to the Witch just above; the wardrobe costumes
			// come in such girl and brother pairs.
			Costume.Costumes.Add(new Costume
			{
				Name = "Ghost",
				ImageName = "CostumeGhost",
				IsForBrother = true,
				Conversation = new string[]
				{
					"Booooooo!",
					"Wow, that's really scary!",
					"I can't see a thing\nin here..."
				}
			});
			Costume.Costumes.Add(new Costume
			{
				Name = "Pirate",
				ImageName = "CostumePirate",
				MirrorText = "Arrr, a fine-looking\nbuccaneer!",
				Conversation = new string[]
				{
					"Arrr! Hand over yer\ncandy, matey!",
					"You don't even have\na parrot."
				}
			});
			Costume.Costumes.Add(new Costume
			{
				Name = "Bandit",
				ImageName = "CostumeBandit",
				IsForBrother = true,
				Conversation = new string[]
				{
					"Stick 'em up! This is\na candy robbery!",
					"We still say \"Trick or\nTreat\" first, partner."
				}
			});
			Costume.Costumes.Add(new Costume
			{
				Name = "Robot",
				ImageName = "CostumeRobot",
				MirrorText = "I look like I came\nfrom the future!",
				Conversation = new string[]
				{
					"BEEP BOOP. I AM HERE\nFOR YOUR CANDY.",
					"Cool! Can you do\nthe robot dance?",
					"DOES. NOT. COMPUTE."
				}
			});
			Costume.Costumes.Add(new Costume
			{
				Name = "Caped Crusader",
				ImageName = "CostumeCapedCrusader",
				IsForBrother = true,
				Conversation = new string[]
				{
					"I am the night!",
					"You are the kid who has\nto be in bed by nine."
				}
			});
			// Cat Brother has no Conversation, like the two plain costumes at the top.
			Costume.Costumes.Add(new Costume
			{
				Name = "Cat Brother",
				ImageName = "CostumeCatBrother",
				IsForBrother = true
			});

			// The trick-or-treaters' costumes
			for (int i = 0; i < 6; i++)
			{
				// Six kid costumes named Kid0 to Kid5 with IsCloset false; Kid.GetCostume draws an
				// index below 6 through Costume.GetForKid, so this count and that one go together.
				Costume.Costumes.Add(new Costume
				{
					Name = "Kid" + i,
					ImageName = "Kid" + i,
					IsCloset = false
				});
			}
		}
	}
}
