/*
 * Result of adding a user: the new id, the user record and lists of items, friends in three
 * states, characters, materials, mail and fishing records. Every member except user_id starts
 * non-null and empty, so it can be iterated until something replaces a list with null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SAddUserDataResult
{
    public string user_id;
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
