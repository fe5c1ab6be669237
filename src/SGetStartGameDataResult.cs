/*
 * Game start result with CP held, guts and a DateTime for guts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SGetStartGameDataResult {
    public int user_possess_cp;
    public int user_guts;
    public DateTime user_last_use_guts;// ガッツが溜まった日時設定
}
