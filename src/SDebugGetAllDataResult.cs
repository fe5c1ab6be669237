/*
 * Debug snapshot of a user: the user record plus item, character and material lists. Each starts
 * non-null and empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDebugGetAllDataResult
{
    public MstUser user_info = new MstUser();
	public List<MstItemPossession> itemPossessionList = new List<MstItemPossession>();
    public List<MstCharaPossesion> charaPossessionList = new List<MstCharaPossesion>();
    public List<TblMaterial> materialList = new List<TblMaterial>();
}
