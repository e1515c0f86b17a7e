/*
 * Extends CAssBase with a single sound id field that starts at zero.
 */
using UnityEngine;

public class CAssEffect : CAssBase
{
    public int m_iSoundId = 0;
}
