/*
 * Steps a renderer's main texture through the cells of a columns-by-rows sheet; Start scales the
 * texture down to one cell, and updateTiling picks which cell shows.
 */
using UnityEngine;

public class AnimateTexture : MonoBehaviour {
	//Tile:
	public bool leftToRight;
	public int columns = 2;
	public int rows = 2;

	// Use this for initialization
	void Start () {
		Vector2 textureScale = new Vector2 (1f / columns, 1f / rows);
		GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", textureScale);
		
		updateTiling (columns * rows - 1);
	}

	public void updateTiling(int index)
	{
		if(index >= rows * columns && leftToRight == true)
		{
			index = 0;
		}
		else if(index < 0 && leftToRight == false)
		{
			index = rows * columns - 1;
		}

		if(leftToRight == true)
		{
			index = rows * columns - 1 - index;
		}
		// x is the fractional part of index/columns and y is the row share: columns=2, rows=2,
		// index=3 gives x = 1.5 - 1 = 0.5 and y = 1/2 = 0.5.
		Vector2 textureOffset = new Vector2 ((float)index/ (float)columns  - index / columns, (float)(index / columns)/ (float)rows);
		GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", textureOffset);
	}
}
