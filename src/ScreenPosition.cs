/// <summary>
/// Anchors of the screen that the GUI aligns to.
/// </summary>
public enum ScreenPosition
{
	None,
	TopLeft,
	TopCenter,
	TopRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	BottomLeft,
	BottomCenter,
	BottomRight
}
