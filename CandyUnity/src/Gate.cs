/*
 * A door that differs from Door only by showing "Open Gate" as its action.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;

namespace Candy
{
	public class Gate : Door
	{
		public Gate(string imageName) : base(imageName)
		{
			ActionString = "Open Gate";
		}
	}
}
