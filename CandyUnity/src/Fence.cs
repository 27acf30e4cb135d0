/*
 * Adds nothing to TiledObject; the base name and segment count pass straight through.
 */
using AdventureLib;

namespace Candy
{
    public class Fence : TiledObject
    {
        public Fence(string baseName, int numSegments)
            : base(baseName, numSegments)
        {
        }
    }
}
