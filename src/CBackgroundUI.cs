/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class CBackgroundUI : MonoBehaviour {
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	//------------------------------------------------------------------------------
}
