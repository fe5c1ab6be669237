using UnityEngine;

/// <summary>
/// ユーザ定数クラス
/// </summary>
public class MyStatusDefine : MonoBehaviour {
	#region regionユーザ関係定数
	#region regionユーザ関係配列定数
	/// <summary>
	/// 進化に必要なCP
	/// [カテゴリ][className($ITEM_CLASS)]
	/// </summary>
	public static readonly int [] EVOLUTION_EXPEND_CP = 
	 { 
        30000,30000,
        50000,50000,
        100000,100000,
	};

	/// <summary>
	/// 強化に必要な基本CP
	/// レアリティにかける
	/// </summary>
	public const int ENFORCE_EXPEND_CP_BASE = 50;
	#endregion
	#endregion regionユーザ関係定数
}
