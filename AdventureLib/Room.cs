using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace AdventureLib
{
	/// <summary>
	/// A room of a zone: a RoomWidth x RoomHeight rectangle of the world from StartX, StartY, with a backdrop
	/// image, floor lines, objects and doors. While it is the current room its objects are in the scene.
	/// </summary>
	public class Room
	{
		protected PixScene scene;

		readonly PixImage backdrop;
		bool leftExit;
		bool rightExit;
		bool started;
		internal SideDoor leftSideDoor;
		internal SideDoor rightSideDoor;

		public Room(string zone, float startX, float startY, string backdropName)
		{
			Zone = zone;
			StartX = startX;
			StartY = startY;
			scene = PixGame.Instance.Scene;
			backdrop = backdropName == null ? null : PixGame.Instance.GetImage(backdropName);
			Floor = startY + RoomHeight;
			StartMoveX = startX;
			EndMoveX = startX + RoomWidth;
			Doors = new List<Door>();
			RoomObjects = new List<RoomObject>();
		}

		public static float RoomWidth
		{
			get { return 120 * PixGame.PixelScale; }
		}

		public static float RoomHeight
		{
			get { return 48 * PixGame.PixelScale; }
		}

		/// <summary>
		/// The key the room was added under (AdventureGameState.AddRoom).
		/// </summary>
		public string Name { get; internal set; }

		public string Zone { get; }
		public float StartX { get; }
		public float StartY { get; }

		public float EndX
		{
			get { return StartX + RoomWidth; }
		}

		public float EndY
		{
			get { return StartY + RoomHeight; }
		}

		public float Floor { get; set; }
		public float FloorFrontOffset { get; set; }
		public float FloorMidOffset { get; set; }
		public float FloorBackOffset { get; set; }

		public float FloorFront
		{
			get { return Floor - 4 * PixGame.PixelScale + FloorFrontOffset; }
		}

		/// <summary>
		/// The line people walk on.
		/// </summary>
		public float FloorMid
		{
			get { return Floor - 8 * PixGame.PixelScale + FloorMidOffset; }
		}

		public float FloorBack
		{
			get { return Floor - 12 * PixGame.PixelScale + FloorBackOffset; }
		}

		public float CameraYOffset { get; set; }

		/// <summary>
		/// Walking limits of the room (the right one for an actor's right side).
		/// </summary>
		public float StartMoveX { get; set; }
		public float EndMoveX { get; set; }

		public List<Door> Doors { get; }

		/// <summary>
		/// The side door on the room's left edge.
		/// </summary>
		public Door LeftDoor
		{
			get { return leftSideDoor; }
		}

		public List<RoomObject> RoomObjects { get; }

		/// <summary>
		/// The colour that tints the room's lit objects.
		/// </summary>
		public virtual PixColor LightColor
		{
			get { return PixColor.White; }
		}

		/// <summary>
		/// The colour behind everything while this is the current room.
		/// </summary>
		public virtual PixColor BackgroundColor
		{
			get { return PixColor.Black; }
		}

		public virtual bool HasLeftExit
		{
			get { return leftExit; }
		}

		public virtual bool HasRightExit
		{
			get { return rightExit; }
		}

		/// <summary>
		/// True if one can go on past the left edge at floor line y (by default: the room has a left exit).
		/// </summary>
		public virtual bool HasObjectLeft(float y)
		{
			return HasLeftExit;
		}

		public virtual bool HasObjectRight(float y)
		{
			return HasRightExit;
		}

		public void AddLeftExit()
		{
			leftExit = true;
		}

		public void AddRightExit()
		{
			rightExit = true;
		}

		/// <summary>
		/// The room of the same zone whose right edge is this room's left edge, at the same height.
		/// </summary>
		public Room GetRoomToLeft()
		{
			foreach (Room room in AdventureGameState.Instance.Rooms)
			{
				if (room.Zone == Zone && Math.Abs(room.EndX - StartX) < 1 && Math.Abs(room.StartY - StartY) < 1)
					return room;
			}
			return null;
		}

		public Room GetRoomToRight()
		{
			foreach (Room room in AdventureGameState.Instance.Rooms)
			{
				if (room.Zone == Zone && Math.Abs(room.StartX - EndX) < 1 && Math.Abs(room.StartY - StartY) < 1)
					return room;
			}
			return null;
		}

		/// <summary>
		/// Adds the object where it is (X, Y absolute).
		/// </summary>
		public void AddObject(RoomObject roomObject)
		{
			AddObject(roomObject, started);
		}

		/// <summary>
		/// Adds the object where it is, standing on floor line y.
		/// </summary>
		public void AddObject(RoomObject roomObject, float y)
		{
			roomObject.Y = y - roomObject.Height;
			AddObject(roomObject, started);
		}

		/// <summary>
		/// Adds the object at x from the room's left edge, standing on floor line y.
		/// </summary>
		public void AddObject(RoomObject roomObject, float x, float y)
		{
			roomObject.X = StartX + x;
			roomObject.Y = y - roomObject.Height;
			AddObject(roomObject, started);
		}

		/// <summary>
		/// Adds the object to the room (a door also to Doors) and, if addToScene, to the scene.
		/// </summary>
		public virtual void AddObject(RoomObject roomObject, bool addToScene)
		{
			roomObject.Room = this;
			if (!RoomObjects.Contains(roomObject))
				RoomObjects.Add(roomObject);
			Door door = roomObject as Door;
			if (door != null && !Doors.Contains(door))
				Doors.Add(door);

			InventoryItem item = roomObject as InventoryItem;
			if (item != null)
			{
				if (item.Container != null && item.Container.Item == item)
					item.Container.RemoveItem(item, true);
				item.Container = null;
				item.RestoreDepth();
				item.FloorLevel = item.Y + item.Height;
			}

			MovingRoomObject moving = roomObject as MovingRoomObject;
			if (moving != null)
				moving.Initialize();

			roomObject.AddedToRoom();
			if (addToScene)
				Show(roomObject);
		}

		/// <summary>
		/// Takes the object out of the room and the scene.
		/// </summary>
		public void RemoveObject(RoomObject roomObject)
		{
			RoomObjects.Remove(roomObject);
			Door door = roomObject as Door;
			if (door != null)
				Doors.Remove(door);
			Hide(roomObject);
		}

		public virtual void AddItemToContainer(InventoryItem item, ItemContainer container)
		{
			container.AddItem(item, true);
		}

		/// <summary>
		/// The room becomes the current one: its objects and doors go into the scene.
		/// </summary>
		public virtual void Start()
		{
			started = true;
			foreach (RoomObject roomObject in RoomObjects.ToArray())
				Show(roomObject);
			foreach (Door door in Doors.ToArray())
			{
				if (!(door is SideDoor))
					Show(door);
			}
		}

		public virtual void Stop()
		{
			started = false;
			foreach (RoomObject roomObject in RoomObjects.ToArray())
				Hide(roomObject);
			foreach (Door door in Doors.ToArray())
				Hide(door);
		}

		public virtual void Update(float secondsElapsed)
		{
		}

		/// <summary>
		/// Draws the backdrop, tinted by the light colour, behind everything.
		/// </summary>
		public virtual void Draw()
		{
			if (backdrop == null)
				return;
			Rectangle source = new Rectangle(0, 0, backdrop.Width, backdrop.Height);
			scene.DrawImage(backdrop, StartX, StartY, 1, ref source, LightColor);
		}

		void Show(RoomObject roomObject)
		{
			scene.AddObject(roomObject);
			ItemContainer container = roomObject as ItemContainer;
			if (container != null)
				container.SyncItem();
		}

		void Hide(RoomObject roomObject)
		{
			scene.RemoveObject(roomObject);
			ItemContainer container = roomObject as ItemContainer;
			if (container != null && container.Item != null)
				scene.RemoveObject(container.Item);
		}
	}
}
