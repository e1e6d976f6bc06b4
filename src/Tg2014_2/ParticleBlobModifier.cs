/*
 * Steers each particle toward a point of a shape loaded from a file, moving it along the direction
 * to its goal.
 */
using Uno;
using Uno.Accessibility;
using Uno.Collections;

namespace Tg2014_2
{
	public class ParticleBlobModifier : ParticleVelocityModifier {
		ParticleBlob blob;
		Float3 offset;

		public override void DoParticleModifying(CubeLiquidSimulation sim, float delta, float speed) {
			int size = CubeLiquidSimulation.xSize*CubeLiquidSimulation.ySize*CubeLiquidSimulation.zSize;
			for (int i = 0; i < size; i++) {
				// Particles beyond the shape's point count wrap around by modulo. The shape's z is
				// mirrored before the offset is added.
				Float3 goal = blob.positions[i%blob.positions.Length] * new Float3(1,1,-1) + offset;
				Float3 tmp = CubeLiquidSimulation.positions[i] - goal;
				float dist = Vector.Distance(goal, CubeLiquidSimulation.positions[i]);
				float velocity = speed * 10;
				// Within 2 units the speed is scaled by dist/4+0.1, so at dist 1 it becomes
				// speed*10*0.35 = 3.5*speed.
				if (dist < 2)
					velocity *= dist / 4.0f + 0.1f;
				// Below 0.01 the velocity is zeroed and the position is left alone, so a near-zero
				// vector is never normalized.
				if (dist < 0.01) {
					CubeLiquidSimulation.velocities[i] = new Float3(0);
				} else {
					CubeLiquidSimulation.velocities[i] = -1 * Vector.Normalize(tmp) * velocity;
					// speed enters twice, once in velocity and once here, so the step scales with
					// speed squared times delta.
					Float3 dv = CubeLiquidSimulation.velocities[i] * delta * speed;
					Float3 newPos = CubeLiquidSimulation.positions[i] + dv;
					CubeLiquidSimulation.positions[i] = newPos;
				}
			}
		}

		public ParticleBlobModifier(ParticleBlob blob, Float3 offset) {
			this.blob = blob;
			this.offset = offset;
		}
	}
}
