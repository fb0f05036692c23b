// Stand-in for the two image-effect helpers that the camera effects derive from or call, written
// from those callers: the material is made from the effect's shader, and the blit only notes what
// it was given.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	/// <summary>Made once from the shader.</summary>
	protected Material material => m_Material ??= new Material(shader);
}

public static class ImageEffects
{
	/// <summary>Puts angle, center and radius on the material and blits source to destination through it.</summary>
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle);
		material.SetVector("_Center", center);
		material.SetVector("_Radius", radius);
		Graphics.Blit(source, destination, material);
	}
}
