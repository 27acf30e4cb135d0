/*
 * Game-specific player that adds remote-control car driving, candy counters kept in save state,
 * and a crow scene in one yard. NumCandy and NumCandyInBowl read and write PixSaveState directly
 * and save on every set, so their values persist without other bookkeeping. While ControllingCar
 * is true, Update watches the Interact and Item inputs to end driving. Interact leaves the car in
 * the room, and Item puts it in the player's hand.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class Player : AdventurePlayer
	{
		public Player()
		{
			RunSpeed = 500 * PixGame.PixelScale;
			Depth = 0.3f;
		}
		private bool controllingCar = false;
		public bool ControllingCar {
			get => controllingCar;
			set => controllingCar = value;
		}

		bool doCommentOnPistol = false;
		public bool DoCommentOnPistol
		{
			get => doCommentOnPistol; set => doCommentOnPistol = value;
		}

		public override void DropItem()
        {
			// This reference is taken before base.DropItem so the crow sequence below can target
			// the dropped object.
			InventoryItem item = Item;

			base.DropItem();

			// scare crow drop item
			if (Room is Neighbor2FrontYard && (Room as Neighbor2FrontYard).HasCrows && !(item is PopcornBall))
            {
				// Unless the item is a PopcornBall, the player is frozen while Crow2 flies to it,
				// carries it to a point 30 pixel-scale units above the player, drops it and
				// returns. The player is unfrozen as soon as the item is dropped, before the crow
				// is back.
				Freeze();
				Crow crow = (Room as Neighbor2FrontYard).Crow2;
				crow.PlaySound("Crow");
				crow.FlyToTarget(item, delegate {
					crow.GrabObject(item);
					crow.FlyTo(new Vector2(InGame.Instance.Player.MidX, InGame.Instance.Player.Y - PixGame.PixelScale * 30), delegate {
						crow.ReleaseObject();
						crow.FlyBack(delegate
						{
							crow.Animation.PlaySequence("MovingOnScareCrow");
						});
						Unfreeze();
						SayText("I guess he didn't want that...\n");
					});
				});
			}
			
		}

		private void CheckPistolComment()
		{
            if (DoCommentOnPistol)
            {
				SayText("That kid dropped his\nwater pisol when I scared him!");
				DoCommentOnPistol = false;
			}
		}

		public bool CommentOnCandy { get; set; }

		public int NumCandy
		{
			get
			{
				int num = 0;
				// TryGetInt leaves num at 0 when the key is absent, so a new game starts with no
				// candy.
				PixSaveState.TryGetInt("NumCandy", ref num);
				return num;
			}
			set {
				// CommentOnCandy becomes true for any positive count and false at zero, and each
				// set also writes the save file.
				CommentOnCandy = value > 0;
				PixSaveState.SetInt("NumCandy", value);
				PixSaveState.Save();
			}
		}

		public int NumCandyInBowl
		{
			get
			{
				int num = 0;
				PixSaveState.TryGetInt("NumCandyInBowl", ref num);
				return num;
			}
			set
			{
				PixSaveState.SetInt("NumCandyInBowl", value);
				PixSaveState.Save();
			}
		}

		private Costume costume;

		public Costume Costume { get => costume; set => costume = value; }

		public override PixAnimation Animation
		{
			set
			{
				base.Animation = value;
				// The collision mask is rebuilt whenever a new animation is assigned, so pixel
				// collisions follow the current frames.
				GenerateCollisionMaskFromAnimation();
			}
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (ControllingCar)
			{
				// Interact ends driving: the car entity, taken from the camera focus, is replaced
				// by its item form at the same position.
				if (PixGameBase.InputManager.WasClicked("Interact"))
                {
					RCCar car = AdventureGameState.Instance.CameraFocusEntity as RCCar;
					Scene.RemoveObject(car);
					car.CarAsItem.X = car.X;
					car.CarAsItem.Y = car.Y;
					Room.AddObject(car.CarAsItem, true);
					CheckPistolComment();
					Unfreeze();
				}
                else
                {
					// Near the car, the Item input puts it straight into the player's hand instead
					// of leaving it in the room.
					RCCar car = Scene.CheckCollision(this, "RCCar") as RCCar;
					if (car != null)
					{
						AdventureGameState.Instance.SetActionContext("Stop Driving", "Pick Up Car");
						if (PixGameBase.InputManager.WasClicked("Item"))
						{
							AdventureGameState.Instance.Player.Item = car.CarAsItem;
							Scene.RemoveObject(car);
							CheckPistolComment();
							Unfreeze();
						}
					}
					else
					{
						AdventureGameState.Instance.SetActionContext("Stop Driving", null);
					}
				}

			}
		}
	}
}
