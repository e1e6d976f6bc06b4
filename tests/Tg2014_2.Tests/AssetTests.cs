/*
 * Checks the program's asset readers. A particle blob and an OBJ mesh are read from bundle entries
 * after the program has booted once, and the byte reader is read in both byte orders from one
 * eight-byte buffer.
 */
using Tg2014_2;
using Uno;
using Uno.BundleAccess.Generated;
using Uno.Runtime.Implementation.Internal;
using Xunit;

namespace Tg2014_2.Tests
{
	public class AssetTests
	{
		[Fact]
		public void ParticleBlobReadsBundledShape()
		{
			// Boot.Run starts the program at most once per process, and the bundle registry is
			// only filled after that run.
			Boot.Run();
			var blob = new ParticleBlob(AppBundle.Source.One);

			Assert.Equal(25, blob.positions.Length);
			Assert.Equal(new Float3(-0.8f, 1.8f, 0f), blob.positions[0]);
			Assert.Equal(new Float3(1f, 64f / 255f, 70f / 255f), blob.colors[2]);
		}

		[Fact]
		public void ObjFileShiftsScalesAndRebasesBundledMesh()
		{
			Boot.Run();
			var mesh = new OBJFile(((Buffer)BundleRegistry.Get(2)).CreateReadOnlySubBuffer(4782511, 8980));

			Assert.Equal(24, mesh.positions.Length);
			Assert.Equal(-20f, mesh.positions[0].X);
			Assert.Equal(-1f, mesh.positions[0].Y, 4);
			Assert.Equal(new Float3(-1f, 0f, 0f), mesh.normals[0]);
			Assert.Equal(new ushort[] { 0, 1, 2, 2, 3, 0 }, mesh.indices[..6]);
			Assert.Equal(36, mesh.theBatch.VertexCount);
		}

		[Fact]
		public void BufferReaderHonoursByteOrderAndAdvances()
		{
			var bytes = new byte[] { 0, 0, 0, 1, 0, 0, 0, 2 };
			// The false flag reads big-endian, so the bytes 00 00 00 01 give 1. The default reads
			// them little-endian, giving 0x01000000. Each ReadInt moves four bytes on, so the
			// second read sees the bytes that end in 02.
			var big = new BufferReader(new Buffer(bytes), false);
			var little = new BufferReader(new Buffer(bytes));

			Assert.Equal(1, big.ReadInt());
			Assert.Equal(2, big.ReadInt());
			Assert.Equal(0x01000000, little.ReadInt());
			Assert.Equal(0x02000000, little.ReadInt());
		}
	}
}
