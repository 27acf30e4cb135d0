/*
 * Popcorn ball that scatters pooled one-pixel kernels when hit. Each burst takes three kernels
 * from a shared pool of 20, launches them from the ball's middle with random speed, and records
 * them in a static active list; once that list holds more than 20, the oldest kernel is recycled
 * before a new one is taken. A kernel re-added to the game after more than 30 seconds of life
 * marks itself and returns itself through RemoveKernel on its next update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace Candy
{
	public class PopcornKernel : MovingRoomObject
	{
		private bool remove;
		private float lifeTime = 0;
		
		public PopcornKernel ()
		{
			Image = PixGameBase.Instance.SingleWhitePixelImage;
			SrcRectangle = new Rectangle (0, 0, PixGame.PixelScale, PixGame.PixelScale);
			Color = new PixColor(255, 255, 218);
			Depth = 0.21f;
		}

		public override void Initialize ()
		{
			base.Initialize ();
			lifeTime = 0;
			remove = false;
		}

		public override void AddedToGame ()
		{
			base.AddedToGame ();
			if (lifeTime > 30) {
				remove = true;
			}
		}

		public override void Update (float secondsElapsed)
		{
			base.Update (secondsElapsed);
			lifeTime += secondsElapsed;
			if (remove) {
				PopcornBall.RemoveKernel (this);
			}
		}
	}

	public class PopcornBall : WardrobeItem
	{
		public PopcornBall ()
			: base("PopcornBall")
		{
			Name = "Popcorn Ball";
			LookAtString = "Mom only lets us eat wrapped candy.\nPlus, it's stale...";

			kernelPool = new ObjectPool<PopcornKernel> (20);
		}

		/// <summary>
		/// Guards Hit: set when the ball is added to the game and cleared on Drop, so a ball bursts
		/// only once after each drop.
		/// </summary>
		private bool hit = false;
		private static ObjectPool<PopcornKernel> kernelPool;

		public static void RemoveKernel (PopcornKernel kernel)
		{
			kernelPool.ReleaseObject (kernel);
			activeKernels [0].Room.RemoveObject (kernel);
			InGame.Instance.Scene.RemoveObject (kernel);
			activeKernels.Remove (kernel);
		}

		public override void AddedToGame ()
		{
			base.AddedToGame ();
			hit = true;
		}

		public override void Drop (RoomObject entity, bool useMomentum)
		{
			base.Drop (entity, useMomentum);
			hit = false;
		}

		public override void Hit ()
		{
			if (!hit) {
				for (int i = 0; i < 3; i++) {
					if (activeKernels.Count > 20) {
						RemoveKernel (activeKernels [0]);
					}
					
					PopcornKernel kernel = kernelPool.ObtainObject ();
					kernel.MidPoint = MidPoint;
					Room.AddObject (kernel);
					kernel.DX = DX * PixGameBase.Random.Next () * 0.5f;
					kernel.DY = -20 - PixGameBase.Random.Next () * 20 * PixGame.PixelScale;
					activeKernels.Add (kernel);
				}

				hit = true;
				// A burst in that yard also draws the crows to the ball.
				if (Room is Neighbor2FrontYard) {
					(Room as Neighbor2FrontYard).AttractCrows (this);
				}
			}
			base.Hit ();
		}

		private static List<PopcornKernel> activeKernels = new List<PopcornKernel> ();
	}
}
