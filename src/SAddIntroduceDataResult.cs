/*
 * Result carrying one boolean, which stays false unless assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SAddIntroduceDataResult {
    // 招待されたか
    public bool result;
}
