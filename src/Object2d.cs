/*
 * Treats the transform position as the top-left corner of a Size box, with y pointing up. Edges
 * and centre are derived from it.
 */
using UnityEngine;

public class Object2d : MonoBehaviour
{
    
	public Vector2 Size;
	
	public Vector2 Center
	{
		get
		{
			return new Vector2(CenterX, CenterY);
		}
	}
	
	public float CenterX
	{
		get
		{
			// For position (2,5) and Size (4,2): Left 2, Right 6, Top 5, Bottom 3, Center (4,4).
			return Left + 0.5f * Size.x;
		}
	}
    
    public float CenterY
	{
		get
		{
			return Top - 0.5f * Size.y;
		}
	}
    
    public float Left
	{
		get
		{
			return transform.position.x;
		}
	}
    
    public float Right
	{
		get
		{
			return transform.position.x + Size.x;
		}
	}
	
	public float Top
	{
		get
		{
			return transform.position.y;
		}
	}
	
	public float Bottom
	{
		get
		{
			return transform.position.y - Size.y;
		}
	}
}
