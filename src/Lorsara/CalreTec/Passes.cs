using Uno.Scenes;

namespace Lorsara.CalreTec
{
	/// <summary>
	/// Scene objects draw their colour and packed shininess/specular into the diffuse G-buffer
	/// target.
	/// </summary>
	public class DiffuseShininessPass : Pass
	{
	}

	/// <summary>
	/// Scene objects draw their view-space normal and packed linear depth into the normal/depth
	/// G-buffer target.
	/// </summary>
	public class NormalDepthPass : Pass
	{
	}

	/// <summary>
	/// Scene objects draw only what glows; everything else draws nothing or black.
	/// </summary>
	public class EmissivePass : Pass
	{
	}

	/// <summary>
	/// Scene objects draw packed linear depth only (z and w), as seen from the current camera.
	/// Used for shadow maps, with the light as camera.
	/// </summary>
	public class DepthPass : Pass
	{
	}
}
