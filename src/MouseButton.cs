/// <summary>
/// Numbers mouse buttons as Unity's input calls do: left 0, right 1, middle 2.
/// </summary>
public enum MouseButton { Left = 0, Right = 1, Middle = 2 }
