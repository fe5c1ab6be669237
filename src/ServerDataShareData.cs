/*
 * Holds server-side player, item, mail, friend, fish and material data as public fields. Every
 * list and the player record are created up front, so none is null before data arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerDataShareData : MonoBehaviour{
	//ナレッジ宣言
	public MstUser playerData = new MstUser();
	public List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
	public List<MstMail> mailList			= new List<MstMail>();
	public List<MstUser> friendList = new List<MstUser>();
	public List<MstUser> requestList = new List<MstUser>();
	public List<MstUser> approvalList = new List<MstUser>();
	public List<MstItem> itemList = new List<MstItem>();
	public List<TblFishing> tblFishing = new List<TblFishing>();
	public List<MstFish> fishList = new List<MstFish>();
	public List<MstCharaPossesion> charaPossessionList = new List<MstCharaPossesion>();
	public List<TblMaterial> materialList = new List<TblMaterial>();
}
