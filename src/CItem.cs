/// <summary>
/// Describes one item instance by id, count and tile index and takes its type from the asset entry
/// for that id when constructed. An id of 0 or less has no asset, so its type stays 0. CSlotItem
/// adds a slot id, buy type and price.
/// </summary>
public class CItem
{
    // 게임 밖에서 가지고 들어오는 아이템 id
    public enum EOUTITEM
    {
        COMBO_DEFENCE = 1,
        SHIELD = 6,
    }

    // CAssItem.m_nFieldSaveFlag 값: eSAVE 는 필드에서 얻어 모아두는 아이템(열쇠, 깃발, 벽제거)
    public enum EFIELDITEM
    {
        eNONE = 0,
        eSAVE = 1,
    }

    public int m_iType;
    public int m_iID;
    public int m_nCount;
    public int m_iTileIdx = -1;

    public CItem(int id = 0, int count = 0, int iTileIdx = -1)
    {
        m_iID = id;
        m_nCount = count;
        m_iTileIdx = iTileIdx;

        CAssItem kAssItem = GetAssetItem();
        if (kAssItem != null)
            m_iType = kAssItem.m_nItemType;
    }
    public CAssItem GetAssetItem()
    {
        if( m_iID > 0)
            return CSingletonObj<CAssMgr>.Inst.GetAssItem(m_iID);

        return null;
    }

}
public class CSlotItem : CItem
{
    public int m_iSlotID;
    public int m_nBuyType;
    public int m_nPrice;

    public CSlotItem()
        : base( 0, 0, -1)
    {

    }
}
