/*
 * End-of-game result. rewardData is null until assigned, while the user record and the item,
 * material, character and fish lists all start non-null and empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetEndGameDataResult {
    public MstReward rewardData;
    public MstUser user_Data = new MstUser();

    public List<MstItemPossession> item_list = new List<MstItemPossession>();
    public List<TblMaterial> material_list = new List<TblMaterial>();
    public List<MstCharaPossesion> chara_list = new List<MstCharaPossesion>();
    public List<TblFishing> fish_list = new List<TblFishing>();
}
