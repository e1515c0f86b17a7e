using UnityEngine;

public class CShakeBg : MonoBehaviour
{
    public float shakeMax = 1.0f;
    public float shakeAmount = 30;
    public float decreaseFactor = 1.0f;

    public Transform targetTransform;
    public float shake;

    Vector3 originalPos;

    void Awake()
    {
        shake = 0;
        if (targetTransform == null)
        {
            targetTransform = transform;
        }
        originalPos = targetTransform.localPosition;
    }

    /// <summary>
    /// Shake starts at shakeMax and falls by decreaseFactor per second, so with the defaults it
    /// lasts about one second.
    /// </summary>
    public void OnPlay(Vector3 vOriPos)
    {
        originalPos = vOriPos;
        shake = shakeMax;
    }
    public void OnPlay()
    {
        // A shake still running keeps its rest position rather than the jittered one.
        OnPlay(shake > 0 ? originalPos : targetTransform.localPosition);
    }

    void Update()
    {
        if (shake > 0)
        {
			Vector3 vPos = originalPos + Random.insideUnitSphere * shakeAmount;
			// Z stays at the rest depth so the jitter stays in the screen plane.
			vPos.z = originalPos.z;
			targetTransform.localPosition = vPos;

			shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Once shake is spent, the target is put back at originalPos every frame.
            shake = 0;
            targetTransform.localPosition = originalPos;
        }
    }
    
}
