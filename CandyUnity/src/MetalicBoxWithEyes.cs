/*
 * Robot head wardrobe item using the MetalicBoxWithEyes image.
 */
using AdventureLib;

namespace Candy
{
	public class MetalicBoxWithEyes : WardrobeItem
	{
		public MetalicBoxWithEyes ()
			: base("MetalicBoxWithEyes")
		{
			Name = "Robot Head";
			LookAtString = "It looks like metal.";
		}
	}
}
