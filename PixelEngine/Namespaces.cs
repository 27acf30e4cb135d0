// The game imports PixelEngine.Extensions without using anything from it; a namespace exists in the built
// library only if it holds a type, so it holds this one.
namespace PixelEngine.Extensions
{
	internal static class ExtensionsNamespace
	{
	}
}

namespace PixelEngine.Collision
{
	/// <summary>
	/// Marks an object that can land on things.
	/// </summary>
	public interface ILandable
	{
	}
}
