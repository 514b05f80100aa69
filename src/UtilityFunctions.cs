// Fades of tk2d sprites and text meshes.
using UnityEngine;
using System.Collections;

public static class UtilityFunctions
{
	/// <summary>
	/// Color is a struct, so it is copied, changed and assigned back; RGB stays.
	/// </summary>
	public static void AlphaSprite(tk2dBaseSprite sprite, float alpha)
	{
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}

	public static void AlphaText(tk2dTextMesh textMesh, float alpha)
	{
		Color color = textMesh.color;
		color.a = alpha;
		textMesh.color = color;
		textMesh.Commit();
	}

	// Yields a non-null value each frame while fading, then null when done
	public static IEnumerator AlphaTextOverTime(tk2dTextMesh textMesh, float alpha, float time)
	{
		// The fade starts from the current alpha, so it runs from wherever an earlier fade left
		// it.
		float startAlpha = textMesh.color.a;
		float elapsed = 0.0f;
		// With time zero or less the loop is skipped and the alpha stays as it was.
		while (elapsed < time)
		{
			elapsed += Time.deltaTime;
			// Example: start 1, target 0, time 0.5; after 0.2 s the alpha is 1 + (0 - 1) * 0.4 =
			// 0.6, and the clamp keeps the last frame from passing 0.
			AlphaText(textMesh, startAlpha + (alpha - startAlpha) * Mathf.Clamp(elapsed / time, 0.0f, 1.0f));
			yield return 0;
		}
		yield return null;
	}

	// Fades every sprite and text mesh under gameObject to alpha over time seconds
	public static IEnumerator fadeAllElementsOverTimeFromGameObject(GameObject gameObject, float alpha, float time)
	{
		// Inactive children are not gathered, so they keep their alpha.
		tk2dBaseSprite[] sprites = gameObject.GetComponentsInChildren<tk2dBaseSprite>();
		tk2dTextMesh[] textMeshes = gameObject.GetComponentsInChildren<tk2dTextMesh>();
		float[] spriteAlphas = new float[sprites.Length];
		float[] textAlphas = new float[textMeshes.Length];
		for (int i = 0; i < sprites.Length; i++)
		{
			spriteAlphas[i] = sprites[i].color.a;
		}
		for (int i = 0; i < textMeshes.Length; i++)
		{
			textAlphas[i] = textMeshes[i].color.a;
		}

		float elapsed = 0.0f;
		while (elapsed < time)
		{
			elapsed += Time.deltaTime;
			float t = Mathf.Clamp(elapsed / time, 0.0f, 1.0f);
			for (int i = 0; i < sprites.Length; i++)
			{
				AlphaSprite(sprites[i], spriteAlphas[i] + (alpha - spriteAlphas[i]) * t);
			}
			for (int i = 0; i < textMeshes.Length; i++)
			{
				AlphaText(textMeshes[i], textAlphas[i] + (alpha - textAlphas[i]) * t);
			}
			yield return null;
		}
	}
}
