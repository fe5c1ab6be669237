/*
 * Character release arguments: user, character id, stage and evolution materials packed into one
 * string.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SReleaseUserCharaArgs {
    public string user_id;
    public int user_chara_id;
	public int chara_stage;
    public string evolution_material_info;
}
