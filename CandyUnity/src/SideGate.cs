/*
 * Gate using the GateSide image, with no rules added.
 */
using Microsoft.Xna.Framework;
using PixelEngine;
using PixelEngine.Extensions;
using AdventureLib;
namespace Candy;
public class SideGate : Gate
{
    public SideGate() : base("GateSide")
    {
    }
}
