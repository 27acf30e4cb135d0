using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// The state in which the adventure is played: rooms by name, the current room, the doors between rooms,
	/// the player, a camera that follows CameraFocusEntity, fades, popups and the labels of the input dock.
	/// </summary>
	public class AdventureGameState : PixGameState
	{
		readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		readonly List<Room> roomList = new List<Room>();
		internal readonly List<Speaker> speakers = new List<Speaker>();
		float fadeTarget;
		float fadeSpeed;
		readonly TextBlock actionTextBlock;
		readonly TextBlock itemTextBlock;

		protected UIElement menuButton;
		protected UIElement inputButtonDock;
		protected Dock mainDock;
		protected VerticalStack upperRightStack;

		public AdventureGameState()
		{
			Instance = this;
			float padding = PixGame.PixelScale * 2;

			mainDock = new Dock();

			upperRightStack = new VerticalStack()
			{
				HorizontalAlignment = EHorizontalAlignment.Right,
				VerticalAlignment = EVerticalAlignment.Top,
				HorizontalPadding = padding,
				VerticalPadding = padding
			};
			mainDock.Children.Add(upperRightStack);

			menuButton = new DialogButton("Interrupt", "Menu")
			{
				HorizontalAlignment = EHorizontalAlignment.Left,
				VerticalAlignment = EVerticalAlignment.Top,
				HorizontalPadding = padding,
				VerticalPadding = padding
			};
			mainDock.Children.Add(menuButton);

			VerticalStack inputs = new VerticalStack()
			{
				HorizontalAlignment = EHorizontalAlignment.Center,
				VerticalAlignment = EVerticalAlignment.Bottom,
				VerticalPadding = padding
			};
			inputs.Children.Add(actionTextBlock = new TextBlock() { HorizontalAlignment = EHorizontalAlignment.Center });
			inputs.Children.Add(itemTextBlock = new TextBlock() { HorizontalAlignment = EHorizontalAlignment.Center });
			inputButtonDock = inputs;
			mainDock.Children.Add(inputButtonDock);
		}

		public static AdventureGameState Instance { get; private set; }

		public AdventurePlayer Player { get; set; }

		public PixScene Scene
		{
			get { return PixGame.Instance.Scene; }
		}

		public Room CurrentRoom { get; private set; }

		/// <summary>
		/// The camera follows it; when it gets into another room, that room becomes the current one.
		/// </summary>
		public PixEntity CameraFocusEntity { get; set; }

		/// <summary>
		/// The next camera update jumps instead of gliding.
		/// </summary>
		public bool MoveCameraInstantly { get; set; }

		/// <summary>
		/// The label of the Interact input (the action at the object in reach), or null.
		/// </summary>
		public string ActionText { get; private set; }

		/// <summary>
		/// The label of the Item input, or null.
		/// </summary>
		public string ItemText { get; private set; }

		/// <summary>
		/// 0: the picture is shown, 1: all black (drawn over the room and the scene, under the UI).
		/// </summary>
		internal float FadeLevel { get; private set; }

		/// <summary>
		/// Seconds the state has been updated.
		/// </summary>
		internal float Clock { get; private set; }

		internal List<Room> Rooms
		{
			get { return roomList; }
		}

		protected PixInputManager InputManager
		{
			get { return PixGameBase.InputManager; }
		}

		public override void Start()
		{
			rooms.Clear();
			roomList.Clear();
			speakers.Clear();
			CurrentRoom = null;
			CameraFocusEntity = null;
			FadeLevel = fadeTarget = 1;
			SetActionContext(null, null);
			PixGame.Instance.UserInterface.Root = mainDock;
		}

		public override void Stop()
		{
			if (CurrentRoom != null)
				CurrentRoom.Stop();
			CurrentRoom = null;
		}

		public override void Update(float secondsElapsed)
		{
			Clock += secondsElapsed;
			Scene.Update(secondsElapsed);
			if (CurrentRoom != null)
				CurrentRoom.Update(secondsElapsed);

			foreach (Speaker speaker in speakers.ToArray())
				speaker.UpdateSpeech(secondsElapsed);

			FollowFocus();
			UpdateCamera();
			UpdateFade(secondsElapsed);

			if (menuButton.Visible && InputManager.WasClicked("Interrupt"))
				AdventureGame.Instance.ShowPauseMenu();
		}

		public override void Draw()
		{
			if (CurrentRoom != null)
				CurrentRoom.Draw();
			Scene.Draw();
			if (FadeLevel > 0)
				UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect(0, 0, PixGame.Instance.ScreenWidth, PixGame.Instance.ScreenHeight),
					PixGame.Instance.SingleWhitePixelImage.Texture, new UnityEngine.Rect(0, 0, 1, 1), new UnityEngine.Color(0, 0, 0, FadeLevel));
		}

		/// <summary>
		/// Called with every text a speaker says; nothing here.
		/// </summary>
		public virtual void TextWasSaid(Speaker speaker, string text)
		{
		}

		public void FadeIn(float seconds)
		{
			StartFade(0, seconds);
		}

		public void FadeOut(float seconds)
		{
			StartFade(1, seconds);
		}

		internal void FadeFromBlack(float seconds)
		{
			FadeLevel = 1;
			FadeIn(seconds);
		}

		void StartFade(float target, float seconds)
		{
			fadeTarget = target;
			fadeSpeed = seconds > 0 ? 1 / seconds : float.MaxValue;
		}

		void UpdateFade(float secondsElapsed)
		{
			float step = fadeSpeed * secondsElapsed;
			FadeLevel = FadeLevel < fadeTarget ? Math.Min(fadeTarget, FadeLevel + step) : Math.Max(fadeTarget, FadeLevel - step);
		}

		#region Rooms

		public void AddRoom(string name, Room room)
		{
			room.Name = name;
			Room old;
			if (rooms.TryGetValue(name, out old))
				roomList.Remove(old);
			rooms[name] = room;
			roomList.Add(room);
		}

		public Room GetRoom(string name)
		{
			Room room;
			rooms.TryGetValue(name, out room);
			return room;
		}

		/// <summary>
		/// Stops the current room and starts the given one.
		/// </summary>
		public void SetRoom(Room room)
		{
			if (room == CurrentRoom)
				return;
			if (CurrentRoom != null)
				CurrentRoom.Stop();
			CurrentRoom = room;
			if (room != null)
			{
				PixGame.Instance.BackgroundColor = room.BackgroundColor;
				room.Start();
			}
		}

		/// <summary>
		/// The room of the zone that contains the point (of rooms that overlap, the one whose walking line is
		/// nearest to y); the nearest room of the zone if none contains it.
		/// </summary>
		public Room GetContainingRoom(string zone, float x, float y)
		{
			Room found = null;
			float foundDistance = float.MaxValue;
			bool contained = false;
			foreach (Room room in roomList)
			{
				if (room.Zone != zone)
					continue;
				bool contains = x >= room.StartX && x < room.EndX && y >= room.StartY && y < room.EndY;
				float distance;
				if (contains)
				{
					distance = Math.Abs(y - room.FloorMid);
				}
				else
				{
					float dx = Math.Max(room.StartX - x, x - room.EndX);
					float dy = Math.Max(0, Math.Max(room.StartY - y, y - room.EndY));
					distance = Math.Max(0, dx) + dy;
				}
				if ((contains && !contained) || (contains == contained && distance < foundDistance))
				{
					found = room;
					foundDistance = distance;
					contained = contains;
				}
			}
			return found;
		}

		/// <summary>
		/// The room of the entity's zone that contains the entity's middle.
		/// </summary>
		public Room GetContainingRoom(RoomObject entity)
		{
			return GetContainingRoom(entity.Room.Zone, entity.MidX, entity.MidY);
		}

		/// <summary>
		/// Puts door1 in room1 (x1 from its left edge, standing on its back floor line + y1) and door2 in room2,
		/// leading to each other.
		/// </summary>
		public void AddDoor(Room room1, Door door1, float x1, float y1, Room room2, Door door2, float x2, float y2, string openSound, string closeSound)
		{
			door1.SizeAsDoorway();
			door2.SizeAsDoorway();
			room1.AddObject(door1, x1, room1.FloorBack + y1);
			room2.AddObject(door2, x2, room2.FloorBack + y2);
			Link(door1, door2, openSound, closeSound);
		}

		/// <summary>
		/// Like AddDoor, with door2 on the other side of the same wall: at the mirrored place in room2.
		/// </summary>
		public void AddDoorToFlipside(Room room1, Door door1, float x, float y, Room room2, Door door2, string sound)
		{
			door1.SizeAsDoorway();
			door2.SizeAsDoorway();
			room1.AddObject(door1, x, room1.FloorBack + y);
			room2.AddObject(door2, Room.RoomWidth - x - door2.Width, room2.FloorBack + y);
			Link(door1, door2, sound, null);
		}

		void Link(Door door1, Door door2, string openSound, string closeSound)
		{
			door1.OtherDoor = door2;
			door2.OtherDoor = door1;
			if (openSound != null)
				door1.DoorSound = door2.DoorSound = openSound;
			door1.closeSound = door2.closeSound = closeSound;
		}

		/// <summary>
		/// Joins the right edge of leftRoom to the left edge of rightRoom; walking through puts an actor offset
		/// pixels inside the other room.
		/// </summary>
		public void AddSideDoor(SideDoor door, Room leftRoom, Room rightRoom, float offset = 0)
		{
			door.SizeAsDoorway();
			door.leftRoom = leftRoom;
			door.rightRoom = rightRoom;
			door.offset = offset;
			door.OtherDoor = door;
			door.Room = rightRoom;
			door.X = rightRoom.StartX;
			door.Y = rightRoom.FloorMid - door.Height;
			leftRoom.rightSideDoor = door;
			rightRoom.leftSideDoor = door;
			leftRoom.Doors.Add(door);
			rightRoom.Doors.Add(door);
		}

		#endregion

		#region Camera

		/// <summary>
		/// Puts the camera on the middle of the current room.
		/// </summary>
		public void CenterCameraOnRoom()
		{
			if (CurrentRoom == null)
				return;
			Scene.CameraX = CurrentRoom.StartX + Room.RoomWidth / 2 - PixGame.Instance.ScreenWidth / 2f;
			Scene.CameraY = CameraYFor(CurrentRoom);
		}

		/// <summary>
		/// Moves the camera towards the focus entity: it follows it sideways, but does not show past a side of
		/// the current room that leads nowhere.
		/// </summary>
		public void UpdateCamera()
		{
			PixEntity focus = CameraFocusEntity;
			if (focus == null || CurrentRoom == null)
				return;

			Room room = CurrentRoom;
			float screenWidth = PixGame.Instance.ScreenWidth;
			float centre = room.StartX + Room.RoomWidth / 2 - screenWidth / 2;
			float floor = focus.Y + focus.Height;
			float x = focus.MidX - screenWidth / 2;
			if (!room.HasObjectLeft(floor))
				x = Math.Max(x, Math.Min(room.StartX, centre));
			if (!room.HasObjectRight(floor))
				x = Math.Min(x, Math.Max(room.EndX - screenWidth, centre));
			float y = CameraYFor(room);

			if (MoveCameraInstantly)
			{
				MoveCameraInstantly = false;
				Scene.CameraX = x;
				Scene.CameraY = y;
				return;
			}
			float share = Math.Min(1, 5 * PixGame.Instance.SecondsElapsed);
			Scene.CameraX += (x - Scene.CameraX) * share;
			Scene.CameraY += (y - Scene.CameraY) * share;
		}

		static float CameraYFor(Room room)
		{
			return room.StartY + Room.RoomHeight / 2 - PixGame.Instance.ScreenHeight / 2f + room.CameraYOffset;
		}

		/// <summary>
		/// When the focus entity is in another room, that room becomes the current one; actors that follow the
		/// entity come along.
		/// </summary>
		void FollowFocus()
		{
			RoomObject focus = CameraFocusEntity as RoomObject;
			if (focus == null || focus.Room == null || focus.Room == CurrentRoom)
				return;

			Room room = focus.Room;
			bool sameRow = CurrentRoom != null && room.Zone == CurrentRoom.Zone && Math.Abs(room.StartY - CurrentRoom.StartY) < 1;
			foreach (PixEntity entity in Scene.Objects.ToArray())
			{
				MovingActor actor = entity as MovingActor;
				if (actor != null && actor.ForceFollow && actor.FindTarget == focus && actor.Room != room)
					actor.FollowInto(room);
			}
			SetRoom(room);
			if (!sameRow)
				MoveCameraInstantly = true;
		}

		#endregion

		#region Popups

		/// <summary>
		/// Shows the element as a popup; with inputs, framed with a row of their buttons under it.
		/// </summary>
		public void ShowPopup(UIElement content, DialogInput[] inputs = null)
		{
			if (inputs == null)
			{
				PixGame.Instance.UserInterface.ShowPopup(content);
				return;
			}
			ShowFramedPopup(content, inputs);
		}

		/// <summary>
		/// Shows the text in a frame with a row of the inputs' buttons under it.
		/// </summary>
		public void ShowPopup(string text, DialogInput[] inputs)
		{
			ShowFramedPopup(new TextBlock(text) { HorizontalAlignment = EHorizontalAlignment.Center }, inputs);
		}

		void ShowFramedPopup(UIElement content, DialogInput[] inputs)
		{
			VerticalStack stack = new VerticalStack();
			stack.Children.Add(content);
			stack.Children.Add(new DialogInputStack(new HorizontalStack(), false, inputs)
			{
				HorizontalAlignment = EHorizontalAlignment.Center,
				VerticalPadding = PixGame.PixelScale * 2
			});
			NinePatch frame = new NinePatch(PixGame.Instance.GetImage("PopupOutline"))
			{
				Child = stack,
				HorizontalAlignment = EHorizontalAlignment.Center,
				VerticalAlignment = EVerticalAlignment.Center
			};
			PixGame.Instance.UserInterface.ShowPopup(frame);
		}

		/// <summary>
		/// The text with one "Continue" button that closes it.
		/// </summary>
		public void ShowContinuePopup(string text)
		{
			ShowPopup(text, new DialogInput[]
			{
				new DialogInput() { ButtonName = "Continue", Text = "Continue", CloseOnInput = true }
			});
		}

		public void ClosePopup()
		{
			PixGame.Instance.UserInterface.ClosePopup();
		}

		public void CloseAllPopups()
		{
			PixGame.Instance.UserInterface.CloseAllPopups();
		}

		/// <summary>
		/// The trial's limit: the text, an offer of the full game ("Buy Full Game" opens its store page) and "Not Now".
		/// The game is paused until one of them is chosen.
		/// </summary>
		public void ShowUpsell(PixEntity entity, string text)
		{
			string storePage = "https://play.google.com/store/apps/details?id=" + AppStore.UpsellAppID;
			PixGame.Instance.PauseGame();
			ShowPopup(text + "\n\nThe full game lets you go everywhere!", new DialogInput[]
			{
				new DialogInput()
				{
					ButtonName = "VisitWebsite",
					Text = "Buy Full Game",
					CloseOnInput = true,
					Action = () => { PixGame.Instance.ResumeGame(); UnityEngine.Application.OpenURL(storePage); }
				},
				new DialogInput() { ButtonName = "Continue", Text = "Not Now", CloseOnInput = true, Action = PixGame.Instance.ResumeGame }
			});
		}

		#endregion

		/// <summary>
		/// Sets the labels of the Interact and Item inputs shown in the input dock (null: none).
		/// </summary>
		public void SetActionContext(string actionText, string itemText)
		{
			if (actionText == ActionText && itemText == ItemText)
				return;
			ActionText = actionText;
			ItemText = itemText;
			actionTextBlock.Text = actionText == null ? null : "Interact: " + actionText;
			itemTextBlock.Text = itemText == null ? null : "Item: " + itemText;
			PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
		}
	}
}
