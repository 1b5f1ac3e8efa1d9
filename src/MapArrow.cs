using UnityEngine;

/// <summary>
/// The arrow displays in which direction the user is facing
/// </summary>
[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{

	private RectTransform _arrowRect;

	public RectTransform ArrowRect
	{
		get
		{
			// find and assign only once
			if (!_arrowRect)
			{
				_arrowRect = GetComponent<RectTransform>();

				// The getter still returns null after logging, so callers receive no rect.
				if (!_arrowRect)
				{
					Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
				}
			}
			return _arrowRect;
		}
	}


	public void rotate(Quaternion quat)
	{
		// Sets world rotation, so any parent rotation does not add to it.
		ArrowRect.rotation = quat;
	}
}
