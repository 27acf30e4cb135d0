/*
 * A nine-patch panel with record and play buttons lets the player capture one line spoken by
 * another character in the same room and replay it. HandleInput toggles recording and triggers
 * playback. TextWasSaid receives spoken lines, keeps the first line that qualifies and stops
 * recording. DrawContents blinks the record icon while recording is on. Replaying, in the derelict
 * yard during the chase quest, a Snowball line that starts with "Me" makes Mr. Pickles follow the
 * player.
 */
using System;
using PixelEngine;
using AdventureLib;

namespace Candy
{
	public class RecordUI : NinePatch
	{
		ArrowTouchButton recordButton;
		bool recording = false;
		float blinkSeconds = 0;
		bool blink = false;
		string recordedText;
		Speaker recordedSpeaker;

		public RecordUI() : base(PixGame.Instance.GetImage("VoiceRecorderOutline"))
		{
			// Record and Play are registered as aliases of existing input mappings, and the
			// buttons and the WasClicked checks use these names.
			PixGameBase.InputManager.AddMappingAlias("Record", "MenuBack");
			PixGameBase.InputManager.AddMappingAlias("Play", "VisitWebsite");

			var row = new HorizontalStack();
			row.HorizontalPadding = PixGame.PixelScale * 3;
			row.VerticalPadding = PixGame.PixelScale * 3;
			Child = row;

			var left = new VerticalStack();
			row.Children.Add(left);

			left.Children.Add(recordButton = new ArrowTouchButton("Record")
				{
					Child = new ImageElement()
					{
						Image = PixGame.Instance.GetImage("Record"),
						Scale = ScalableUI.Scale,
						HorizontalAlignment = EHorizontalAlignment.Center,
						VerticalAlignment = EVerticalAlignment.Center,
						HorizontalPadding = PixGame.PixelScale * 3
					},
				}
			);

			// Controller button prompts are shown under each button only when a controller is the
			// primary input.
			if (PixGameBase.InputManager.UseControllerAsPrimaryInput())
			{
				left.Children.Add(new UIElement() { Height = PixGame.PixelScale });
				left.Children.Add(new ImageElement(PixGameBase.InputManager.GetInputImage("Record"))
				{
					HorizontalAlignment = EHorizontalAlignment.Center,
				});
			}

			row.Children.Add(new UIElement() { Width = ScalableUI.Scale * 5 });

			var right = new VerticalStack();
			row.Children.Add(right);
			right.Children.Add(new ArrowTouchButton("Play")
				{
					Child = new ImageElement()
					{
						Image = PixGame.Instance.GetImage("Play"),
						Scale = ScalableUI.Scale,
						HorizontalAlignment = EHorizontalAlignment.Center,
						VerticalAlignment = EVerticalAlignment.Center,
						HorizontalPadding = PixGame.PixelScale * 3
					},
				}
			);

			if (PixGameBase.InputManager.UseControllerAsPrimaryInput())
			{
				right.Children.Add(new UIElement() { Height = PixGame.PixelScale });
				right.Children.Add(new ImageElement(PixGameBase.InputManager.GetInputImage("Play"))
				{
					HorizontalAlignment = EHorizontalAlignment.Center,
				});
			}
		}

		public override void HandleInput(PixInputManager inputManager)
		{
			base.HandleInput(inputManager);

			// Record is checked first, so if both are clicked in one frame, Play is ignored.
			// Playback also needs the player to be able to move.
			if (inputManager.WasClicked("Record"))
			{
				if (recording)
				{
					StopRecording();
				}
				else
				{
					// Starting with blinkSeconds at 1 and blink false means the icon first turns
					// transparent after one second.
					recording = true;
					blinkSeconds = 1;
					blink = false;
				}
				PixGame.Instance.PlaySound("ButtonClick");
			}
			else if (inputManager.WasClicked("Play") &&
				InGame.Instance.Player.CanMove )
			{
				if (string.IsNullOrEmpty(recordedText))
				{
					InGame.Instance.Player.SayText("I don't have anything recorded!");
				}
				else
				{
					InGame.Instance.Player.SayText("- " + recordedText + " -", 3, () =>
					{
						// The quest reaction applies only in the derelict front yard, after the
						// chase and before Mr. Pickles has been returned.
						if (InGame.Instance.Player.Room is DerelictFrontYard &&
							PixSaveState.HasKey("DogCatChase") &&
							!PixSaveState.HasKey("ReturnedPickles"))
						{
							if (recordedSpeaker is Snowball &&
								recordedText.StartsWith("Me"))
							{
								InGame.Instance.Player.Freeze();
								InGame.Instance.Player.SayText("That got his attention!");
								var pickles = (InGame.Instance.GetRoom("DerelictFrontYard") as DerelictFrontYard).Pickles;
								if (!pickles.IsFollowingPlayer)
								{
									// IgnoreBounds is on only for the walk to the player.
									// IsFollowingPlayer is set right away rather than in the
									// callback, so replaying during the walk does not start it
									// again.
									pickles.IgnoreBounds = true;
									pickles.GoToX(InGame.Instance.Player.MidX, () =>
										{
											InGame.Instance.Player.Unfreeze();
											pickles.StartFindObject(InGame.Instance.Player);
											pickles.ForceFollow = true;
											pickles.IgnoreBounds = false;
										});
									pickles.IsFollowingPlayer = true;
								}
							}
							else if (recordedSpeaker is Snowball &&
								recordedText.StartsWith("P"))
							{
								InGame.Instance.Player.SayText("I'm on the right track,\nbut not quite...");
							}
							else
							{
								InGame.Instance.Player.SayText("Hmmm... That didn't get\nMr. Pickles' attention...");
							}
						}
					});
				}

				PixGame.Instance.PlaySound("ButtonClick");
			}
		}

		public void TextWasSaid(Speaker speaker, string text)
		{
			// Empty lines, the player's own lines, lines from other rooms and anything said while
			// not recording are ignored. Stopping on the first match keeps later lines from
			// overwriting it.
			if (!string.IsNullOrEmpty(text) &&
				recording &&
				!(speaker is AdventurePlayer) &&
				speaker.Room == InGame.Instance.Player.Room)
			{
				PixGame.Instance.PlaySound("ButtonClick");
				StopRecording();
				recordedText = text;
				recordedSpeaker = speaker;
				if (InGame.Instance.Player.CanMove)
				{
					InGame.Instance.Player.SayText("Got it recorded!");
				}
			}
		}

		public override void VisibilityChanged()
		{
			base.VisibilityChanged();

			// Any visibility change ends recording and restores the white icon.
			StopRecording();
		}

		void StopRecording()
		{
			recording = false;
			(recordButton.Child as ImageElement).Color = PixColor.White;
		}

		protected override void DrawContents()
		{
			if (recording)
			{
				// Frame time counts blinkSeconds down. Each time it drops below zero, the icon
				// switches between transparent and white and one second is added back, so it
				// toggles about once a second.
				blinkSeconds -= PixGame.Instance.SecondsElapsed;
				if (blinkSeconds < 0)
				{
					(recordButton.Child as ImageElement).Color = blink ? PixColor.White : PixColor.Transparent;
					blinkSeconds++;
					blink = !blink;
				}
			}

			base.DrawContents();
		}
	}
}
