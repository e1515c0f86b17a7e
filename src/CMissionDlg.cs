/*
 * An empty dialog type that only inherits CDialogUI.
 */
using UnityEngine;

public class CMissionDlg : CDialogUI
{
}
