// Stand-in for NGUI's UIInput (the typed text) and UIPanel (its view size: the clip size the host
// gives, or the screen).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipSize;

	public Vector2 GetViewSize()
	{
		return clipSize.x > 0f ? clipSize : new Vector2(Screen.width, Screen.height);
	}
}
