/*
 * Simulates a 200 by 1 by 200 grid of particles and draws it as a particle batch. The static
 * position and velocity arrays are shared with the modifiers. On each draw, one modifier, picked
 * by the rounded modifierIndex, moves the positions. The new positions are then written into the
 * batch vertex buffers, and the batch is drawn, lit only when a light entity is set.
 */
using Uno;
using Uno.Scenes;

using Lorsara.CalreTec;
using Lorsara.CalreTec.Geometry;
using Lorsara.CalreTec.GBuffers;
using Tg2014_2;
using Uno.BundleAccess.Generated;
using Uno.Graphics;
using Experimental.Audio;
using Uno.Designer;

namespace Tg2014_2
{
	public class CubeLiquidSimulation : Node {
		/// <summary>
		/// Every modifier sizes its loop from these static sizes, giving 200*1*200 = 40000
		/// particles.
		/// </summary>
		public static int xSize = 200;
		public static int ySize = 1;
		public static int zSize = 200;

		float particleSpacing = 0.1f;

		/// <summary>
		/// The index is z + y*zSize + x*ySize*zSize, the same layout OnInitialize fills.
		/// </summary>
		public static Float3[] velocities = new Float3[xSize*ySize*zSize];
		public static Float3[] positions = new Float3[xSize*ySize*zSize];
		ParticleBatch particles;

		float lastUpdate = (float)Application.Current.FrameTime;

		/// <summary>
		/// RunUpdate picks one of these twelve entries each frame by rounding modifierIndex, so
		/// usable values round to 0 through 11. Entry 0 sets positions straight onto a shape, entry
		/// 1 drifts them by noise, and the rest steer them toward shapes.
		/// </summary>
		static ParticleVelocityModifier[] modifiers = new ParticleVelocityModifier[]{			
			new ParticleBlobSolidModifier(new ParticleBlob(AppBundle.Source.Particles_pts_file), new Float3(0,0,4)),
			new ParticlePerlinModifier(),
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Zeros), new Float3(0) ),
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.One), new Float3(0) ),
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Two), new Float3(0) ),  
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Three), new Float3(0) ),  
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Twenty_two), new Float3(0,-2,0) ),  
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Shapeless), new Float3(0) ),  
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Three), new Float3(0) ),
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Numpad), new Float3(0) ),
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Dollarsign), new Float3(0) ),
			new ParticleBlobModifier(new ParticleBlob(AppBundle.Source.Memory), new Float3(0) )
		};

		/// <summary>
		/// These three values become the last three arguments to LightData in OnDraw.
		/// </summary>
		[Range(0, 1)]
		float _aLinear;
		[Range(0, 1)]
		float _aConstant;
		[Range(0, 0.01f)]
		float _aExp;
		float _speed;
		[Color]
		Float3 _lightColor;
		Entity _lightEnt;
		float _blobScale;
		/// <summary>
		/// This is a float that RunUpdate rounds: 2.4 selects entry 2 and 2.6 selects entry 3.
		/// </summary>
		float _modifierIndex;

		[Range(0, 1)]
		public float aLinear {
			get { return _aLinear; }
			set { _aLinear = value; }
		}

		[Range(0, 1)]
		public float aConstant {
			get { return _aConstant; }
			set { _aConstant = value; }
		}

		[Range(0, 0.01f)]
		public float aExp {
			get { return _aExp; }
			set { _aExp = value; }
		}

		public float speed {
			get { return _speed; }
			set { _speed = value; }
		}

		[Color]
		public Float3 lightColor {
			get { return _lightColor; }
			set { _lightColor = value; }
		}

		public Entity lightEnt {
			get { return _lightEnt; }
			set { _lightEnt = value; }
		}

		public float blobScale {
			get { return _blobScale; }
			set { _blobScale = value; }
		}

		public float modifierIndex {
			get { return _modifierIndex; }
			set { _modifierIndex = value; }
		}

		public CubeLiquidSimulation() {
		}

		protected override void OnInitialize()
		{
			particles = new ParticleBatch();

			particles.particleStartSize = 0.5f;
			// The fixed seed gives the same starting velocities on every run.
			Random random = new Random(123);
			for (int x = 0; x < xSize; x++)
			{
				for (int y = 0; y < ySize; y++)
				{
					for (int z = 0; z < zSize; z++)
					{
						Float3 pos = new Float3(x*particleSpacing, y*particleSpacing, z*particleSpacing);

						// The pushed particle uses the full spacing, while positions stores half
						// of it. For example, x=10, z=4 is pushed at (1.0,0,0.4) but stored at
						// (0.5,0,0.2), and the next RunUpdate overwrites the vertex data from
						// positions.
						positions[z+y*zSize+x*ySize*zSize] = pos * 0.5f;
						// All three components share one random value, scaled into the range from
						// 0.75 up to 1.0.
						Float3 vel = new Float3(random.NextFloat()/4 + 0.75f);
						particles.pushParticle(pos, vel);
					}
				}
			}
		}

		protected void RunUpdate() 
		{
			int size = xSize*ySize*zSize;
			int curBatchId = 0;
			int particleCount = 0;

			// Delta and the stored time both use FrameTime; the first frame measures from
			// construction time.
			float deltaTime = (float)Application.Current.FrameTime - lastUpdate;
			lastUpdate = (float)Application.Current.FrameTime;
			particles.batches[curBatchId].Attrib0Buffer.Position = 0;
			// The modifier runs before the upload, so the buffers hold this frame's positions.
			modifiers[(int)Math.Round(modifierIndex)].DoParticleModifying(this, deltaTime, speed);

			for (int i = 0; i < size; i++) {  
				Float3 pos = positions[i];
				// pushed counts in the same units as particleCount, which grows by 4 per particle.
				// When a batch is full, writing moves to the next batch and rewinds its buffer.
				if (particleCount >= particles.pushed[curBatchId]) {
					curBatchId++;
					particleCount = 0;
					particles.batches[curBatchId].Attrib0Buffer.Position = 0;
				}
				// The w component carries the particle start size.
				Float4 particlePos =new Float4(pos, particles.particleStartSize);
				// Each particle gets four identical vertices, which is why the count grows by
				// four.
				particles.batches[curBatchId].Attrib0Buffer.Write(particlePos);
				particles.batches[curBatchId].Attrib0Buffer.Write(particlePos);
				particles.batches[curBatchId].Attrib0Buffer.Write(particlePos);
				particles.batches[curBatchId].Attrib0Buffer.Write(particlePos);
				particleCount += 4;
			}

			// Every batch buffer is invalidated after writing, so the rewritten data is used for
			// drawing.
			for (int j = 0; j < particles.batches.Count; j++) {
				particles.batches[j].Attrib0Buffer.Invalidate();
			}
		}

		protected override void OnDraw() 
		{
			RunUpdate();
			LightData ld;
			// With no light entity, LightData is null. Otherwise the light sits at the entity's
			// position with the chosen color.
			if (lightEnt == null)
				ld = null;
			else
				ld = new LightData(lightEnt.Transform.Position, lightColor, 100, 1, aConstant, aLinear, aExp);
			particles.Draw(10, blobScale, ld);
		}
	}
}
