/*
 * Base for per-frame particle updates, whose default method does nothing. Subclasses rewrite
 * CubeLiquidSimulation's static arrays.
 */
using Uno;
using Uno.Accessibility;
using Uno.Collections;

namespace Tg2014_2
{
	public class ParticleVelocityModifier {
		public virtual void DoParticleModifying(CubeLiquidSimulation sim, float delta, float speed) 
		{
		}
	}
}
