/// <summary>
/// Stage reward kinds: the values of CAssStage.m_RewardTypes, paired with m_RewardValues.
/// </summary>
public class CCalRewardMgr
{
	public enum EREWARD
	{
		MISSION_GOLD = 1,
		MISSION_CASH = 2,
	}
}
