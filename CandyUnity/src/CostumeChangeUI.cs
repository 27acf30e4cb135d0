/*
 * Builds the costume picker: left and right arrows around an outlined preview, a caption, and a
 * "Wear Costume" button. UpdateCostumes fills the list for one character and selects its first
 * entry. Arrow clicks then cycle the index with wrap-around, and SelectCostume refreshes the
 * preview. WearCostume puts the costume on and places the actors. The first time a costume with
 * lines is worn, it also queues an alternating dialogue. It then saves and closes the popup.
 */
using System;
using System.Collections.Generic;
using PixelEngine;
using AdventureLib;

namespace Candy
{
	/// <summary>
	/// The costume selection screen.
	/// </summary>
	public class CostumeChangeUI : Dock
	{
		/// <summary>
		/// Holds only the entries that UpdateCostumes accepted for the current character;
		/// currentPos indexes into this list.
		/// </summary>
		List<Costume> costumeList = new List<Costume>();
		ImageElement costumeImage;
		int currentPos;
		TextBlock costumeText;
		bool isForBrother = false;

		public CostumeChangeUI()
		{
			var vertical = new VerticalStack();
			vertical.HorizontalAlignment = EHorizontalAlignment.Center;
			vertical.VerticalAlignment = EVerticalAlignment.Center;
			Children.Add(vertical);

			// The live display for what you're wearing
			var horizontal = new HorizontalStack();
			horizontal.HorizontalAlignment = EHorizontalAlignment.Center;
			vertical.Children.Add(horizontal);
			// left arrow
			horizontal.Children.Add(new AdventureLib.ArrowTouchButton("MenuLeft"){
				Child = new ImageElement()
				{
					Image = PixGame.Instance.GetImage("ArrowLeft"),
					Scale = ScalableUI.Scale,
					HorizontalAlignment = EHorizontalAlignment.Center,
					VerticalAlignment = EVerticalAlignment.Center,
					HorizontalPadding = horizontalPadding
				},
				VerticalAlignment = EVerticalAlignment.Bottom
			});
			var outline = new NinePatch(PixGame.Instance.GetImage("WardrobeOutline")) { HorizontalAlignment = EHorizontalAlignment.Center};
			outline.Height = PixelEngine.PixGame.PixelScale * 30;
			outline.Width = PixelEngine.PixGame.PixelScale * 28;
			outline.VerticalAlignment = EVerticalAlignment.Center;
			outline.HorizontalPadding = PixelEngine.PixGame.PixelScale * 2;
			horizontal.Children.Add(outline);
			// right arrow
			horizontal.Children.Add(new AdventureLib.ArrowTouchButton("MenuRight"){
				Child = new ImageElement()
				{
					Image = PixGame.Instance.GetImage("ArrowRight"),
					Scale = ScalableUI.Scale,
					HorizontalAlignment = EHorizontalAlignment.Center,
					VerticalAlignment = EVerticalAlignment.Center,
					HorizontalPadding = horizontalPadding
				},
				VerticalAlignment = EVerticalAlignment.Bottom});
			costumeImage = new ImageElement();
			costumeImage.Scale = 2f;
			costumeImage.HorizontalPadding = PixGame.PixelScale * 2;
			costumeImage.VerticalPadding = PixGame.PixelScale;
			costumeImage.HorizontalAlignment = EHorizontalAlignment.Center;
			costumeImage.VerticalAlignment = EVerticalAlignment.Top;
			outline.Child = costumeImage;
			// Current costume display
			costumeText = new TextBlock();
			costumeText.HorizontalAlignment = EHorizontalAlignment.Center;
			costumeText.VerticalPadding = PixGame.PixelScale;
			vertical.Children.Add(costumeText);

			vertical.Children.Add(new DialogButton("Continue", "Wear Costume") { HorizontalAlignment = EHorizontalAlignment.Center});
		}

		/// <summary>
		/// A costume is listed only if it matches the character. It must also be a base outfit
		/// ("Girl" or "Brother") or have a "MadeCostume" key, which WardrobeUI sets when a recipe
		/// produces it.
		/// </summary>
		public void UpdateCostumes(bool isForBrother)
		{
			this.isForBrother = isForBrother;
			costumeList.Clear();
			foreach (Costume c in Costume.Costumes)
			{
				// Only display costumes for this character
				if (c.IsForBrother == isForBrother)
				{
					// Always show the "no costume" option and costumes that are unlocked in the save state
					if (c.Name == "Girl" || c.Name == "Brother" || PixSaveState.HasKey("MadeCostume" + c.Name))
					{
						costumeList.Add(c);
					}
				}
			}
			SelectCostume(0);
		}

