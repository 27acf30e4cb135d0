using System.Collections.Generic;

namespace PixelEngine
{
	/// <summary>
	/// Particle types registered by name.
	/// </summary>
	public static class PixelParticleSystem
	{
		static readonly Dictionary<string, SimplePhysicsParticle> particleTypes = new Dictionary<string, SimplePhysicsParticle>();

		public static void AddParticleType(string name, SimplePhysicsParticle particle)
		{
			particleTypes[name] = particle;
		}
	}

	/// <summary>
	/// The description of a particle that flies, falls under gravity and bounces on BaseY.
	/// </summary>
	public class SimplePhysicsParticle
	{
		public float Duration { get; set; }
		public float DurationRand { get; set; }
		public float DX { get; set; }
		public float DY { get; set; }
		public float VelocityRand { get; set; }
		public float Gravity { get; set; }
		public float BaseY { get; set; }
		public float YRestitution { get; set; }
		public float XRestitution { get; set; }
		public bool Fade { get; set; }
	}
}
