/*
 * Item evolution arguments: target and same-kind possession ids, materials as one string, kind,
 * rarity, evolution id and two flags. Here level_Flag is an int, while SGetEvolutionDataArgs
 * declares it as bool.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SEvoluteItemDataArgs {
    public string user_id;
    public int item_possession_id;
    public int item_same_possession_id;
    public string item_enforce_material;
    public int item_kind_id;
    public int item_rarity;
    public int item_evolution_id;
    public int level_Flag;
    public int fluctuation_flag;
}
