/*
 * Foil-covered boxes, a plural-named wardrobe item using the MetalicBoxes image.
 */
using AdventureLib;

namespace Candy
{
	public class MetalicBoxes : WardrobeItem
	{
		public MetalicBoxes ()
			: base("MetalicBoxes")
		{
			Name = "Foil-Covered Boxes";
			IsNamePlural = true;
			LookAtString = "Cool, they look like metal.";
		}
	}
}
