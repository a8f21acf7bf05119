/// <summary>
/// States of the loading fade screen.
/// </summary>
public enum LoadingFadeScreenState { In = 0, Out = 1, FadingOut = 2, FadingIn = 3 }
