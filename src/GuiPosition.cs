/*
 * Pairs a 2D position with an alignment option; the default is the origin aligned top-left.
 */
using UnityEngine;

public class GuiPosition
{	
	public Vector2 Position;
	public GuiAlignmentOption GuiAlignment;

	public GuiPosition ()
	{
		Position = Vector2.zero;
		GuiAlignment = GuiAlignmentOption.TopLeft;
	}

	public GuiPosition (Vector2 position, GuiAlignmentOption guiAlignment)
	{
		Position = position;
		GuiAlignment = guiAlignment;
	}
}
