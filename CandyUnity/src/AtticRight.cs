/*
 * Builds the right attic room with a left exit, fishing props, a box holding lights and, until a
 * saved flag is set, Dad; Start has the player speak a one-time line.
 */
namespace Candy {
	using AdventureLib;
	using PixelEngine;

	public class AtticRight : AtticRoom {
		public AtticRight() : base("HouseFront", Room.RoomWidth, -77 * PixGame.PixelScale, "RoofRight") {
			AddLeftExit();
			EndMoveX = EndX - (PixGame.PixelScale * 9);

			AddObject(new SimpleObject("Stool"), PixGame.PixelScale * 27, FloorMid);
			TackleBox tackleBox = new TackleBox();
			tackleBox.Depth = 0.6f;
			AddObject(tackleBox, PixGame.PixelScale * 31, FloorMid - 27);

			var pole = new SimpleObject("FishingPole");
			pole.Depth = 0.39f;
			AddObject(pole, PixGame.PixelScale * 27, FloorMid);

			var boxHoliday = new StorageBoxDad();
			AddObject(boxHoliday, PixGame.PixelScale * 38, FloorMid);
			AddItemToContainer(new XMasLights(), boxHoliday);

			// Dad stays out of the room once the "GaveDadMagazine" key exists in the save state.
			if (!PixSaveState.HasKey("GaveDadMagazine")) {
				var dad = new Dad();
				dad.Depth = 0.35f;
				AddObject(dad, PixGame.PixelScale * 37, FloorMid - PixGame.PixelScale);
			}
		}


		public override void Start() {
			base.Start();

			// Saving the flag makes this line play once per save rather than on every visit.
			if (!PixSaveState.HasKey("SaidAtticText")) {
				InGame.Instance.Player.SayText("We keep holiday stuff\nin the green boxes.");
				PixSaveState.SetBool("SaidAtticText", true);
			}
		}
	}
}
