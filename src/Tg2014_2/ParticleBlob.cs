/*
 * Reads a particle cloud from a buffer: three skipped header bytes, a long count, then per
 * particle three position floats and three colour bytes.
 */
using Uno;
using Uno.UX;
using Uno.Collections;
using Uno.IO;
using Uno.Graphics;
using Uno.Compiler.ExportTargetInterop;

namespace Tg2014_2
{

	public class ParticleBlob
	{

		public Float3[] positions;
		public Float3[] colors;

		public ParticleBlob(Buffer buffer)
		{
			BufferReader reader = new BufferReader(buffer);

			reader.ReadByte();
			reader.ReadByte();
			reader.ReadByte();

			var nParticles = reader.ReadLong();
			positions = new Float3[nParticles];
			colors = new Float3[nParticles];

			for (int i = 0; i < nParticles; i++)
			{
				positions[i] = new Float3(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat());
				// Bytes map to 0..1: 255 gives 1.0, 128 about 0.502.
				colors[i] = new Float3(reader.ReadByte(), reader.ReadByte(), reader.ReadByte()) / 255.0f;
			}
		}

	}

}
