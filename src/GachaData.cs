/*
 * Plain record of one gacha entry: id, kind, CP cost, event name, prize filters, an availability
 * flag and three rarity probabilities. It has no logic.
 */
using UnityEngine;

public class GachaData
{
    public int gacha_id;                        // ガチャID
    public int gacha_kind_id;                   // ガチャの種類
    public int gacha_spent_cp;                  // ガチャを引く際に消費するCPの量
    public string gacha_event_name;             // ガチャのイベント名
    public int gacha_prize_kind_id;             // 上記確率でアイテムを排出する場合、このガチャで手に入るアイテムは、アイテムの種類IDで指定したアイテム
    public int gacha_prize_attribution;         // 上記確率でアイテムを排出する場合、このガチャで手に入るアイテムは、アイテムの属性IDで指定した属性を持つアイテム
    /// <summary>
    /// The flag and the three probabilities below are plain ints, and nothing in this class limits
    /// their range.
    /// </summary>
    public int gacha_available_flg;             // ガチャ有効フラグ
    public int gacha_probability_a;             // Aアイテムが排出する確率
    public int gacha_probability_s;             // Sアイテムが排出する確率
    public int gacha_probability_ss;            // SSアイテムが排出する確率
}
