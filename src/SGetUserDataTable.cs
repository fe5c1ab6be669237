/*
 * Full user data: the user record plus lists of items, friends, friend requests and approvals,
 * characters, materials, mail and fishing records. Every member starts non-null and empty,
 * matching SAddUserDataResult without the user_id field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetUserDataTable
{
    public MstUser user_info = new MstUser();
	public List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
    public List<MstUser> friendList = new List<MstUser>();
    public List<MstUser> requestFriendList = new List<MstUser>();
    public List<MstUser> approvalFriendList = new List<MstUser>();
    public List<MstCharaPossesion> charaPossessionList = new List<MstCharaPossesion>();
    public List<TblMaterial> materialList = new List<TblMaterial>();
    public List<MstMail> mailList = new List<MstMail>();
    public List<TblFishing> fishingList = new List<TblFishing>();
}
