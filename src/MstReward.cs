/// <summary>
/// Pairs each reward's master data with a flag telling whether that reward was earned.
/// </summary>
public class MstReward
{
	/// <summary>
	/// スコア報酬マスタ情報
	/// </summary>
	public MstScoreReward mstScoreReward;

	/// <summary>
	/// スコア報酬獲得フラグ
	/// </summary>
	public bool score_reward_flag;

	/// <summary>
	/// レア報酬マスタ情報
	/// </summary>
	public MstRareReward mstRareReward;

	/// <summary>
	/// レア報酬獲得フラグ
	/// </summary>
	public bool rare_reward_flag;
}
