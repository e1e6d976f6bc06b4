/*
 * Places every particle directly on a shape's points each frame, ignoring velocity and elapsed
 * time.
 */
using Uno;
using Uno.Accessibility;
using Uno.Collections;

namespace Tg2014_2
{
	public class ParticleBlobSolidModifier : ParticleVelocityModifier {
		ParticleBlob blob;
		Float3 offset;

		public override void DoParticleModifying(CubeLiquidSimulation sim, float delta, float speed) {
			int size = CubeLiquidSimulation.xSize*CubeLiquidSimulation.ySize*CubeLiquidSimulation.zSize;
			for (int i = 0; i < size; i++) {
				// The double z flip cancels out, leaving only the offset's z negated, and then
				// everything is scaled by 1.3. With offset (0,0,4), point (1,2,3) becomes
				// (1,2,-1)*1.3 = (1.3,2.6,-1.3).
				Float3 goal = (blob.positions[i%blob.positions.Length] * new Float3(1,1,-1) + offset) * new Float3(1,1,-1) * new Float3(1.3f);
				CubeLiquidSimulation.positions[i] = goal;
			}
		}

		public ParticleBlobSolidModifier(ParticleBlob blob, Float3 offset) {
			this.blob = blob;
			this.offset = offset;
		}
	}
}
