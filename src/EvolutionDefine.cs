using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 進化定数クラス
/// </summary>
public class EvolutionDefine {

	#region region進化関係動的要素

	/// <summary>
	/// A_HOT進化素材元
	/// 優先度ホット（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_A_HOT = new List<int>(){5,60,61,};

	/// <summary>
	/// S_HOT進化素材元
	/// 優先度ホット（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_S_HOT = new List<int>(){5,60,61,};

	/// <summary>
	/// SS_HOT進化素材元
	/// 優先度ホット（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_SS_HOT= new List<int>(){5,60,61,};

	/// <summary>
	/// A_CUTE進化素材元
	/// 優先度キュート（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_A_CUTE        = new List<int>(){29,64,65,};
	
	/// <summary>
	/// S_CUTE進化素材元
	/// 優先度キュート（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_S_CUTE        = new List<int>(){29,64,65,};
	
	/// <summary>
	/// SS_CUTE進化素材元
	/// 優先度キュート（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_SS_CUTE      = new List<int>(){29,64,65,};

	/// <summary>
	/// A_CHARISMA進化素材元
	/// 優先度カリスマ（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_A_CHARISMA        = new List<int>(){41,66,67,};
	
	/// <summary>
	/// S_CHARISMA進化素材元
	/// 優先度カリスマ（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_S_CHARISMA        = new List<int>(){41,66,67,};
	
	/// <summary>
	/// SS_CHARISMA進化素材元
	/// 優先度カリスマ（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_SS_CHARISMA      = new List<int>(){41,66,67,};

	/// <summary>
	/// A_GENIUS進化素材元
	/// 優先度ジーニアス（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_A_GENIUS        = new List<int>(){53,68,69,70,};
	
	/// <summary>
	/// S_GENIUS進化素材元
	/// 優先度ジーニアス（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_S_GENIUS        = new List<int>(){53,68,69,70,};
	
	/// <summary>
	/// SS_GENIUS進化素材元
	/// 優先度ジーニアス（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_SS_GENIUS      = new List<int>(){53,68,69,70,};

	/// <summary>
	/// A_COOL進化素材元
	/// 優先度クール（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_A_COOL        = new List<int>(){17,62,63,};
	
	/// <summary>
	/// S_COOL進化素材元
	/// 優先度クール（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_S_COOL        = new List<int>(){17,62,63,};
	
	/// <summary>
	/// SS_COOL進化素材元
	/// 優先度クール（早い段階の進化でも要素によって上下する場合有り）
	/// </summary>
	public static List<int>    Evolution_SS_COOL      = new List<int>(){17,62,63,};

	#endregion region進化関係動的要素

	#region region進化関係定数

	/// <summary>
	/// 進化に必要な装備枠数
	/// </summary>
	public static readonly int[,] EVOLUTION_MATERIAL_NUM =
	{
		{5,3},{5,3},{10,6},{10,6},{15,10},{15,10},
	};


	/// <summary>
	/// 変動値
	/// 規定の値を持つ素材に対して
	/// ある値が上がった(規定の値より上)場合に上がる値
	/// ある値が下がった(規定の値より下)場合に下がる値
	/// </summary>
	public static readonly int[,] FLUCTUATION_NUM = 
	{
		{0,0,},{-2,-1},{2,1,},
	};
	#endregion region進化関係定数

}
