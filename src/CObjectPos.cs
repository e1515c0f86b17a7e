/*
 * Component holding an inspector-set integer index; Start does nothing.
 */
using UnityEngine;

public class CObjectPos : MonoBehaviour
{
	public int				m_Index		= 0;

	private void Start()
	{
	}
};
