using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents the inner circle of the mini-map
/// </summary>
[RequireComponent(typeof(Image))]
[AddComponentMenu("MiniMap/Inner map")]
public class InnerMap : MonoBehaviour {

	private RectTransform _innerMapRect;

	public RectTransform InnerMapRect
	{
		get
		{
			// find and assign only once
			if (!_innerMapRect)
				_innerMapRect = GetComponent<RectTransform>();

			return _innerMapRect;
		}
	}

	/// <summary>
	/// Calculates the biggest distance from the center of the object
	/// where markers can be placed on the map
	/// </summary>
	public float getMapRadius()
	{
		// get the (maybe rotated) corners
		Vector3[] corners = new Vector3[4];
		// Local corners are relative to the pivot.
		InnerMapRect.GetLocalCorners(corners);

		float radius;

		// calculate map radius by taking the smaller distance to a side
		if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
			radius = Mathf.Abs(corners[0].x);
		else
			radius = Mathf.Abs(corners[0].y);
		
		return radius;
	}

}
