/*
 * Drifts particles through a 3D noise field. Each axis is driven by its own noise instance,
 * sampled at half the particle's position.
 */
using Uno;
using Uno.Accessibility;
using Uno.Collections;

namespace Tg2014_2
{
	public class ParticlePerlinModifier : ParticleVelocityModifier {
		Perlin3D xPerlin;
		Perlin3D yPerlin;
		Perlin3D zPerlin;

		float perlinOffset;
		
		public override void DoParticleModifying(CubeLiquidSimulation sim, float delta, float speed) {
			int size = CubeLiquidSimulation.xSize*CubeLiquidSimulation.ySize*CubeLiquidSimulation.zSize;
			for (int i = 0; i < size; i++) {
			// The noise sample is scaled by delta and added to the old velocity. The sum is then
			// normalized, so only the direction changes and each step has length delta*speed.
			Float3 vel = getVelocity(CubeLiquidSimulation.positions[i])*delta;
				CubeLiquidSimulation.velocities[i] = Vector.Normalize(CubeLiquidSimulation.velocities[i] + vel);
				Float3 dv = CubeLiquidSimulation.velocities[i] * delta * speed;
				Float3 newPos = CubeLiquidSimulation.positions[i] + dv;
				CubeLiquidSimulation.positions[i] = newPos;
			}
		}

		Float3 getVelocity(Float3 pos) {
			// 0.5 is subtracted from each channel's noise value.
			return new Float3(xPerlin.Noise(pos*perlinOffset), yPerlin.Noise(pos*perlinOffset), zPerlin.Noise(pos*perlinOffset)) - new Float3(0.5f);
		}
		
		public ParticlePerlinModifier() {
			perlinOffset = 0.5f;
			// The three axes use separate instances built with different arguments.
			xPerlin = new Perlin3D(13);
			yPerlin = new Perlin3D(37);
			zPerlin = new Perlin3D(69);
		}
	}
}
