using UnityEngine;

public class CBaseUI : MonoBehaviour
{
	public virtual void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}

	public bool IsShow()
	{
		// This is activeSelf, so it is true even while a parent is inactive.
		return gameObject.activeSelf;
	}
}
