using AdventureLib;
using PixelEngine;

namespace Candy
{
	/// <summary>
	/// Mr. Peabody's doorbell
	/// </summary>
	public class PeabodyDoorbell : CandyDoorbell
	{
		/// <summary>
		/// Passes the save name and image unchanged to CandyDoorbell.
		/// </summary>
		public PeabodyDoorbell(string saveName, string imageName)
			: base(saveName, imageName)
		{
		}
	}
}
