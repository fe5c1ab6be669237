/*
 * First-review result carrying a single CP amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFirstReviewDataResult {
    public int user_possess_cp; //CP
}
