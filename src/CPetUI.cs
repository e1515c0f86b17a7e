using UnityEngine;

/// <summary>
/// Currently does nothing.
/// </summary>
public class CPetUI : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
