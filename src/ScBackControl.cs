/*
 * Scrolls its object left at m_fMoveSpeed units per second, and once local x passes -894 it jumps
 * to 894, so the motion loops.
 */
using UnityEngine;

public class ScBackControl : MonoBehaviour {
    public UISprite m_imgSprite;
    public float m_fMoveSpeed = 0.1f;

    void Awake()
    {   

    }

    void Update()
    {
        gameObject.transform.Translate(Vector3.left * m_fMoveSpeed * Time.deltaTime);
        if (gameObject.transform.localPosition.x < -894f)
        {
            Vector3 tfPosition = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(894f, tfPosition.y, tfPosition.z);
        }
    }
}
