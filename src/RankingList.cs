/*
 * Holds a ranking list's base path, its labels and ranking record; the constructor sets none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RankingList {

	public string listBasePath;
	public List<LabelStatus> labelList;
	public TblRanking tblRanking;

	public RankingList(){
		

	}

}
