/*
 * Plural-named string of lights, a wardrobe item using the XMasLights image.
 */
using AdventureLib;

namespace Candy
{
	public class XMasLights : WardrobeItem
	{
		public XMasLights ()
			: base("XMasLights")
		{
			Name = "X-Mas Lights";
			IsNamePlural = true;
			LookAtString = "I bet these could make\nsomething look futuristic.";
		}
	}
}
