/*
 * Release result with CP held, the character id, and material and character lists, both null until
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SReleaseUserCharaResult {
    public int user_possess_cp;
    public int user_chara_id;
    public List<TblMaterial> tblMaterial;
    public List<MstCharaPossesion> mstCharaPossesion;
}
