using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// The kid sitting in the treehouse next to his bag of candy
	/// </summary>
	public class TreeHouseKid : Speaker, IScarableEntity
	{
		public static TreeHouseKid Instance { get; private set; }

		bool scared = false;

		public TreeHouseKid()
		{
			Animation = new PixAnimation("TreeHouseKid");
			Animation.AddSequence("Stand", new int[] { 0 });
			Animation.PlaySequence("Stand");

			Instance = this;
		}

		// registered while he is in the treehouse, also when the treehouse is not the room on screen
		public override void AddedToRoom()
		{
			base.AddedToRoom();
			InGame.Instance.ScarableEntities.Add(this);
		}

		/// <summary>
		/// Only the rubber animal pulled on the hanger outside his window scares him
		/// </summary>
		public void Scare(RoomObject scaringEntity)
		{
			// Every other entity is ignored. Once scared, he never reacts again.
			if (scared || scaringEntity != (InGame.Instance.GetRoom("FrontYardNeighbor1") as Neighbor1FrontYard).Hanger.Item)
			{
				return;
			}
			scared = true;

			// The flag is saved at once, before the scream starts.
			PixSaveState.SetBool("ScaredTreehouseKid", true);
			PixSaveState.Save();

			SayText("Aaaaah!", 2, () =>
			{
				// He leaves the scarable list and the room only when his scream ends.
				InGame.Instance.ScarableEntities.Remove(this);
				Room.RemoveObject(this);
			});
		}
	}
}