		void SelectCostume(int pos)
		{
			currentPos = pos;
			Costume costume = costumeList[currentPos];
			var image = PixGame.Instance.GetImage(costume.ImageName);
			costumeImage.Image = image;
			// Shows only frame 0 of the costume's sprite sheet, sized by the image's sprite width
			// and height.
			costumeImage.SourceRectangle = PixAnimation.GetFrameRectangle(image, image.SpriteWidth, image.SpriteHeight, 0);
			if (costume.Name == "Girl" || costume.Name == "Brother")
			{
				costumeText.Text = "No Costume";
			}
			else
			{
				costumeText.Text = costume.Name;
			}
			// The caption length can change, so the layout is flagged for recalculation.
			PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
		}

		void NextCostume()
		{
			// Wraps forward: with 3 entries, position 2 goes to (2 + 1) % 3 = 0.
			SelectCostume((currentPos + 1) % costumeList.Count);
		}

		void PreviousCostume()
		{
			// From position 0 this passes -1 to PixUtil.Mod; C#'s % operator alone would return -1
			// there.
			SelectCostume(PixUtil.Mod(currentPos - 1, costumeList.Count));
		}


		/// <summary>
		/// Puts on the chosen costume, and takes care of the conversation.
		/// </summary>
		public void WearCostume()
		{
			Costume costume = costumeList[currentPos];
			costume.PutOn();

			MovingActor speaker;
			MovingActor instigator, target;
			// The brother is moved into the player's room, 10 pixel-scale units past the player's
			// right edge, and stands on the room's FloorMid.
			if (isForBrother)
			{
				instigator = Brother.Instance;
				target = InGame.Instance.Player;
				Brother.Instance.Stop();
				Brother.Instance.Room = InGame.Instance.Player.Room;
				Brother.Instance.X = InGame.Instance.Player.BoundingBox.Right + PixGame.PixelScale * 10;
				Brother.Instance.Y = Brother.Instance.Room.FloorMid - Brother.Instance.Height;
			}
			else
			{
				instigator = InGame.Instance.Player;
				target = Brother.Instance;
				InGame.Instance.Player.Y = InGame.Instance.Player.Room.FloorMid - InGame.Instance.Player.Height;
			}
			// Each costume's conversation plays once, tracked by a "Conversation" key plus the
			// costume name in the save state.
			if (costume.Conversation != null)
			{
				if (!PixSaveState.HasKey("Conversation" + costume.Name))
				{
					InGame.Instance.Player.Animation.PlaySequence("WalkRight");
					if(costume.IsForBrother)
					{
						// The player is frozen for the brother's scene. The final step of the
						// sequence unfreezes the player.
						InGame.Instance.Player.Freeze();
						Brother.Instance.Behavior = EActorBehavior.Normal;
					}
					var sequence = new ScriptedSequence() { RemoveFromSceneOnFinish = true };
					// Lines alternate, starting with the instigator. For three lines: instigator,
					// target, instigator.
					speaker = instigator;
					var list = new List<SequenceStep>();
					for (int i = 0; i < costume.Conversation.Length; i++)
					{
						// These are copied into per-iteration locals so each delegate keeps its
						// own speaker rather than the value speaker ends on.
						MovingActor stepSpeaker = speaker;
						string text = costume.Conversation[i];
						list.Add(new SequenceStep()
						{
							StartAction = delegate
							{
								stepSpeaker.SayText(text);
								stepSpeaker.SwitchPose();
							},

							FinishCheck = delegate (ScriptedSequence thing)
							{
								// A step ends only when its speaker has finished talking, which
								// keeps the lines in order.
								return !stepSpeaker.Speaking;
							}
						});
						// Alternate between actors
						speaker = (speaker == instigator) ? target : instigator;
					}
					list.Add(new SequenceStep()
					{
						StartAction = delegate
						{
							InGame.Instance.Player.Unfreeze();
							Brother.Instance.StartWander();
						}
					});
					sequence.Steps = list;
					InGame.Instance.Scene.AddObject(sequence);
					sequence.Start();
					// The flag is saved when the sequence starts, so closing the game
					// mid-conversation does not replay it.
					PixSaveState.SetBool("Conversation" + costume.Name, true);
				}
			}
			// Saving here persists both the worn-costume keys written by PutOn and the
			// conversation flag.
			PixSaveState.Save();
			PixGame.Instance.ResumeGame();
			InGame.Instance.ClosePopup();
		}

		public override void HandleInput(PixInputManager inputManager)
		{
			base.HandleInput(inputManager);
			// "MenuLeft", "MenuRight" and "Continue" are the same names given to the arrow buttons
			// and the dialog button, so touch and other inputs share these branches.
			if (PixGame.InputManager.WasClicked("MenuRight"))
			{
				NextCostume();
				PixGame.Instance.PlaySound("MenuMove");
			}
			if (PixGame.InputManager.WasClicked("MenuLeft"))
			{
				PreviousCostume();
				PixGame.Instance.PlaySound("MenuMove");
			}
			if (PixGame.InputManager.WasClicked("Continue"))
			{
				WearCostume();

			}
			// Back closes the picker without changing the worn costume.
			if (PixGame.InputManager.WasClicked("MenuBack"))
			{
				PixGame.Instance.ResumeGame();
				InGame.Instance.ClosePopup();
			}
		}
	}
}
