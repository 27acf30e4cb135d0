/*
 * Voice recorder that shows the recording UI when the player picks it up, and hides it when it is
 * dropped or successfully put in a container.
 */
using AdventureLib;
using Microsoft.Xna.Framework;

using PixelEngine;

namespace Candy
{
	public class VoiceRecorder : WardrobeItem
	{
		public VoiceRecorder ()
			: base("VoiceRecorder")
		{
			Name = "Voice Recorder";
		}

		public override InventoryItem Pickup (PixEntity entity)
		{
			// Pickups by other entities still succeed but show no UI.
			if (base.Pickup (entity) != null) {
				if (entity is AdventurePlayer) {
					InGame.Instance.ShowRecordUI ();
				}
				return this;
			}
			return null;
		}

		public override void Drop (RoomObject entity, bool useMomentum)
		{
			base.Drop (entity, useMomentum);
			InGame.Instance.HideRecordUI ();
		}

		public override bool PutInContainer (ItemContainer container)
		{
			if (base.PutInContainer (container)) {
				InGame.Instance.HideRecordUI ();
				return true;
			}
			return false;
		}
	}
}
