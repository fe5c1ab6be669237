/*
 * Holds the ranking list for other scripts; it starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingShareData : MonoBehaviour {
	public List<TblRanking> rankingList = new List<TblRanking>();
}
