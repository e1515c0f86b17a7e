/*
 * Derives from CAssBase without adding any members.
 */
using UnityEngine;

public class CAssTileType : CAssBase
{
}
