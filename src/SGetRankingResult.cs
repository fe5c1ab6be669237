/*
 * Ranking result; its TblRanking list is null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetRankingResult
{
		//ランキングリスト
		public List<TblRanking> rankingList;
}
