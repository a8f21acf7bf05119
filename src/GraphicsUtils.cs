/*
 * Texture and plane helpers: they cut single regions or grids of tiles out of a Texture2D into new
 * textures. They also set the size and material of a PlaneSimple component found on a GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraphicsUtils
{
	public GraphicsUtils ()
	{
	}

	public static Texture2D ExtractSubTexture (Texture2D source, int x, int y, int width, int height)
	{
		// GetPixels reads from the source, so it must be a readable texture; Apply uploads the
		// copied pixels before the texture is returned.
		Color[] pixels = source.GetPixels (x, y, width, height);
		Texture2D newTexture = new Texture2D (width, height);
		newTexture.SetPixels (pixels);
		newTexture.Apply ();
		return newTexture;
	}

	public static List<Texture2D> ExtractTiledSubTextures (Texture2D source, 
	                                                       int basePositionX, int basePositionY, 
	                                                       int tileWidth, int tileHeight, 
	                                                       int tileSeparationWidth, int tileSeparationHeight, 
	                                                       int columnsAmount, int rowsAmount)
	{
		List<Texture2D> subTextures = new List<Texture2D> ();
		for (int i=0; i<rowsAmount; i++) {
			// With tileHeight 32 and separation 2, row i starts at basePositionY + 34i. Tiles are
			// added row by row, left to right.
			int positionY = basePositionY + i * (tileSeparationHeight + tileHeight);
			for (int j=0; j<columnsAmount; j++) {
				int positionX = basePositionX + j * (tileSeparationWidth + tileWidth);
				subTextures.Add (ExtractSubTexture (source, positionX, positionY, tileWidth, tileHeight));
			}
		}
		return subTextures;
	}

	public static void InitializePlaneWithin (GameObject planeGameObject, Vector2 size, Material planeMaterial)
	{	
		PlaneSimple simplePlane = planeGameObject.GetComponent<PlaneSimple> ();
		if (simplePlane != null) {
			// The plane keeps the object's current position; a missing PlaneSimple only produces a
			// log message.
			simplePlane.Initialize (planeGameObject.transform.position, size.x, size.y);	
			simplePlane.SetMaterial (planeMaterial);
		} else {
			Debug.Log ("SimplePlane was not found at: " + planeGameObject.name);		
		}				
	}

	public static void SetMaterialAtPlaneWithin (GameObject planeGameObject, Material planeMaterial)
	{	
		PlaneSimple simplePlane = planeGameObject.GetComponent<PlaneSimple> ();
		if (simplePlane != null) {
			// Changes only the material, leaving the plane's size as it was.
			simplePlane.SetMaterial (planeMaterial);
		} else {
			Debug.Log ("SimplePlane was not found at: " + planeGameObject.name);		
		}				
	}
}
