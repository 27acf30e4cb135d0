using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using PixelEngine.Collision;

namespace Candy
{
	/// <summary>
	/// A weird object that lives in the wardrobe and can be picked up by the player.
	/// </summary>
	public partial class WardrobeItem : ILandable
	{
		public Vector2 Velocity;
		MovingActor carriedBy;

		public MovingActor CarriedBy
		{
			get
			{
				return carriedBy;
			}
			set
			{
				// Both picking up and dropping run AfterMove and zero the Velocity.
				carriedBy = value;
				AfterMove();
				Velocity = Vector2.Zero;
			}
		}

		public WardrobeItem(PixSprite sprite = null)
			: base(PixelScale * 10, PixelScale * 8, sprite)
		{
			// The sprite origin sits four art pixels above its bottom edge.
			Sprite.YOrigin = Sprite.Height - PixelScale * 4;
			Behavior = EActorBehavior.Normal;
		}

		public override void Update(GameTime gameTime)
		{
			AddForces(gameTime, 0.5f);

			// Friction shrinks by 10% each update and becomes zero once at or below 0.1. Starting
			// from 1, it takes 22 updates to fall below 0.1.
			if (xFriction > 0.1f)
			{
				xFriction *= 0.9f;
			}
			else
			{
				xFriction = 0f;
			}
			AddMomentum(Velocity);

			if (CarriedBy != null)
			{
				// While carried, the item sits at the carrier's position with a depth just below
				// the carrier's.
				X = CarriedBy.X;
				Y = CarriedBy.Y;
				Sprite.Depth = CarriedBy.Sprite.Depth - 0.0001f;
			}
			base.Update(gameTime);
		}

		/// <summary>
		/// True unless the item is saved as being in the wardrobe or as removed.
		/// </summary>
		public virtual bool Reset()
		{
			if(PixSaveState.GetBool("InWardrobe" + Name))
			{
				return false;
			}
			if(PixSaveState.HasKey("Removed" + Name))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Called when this item is put in the wardrobe.
		/// </summary>
		public virtual void DoExtraPickupStuff(){}
	}
}
