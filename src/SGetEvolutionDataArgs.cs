/*
 * Evolution request arguments; level_Flag is a bool here, unlike in SEvoluteItemDataArgs.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0649
public class SGetEvolutionDataArgs {
    public string user_id;
    public int item_possession_id;
    public string item_enforce_material;
    public int item_evolution_id;
    public bool level_Flag;
}
