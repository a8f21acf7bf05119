/*
 * Builds a single-quad mesh whose origin is the top-left corner, extending Width to the right and
 * Height downward, and sets its renderer's material. The Material overload sizes the quad from the
 * texture's pixel size times assetToSizeFactor, then applies that material.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
public class PlaneSimple : MonoBehaviour
{
	
	private float _width;
	public float Width
	{
		get { return _width; }
	}
	private float _height;
	public float Height
	{
		get { return _height; }
	}
	
	
	public void Initialize(Vector3 position, Material material, float assetToSizeFactor)
	{
		// A 256×128 texture with factor 0.01 gives a quad of 2.56 by 1.28.
		Initialize(position, material.mainTexture.width * assetToSizeFactor, material.mainTexture.height * assetToSizeFactor);
		SetMaterial(material);
	}
	
	public void Initialize(Vector3 position, float planeWidth, float planeHeight)
	{
		transform.position = position;
		
		_width = planeWidth;
		_height = planeHeight;
		
		Mesh plane = new Mesh();
		GetComponent<MeshFilter>().mesh = plane;
		
		Vector3[] vertices = new Vector3[4];
		
		// Vertices 0 and 1 form the bottom edge at -height, and vertices 2 and 3 form the top edge
		// at y 0.
		vertices[0] = new Vector3(0, - _height, 0);
		vertices[1] = new Vector3(_width, - _height, 0);
		vertices[2] = new Vector3(0, 0, 0);
		vertices[3] = new Vector3(_width, 0, 0);
		
		plane.vertices = vertices;
		
		Vector2[] uvs = new Vector2[4];
		
		// Each UV matches its vertex's corner, so the texture appears upright and unstretched on
		// the quad.
		uvs[0] = new Vector2(0, 0);
		uvs[1] = new Vector2(1.0f, 0);
		uvs[2] = new Vector2(0, 1.0f);
		uvs[3] = new Vector2(1.0f, 1.0f);
		
		plane.uv = uvs;
		
		int[] tris = new int[6];
		
		// lower left triangle
		tris[0] = 0;
		// Both triangles wind clockwise when seen from -z, so Unity renders the face toward a
		// camera looking along +z.
		tris[1] = 2;
		tris[2] = 1;
		// upper right triangle
		tris[3] = 2;
		tris[4] = 3;
		tris[5] = 1;
		
		plane.triangles = tris;
		
		// Normals come from the triangles just set, so they are computed last.
		plane.RecalculateNormals( );
	}
	
	public void SetMaterial(string materialPath)
	{		
		// A missing asset, or one that is not a Material, leaves the material null through the as
		// cast.
		renderer.material = Resources.Load(materialPath) as Material;
	}
	
	public void SetMaterial(Material material)
	{		
		renderer.material = material;
	}
}
