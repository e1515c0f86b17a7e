using UnityEngine;

/// <summary>
/// Debug tracer object; CSingleton only names its host object after it.
/// </summary>
public class GUITracer : MonoBehaviour
{
}
