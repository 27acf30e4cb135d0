/*
 * Open container that refuses items and whose look-at text changes once the GaveDadMagazine save
 * key is present.
 */
using PixelEngine;
using AdventureLib;
namespace Candy
{
	public class MagazineStack : ItemContainer
	{
		public MagazineStack()
		{
			Image = PixGame.Instance.GetImage("MagazineStack");
			Name = "Magazines";
			Open = true;
			AcceptsItems = false;
		}
		public override string LookAtString
		{
			get
			{
				return PixSaveState.HasKey("GaveDadMagazine") ? "A whole stack of Fishing Monthly magazines.\nYikes." :
				"A stack of free magazines. Fishing Monthly?!";
			}
		}
	}
}
