using Lorsara.CalreTec.GBuffers;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// The two targets the scene is drawn into before lighting.
	/// </summary>
	internal class GBuffer
	{
		readonly DiffuseShininess _diffuseShininess;
		readonly NormalDepth _normalDepth;

		public DiffuseShininess DiffuseShininess
		{
			get { return _diffuseShininess; }
		}

		public NormalDepth NormalDepth
		{
			get { return _normalDepth; }
		}

		public GBuffer()
		{
			_diffuseShininess = new DiffuseShininess();
			_normalDepth = new NormalDepth();
		}
	}
}
