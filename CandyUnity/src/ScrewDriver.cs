/*
 * Screwdriver item; against the gate sign it only gets a remark.
 */
using AdventureLib;

namespace Candy
{
	public class ScrewDriver : WardrobeItem
	{
		public ScrewDriver ()
			: base("ScrewDriver")
		{
			Name = "Screw Driver";
			LookAtString = "It's our trusty old Screw Driver.";
		}
	}
}
