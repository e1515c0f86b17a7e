/*
 * Derives from CAssBase and adds no members of its own.
 */
using UnityEngine;

public class CAssFallAnimal : CAssBase
{
}
