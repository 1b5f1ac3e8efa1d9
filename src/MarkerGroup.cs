using UnityEngine;

/// <summary>
/// Represents a group of markers
/// </summary>
[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
	//---------------
	// MEMBERS
	//---------------

	private RectTransform _rectTransform;


	//---------------
	// GETTERS
	//---------------

	public RectTransform MarkerGroupRect
	{
		get
		{
			// find and assign only once
			if (!_rectTransform)
			{
				// RequireComponent keeps a RectTransform on this object, so the lookup runs once
				// and is cached.
				_rectTransform = GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
	}

}
