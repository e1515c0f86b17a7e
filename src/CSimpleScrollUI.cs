/*
 * Drags a target transform by touch or mouse while keeping it inside a rectangle of local
 * positions. Initialize must run first to set the target, which is this object's transform when
 * null, and the x/y bounds; both bounds start at zero. OnUpdate polls only the first touch, and
 * the mouse handlers are driven through UpdateMouse. Touch and mouse share m_bMouseBtnDownState,
 * and every move clamps x and y separately and leaves z unchanged.
 */
using UnityEngine;

public class CSimpleScrollUI : CBaseUI
{
    private Vector3			m_vMin				;
    private Vector3			m_vMax				;

    protected bool			m_bMouseBtnDownState= false;
	private Transform		m_trTarget;
	
    [SerializeField]
    private float			m_TileMoveSpeed		= 1.0f;

	protected Vector3		m_vMouseStartPos	= new Vector3(0,0,0);

	//-------------------------
	public Vector3 MinPos { get { return m_vMin; } }
	public Vector3 MaxPos { get { return m_vMax; } }

	//-------------------------------
    // Use this for initialization
    void Start()
    {
    }

	public void Initialize( Vector3 vMin, Vector3 vMax, Transform trTarget )
	{
		m_trTarget = trTarget;
		if (trTarget == null)
			m_trTarget = this.transform;
		
	    m_vMin = vMin;
	    m_vMax = vMax;
	}

	public virtual bool OnUpdate()
	{
		return UpdateTouch();
	}

    protected virtual bool UpdateTouch()
    {
        // Only the first touch is read; the Stationary and Canceled phases fall through and report
        // false.
        if ( Input.touchCount <= 0) return false;

		Vector2 pos = Input.GetTouch(0).position;
		Vector3 vPos = new Vector3(pos.x, pos.y, 0);

		if ( Input.GetTouch(0).phase == TouchPhase.Began )
		{
			return OnTouch_Began(vPos);
		}
		else if ( Input.GetTouch(0).phase == TouchPhase.Moved )
		{
			return OnTouch_Moved(vPos);
		}
		else if ( Input.GetTouch(0).phase == TouchPhase.Ended )
		{
			return OnTouch_Ended(vPos);
		}

        return false;
    }

	protected virtual bool OnTouch_Began(Vector3 vPos)
	{
		m_bMouseBtnDownState = true;

		return true;
	}

	protected virtual bool OnTouch_Moved( Vector3 vPos )
	{
		// The move uses the touch's own frame delta, not vPos, so the content moves by the
		// finger's travel since the last frame times m_TileMoveSpeed.
		Vector3 delta = Input.GetTouch(0).deltaPosition;

		Vector3 vLocPos = m_trTarget.localPosition;
		vLocPos.x += delta.x * m_TileMoveSpeed;
		vLocPos.y += delta.y * m_TileMoveSpeed;

		// Example: x 5, delta 10, speed 1 and max x 12 give 15, which is clamped to 12.
		if( vLocPos.x < m_vMin.x)
			vLocPos.x = m_vMin.x;
		if( vLocPos.x > m_vMax.x)
			vLocPos.x = m_vMax.x;

		if( vLocPos.y < m_vMin.y)
			vLocPos.y = m_vMin.y;
		if( vLocPos.y > m_vMax.y)
			vLocPos.y = m_vMax.y;

		m_trTarget.localPosition = vLocPos;

		return true;
	}

	protected virtual bool OnTouch_Ended( Vector3 vPos )
	{
		m_bMouseBtnDownState = false;

		return true;
	}

    protected virtual bool UpdateMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
			OnMouseLButtonDown(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            // Mouse moves are passed on only while the button is held, from the frame after the
            // press onward.
            OnMouseMove(Input.mousePosition, m_bMouseBtnDownState);
        }
        else if (Input.GetMouseButtonUp(0))
        {
			OnMouseLButtonUp(Input.mousePosition);
        }
		else
		{
			return false;
		}

		return true;
    }

	protected virtual void OnMouseLButtonDown(Vector3 vPos)
	{
		m_bMouseBtnDownState	= true;
		m_vMouseStartPos		= vPos;
	}

	protected virtual void OnMouseMove(Vector3 vPos, bool bMouseDownState)
	{
		if (true == bMouseDownState)
		{
			// The delta is measured from the position stored at the end of the previous move, so
			// each frame adds only the new travel.
			Vector3 vDeltaPos = vPos - m_vMouseStartPos;

			Vector3 vLocPos = m_trTarget.localPosition;
			vLocPos.x += (vDeltaPos.x * m_TileMoveSpeed);
			vLocPos.y += (vDeltaPos.y * m_TileMoveSpeed);

			if (vLocPos.x < m_vMin.x)
				vLocPos.x = m_vMin.x;
			if (vLocPos.x > m_vMax.x)
				vLocPos.x = m_vMax.x;

			if (vLocPos.y < m_vMin.y)
				vLocPos.y = m_vMin.y;
			if (vLocPos.y > m_vMax.y)
				vLocPos.y = m_vMax.y;


			m_trTarget.localPosition = vLocPos;

			m_vMouseStartPos = vPos;
		}
	}

	protected virtual void OnMouseLButtonUp(Vector3 vPos)
	{
		m_bMouseBtnDownState = false;
	}
}
