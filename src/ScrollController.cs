using UnityEngine;

/// <summary>
/// The Me panel's character list, one item every itemWidth along x.
/// </summary>
public class ScrollController : MonoBehaviour {
	public static ScrollController instance;
	public RectTransform content;
	public float itemWidth = 200;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Moves the list's content so that the clicked character is centred.
	/// </summary>
	internal void otherCharacterClicked (int index) {
		content.localPosition = new Vector3(-index * itemWidth, content.localPosition.y, 0);
	}
}
