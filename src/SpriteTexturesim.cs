/*
 * Plays a sprite-sheet animation by moving and scaling the main texture's UV window across a grid
 * of tiles at a fixed frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteTexturesim : MonoBehaviour
{
	public int uvAnimationTileX;

	public int uvAnimationTileY;

	public float framesPerSecond;

	public Texture sprite;

	public virtual void Update()
	{
		var frame = (int)(Time.time * framesPerSecond);
		// With the 27 by 1 defaults at 10 fps, time 3.0 gives frame 30, which wraps to 3, so the u
		// offset becomes 3/27.
		frame %= uvAnimationTileX * uvAnimationTileY;
		var size = new Vector2(1f / uvAnimationTileX, 1f / uvAnimationTileY);
		var uIndex = frame % uvAnimationTileX;
		var vIndex = frame / uvAnimationTileX;
		// Rows count down from the top of the texture; with a single row, size.y is 1 and the v
		// offset is 0.
		var offset = new Vector2(uIndex * size.x, 1f - size.y - vIndex * size.y);
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}

	public virtual void Main()
	{
	}

	public SpriteTexturesim()
	{
		uvAnimationTileX = 27;
		uvAnimationTileY = 1;
		framesPerSecond = 10f;
	}
}
