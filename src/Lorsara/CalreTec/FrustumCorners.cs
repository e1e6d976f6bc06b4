using Uno;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// View-space corners of the near and far planes, one corner a row (w = 1). Row 0 is the
	/// corner at uv (0,1), row 1 at (1,1), row 2 at (0,0) and row 3 at (1,0). The shaders span a
	/// plane from row 2 to row 1 and read the plane's z from row 0.
	/// </summary>
	public class FrustumCorners
	{
		readonly Float4x4 _nearCorners;
		readonly Float4x4 _farCorners;

		public Float4x4 NearCorners
		{
			get { return _nearCorners; }
		}

		public Float4x4 FarCorners
		{
			get { return _farCorners; }
		}

		public FrustumCorners(Float4x4 inverseProjection)
		{
			// Clip-space z is -1 at the near plane and 1 at the far plane.
			_nearCorners = Corners(inverseProjection, -1);
			_farCorners = Corners(inverseProjection, 1);
		}

		static Float4x4 Corners(Float4x4 inverseProjection, float z)
		{
			return new Float4x4(
				Corner(inverseProjection, -1, 1, z),
				Corner(inverseProjection, 1, 1, z),
				Corner(inverseProjection, -1, -1, z),
				Corner(inverseProjection, 1, -1, z));
		}

		static Float4 Corner(Float4x4 inverseProjection, float x, float y, float z)
		{
			return new Float4(Vector.TransformCoordinate(new Float3(x, y, z), inverseProjection), 1);
		}
	}
}
