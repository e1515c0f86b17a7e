/*
 * Shows the token count, a fixed maximum of 20, and the current world number tinted with that
 * world's color.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTokenUI : CDialogUI
{
    [SerializeField] private UILabel m_txtTokenCount;
    [SerializeField] private UILabel m_txtTokenMax;
    [SerializeField] private UILabel m_txtWorld;
    [SerializeField] private List<Color> m_WorldColors;

    void Start()
    {
        m_txtTokenMax.text = "20";
    }

    private Color GetColor(int iWorld)
    {
        // Worlds are 1-based, so world 3 uses m_WorldColors[2]; worlds outside 1 to Count fall
        // back to white.
        if (iWorld > 0 && iWorld <= m_WorldColors.Count)
        {
            return m_WorldColors[iWorld - 1];
        }

        return new Color(1f, 1f, 1f, 1f);
    }

    public void SetTokenCount()
    {
        CSingletonObj<CGameMgr>.Inst.SaveInfo.InitWorldInfo();
        m_txtTokenCount.text = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_nOwnHeart.ToString();

        int iWorld = CSingletonObj<CGameMgr>.Inst.SaveInfo.m_iNowWorld;
        string sWorld = iWorld.ToString();
        sWorld += " WORLD";

        m_txtWorld.text = sWorld;
        m_txtWorld.color = GetColor(iWorld);
    }
}
