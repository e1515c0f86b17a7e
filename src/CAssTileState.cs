/*
 * Extends CAssBase with a single mesh name, which is null unless assigned.
 */
using UnityEngine;

public class CAssTileState : CAssBase
{
    public string m_sMeshName;
}
