using UnityEngine;

[System.Serializable]
public class CMapView : CDialogUI
{

    [SerializeField]
    private CMapUI m_MapUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButton(0))
        {
        }
        if (Input.GetMouseButtonUp(0))
        {
        }
	}

    /// <summary>
    /// Exposes the serialized map UI reference so other code can reach it through this view.
    /// </summary>
    public CMapUI GetMapUI()
    {
        return m_MapUI;
    }
}
