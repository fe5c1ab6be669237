/*
 * Shared item-selection state that screens read and write through public fields; it has no logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectItemBlackBoard : MonoBehaviour
{

	//-----ナレッジ宣言(int型)-----
	public int ItemKindId;
	public int ItemAttribution;
	public int ItemId;
	public int StartPageItem;
	//-----ナレッジ宣言(long型)-----
	public long itemPossessionId;

	//-----ナレッジ宣言(オブジェクト型)-----
	public ItemList selectItemList;
	public UnityEngine.UI.Image selectItemImage;
	public List<GameObject> selectUpObject;
	public MstItemPossession selectEvolutionItem;
	public MstItemPossession tempSelectEvolutionItem;

	//-----コンテナ宣言(オブジェクト型)-----
	public List<long> selectUpItem = new List<long>();
	/// <summary>
	/// Five by five grids whose elements start null; Unity does not serialize multidimensional
	/// arrays, so they are filled only from code.
	/// </summary>
	public ItemList[,] SetItemDataList = new ItemList[5,5];
	public MstItemPossession[,] nowEquipItem = new MstItemPossession[5,5];
	public MstItemPossession[,] afterEquipItem = new MstItemPossession[5,5];

}
