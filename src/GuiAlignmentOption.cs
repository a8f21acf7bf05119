/// <summary>
/// Lists eight GUI anchor positions: four corners, top and bottom centered horizontally, and left
/// and right centered vertically.
/// </summary>
public enum GuiAlignmentOption { TopLeft = 0, TopRight = 1, BottomLeft = 2, BottomRight = 3,
                              CenterHorizontalTop = 4, CenterHorizontalBottom = 5,
                              CenterVerticalLeft = 6, CenterVerticalRight = 7}
