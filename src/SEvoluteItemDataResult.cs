/*
 * Evolution result with CP held and item and material lists, both null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SEvoluteItemDataResult
{
        public int user_possess_cp;
        public List<MstItemPossession> item_data;
        public List<TblMaterial> material_data;
}
