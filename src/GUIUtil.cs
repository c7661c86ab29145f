using UnityEngine;

/// <summary>
/// Places GUI objects on the screen of the main camera.
/// </summary>
public static class GUIUtil
{
	/// <summary>
	/// Screen height, in pixels, that the GUI was laid out for.
	/// </summary>
	public const float GUI_HEIGHT = 320;

	/// <summary>
	/// World size of the screen at depth z.
	/// </summary>
	public static Vector3 getScreenSize(float z)
	{
		return viewportPoint(1, 1, z) - viewportPoint(0, 0, z);
	}

	/// <summary>
	/// World point of a screen anchor at depth z.
	/// </summary>
	public static Vector3 getScreenPosition(ScreenPosition position, float z)
	{
		int index = anchorIndex(position);
		return viewportPoint((index % 3) / 2f, 1 - (index / 3) / 2f, z);
	}

	/// <summary>
	/// Centred puts the object's centre on the anchor; else the object is moved inward by half its
	/// size, so that it lies inside the screen.
	/// </summary>
	public static Vector3 getObjectPosition(GameObject obj, ScreenPosition position, float z, bool centred)
	{
		Vector3 point = getScreenPosition(position, z);
		if (!centred) {
			int index = anchorIndex(position);
			Collider collider = obj.GetComponent<Collider>();
			Vector3 size = collider != null ? collider.bounds.size : obj.renderer.bounds.size;
			point.x += (1 - index % 3) * size.x / 2;
			point.y += (index / 3 - 1) * size.y / 2;
		}
		return point;
	}

	/// <summary>
	/// The object's scale for this screen's height.
	/// </summary>
	public static Vector3 getObjectScale(GameObject obj)
	{
		return obj.transform.localScale * (Screen.height / GUI_HEIGHT);
	}

	/// <summary>
	/// The anchor's place in a 3 x 3 grid read from the top left; None is the centre.
	/// </summary>
	private static int anchorIndex(ScreenPosition position)
	{
		return position == ScreenPosition.None ? 4 : (int)position - 1;
	}

	private static Vector3 viewportPoint(float x, float y, float z)
	{
		Camera camera = Camera.main;
		Vector3 point = camera.ViewportToWorldPoint(new Vector3(x, y, Mathf.Abs(z - camera.transform.position.z)));
		point.z = z;
		return point;
	}
}
