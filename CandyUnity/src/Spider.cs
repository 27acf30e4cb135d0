/*
 * Rubber spider that hangs from a band and can dress the car.
 */
using AdventureLib;

namespace Candy
{
	public class Spider : HangableItem
	{
		public Spider ()
			: base("Spider", "SpiderHanging")
		{
			Name = "Rubber Spider";
			LookAtString = "Eek, a 'Scary' Spider...";
		}
	}
}
