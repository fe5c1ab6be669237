/*
 * Result type with no members; it carries no data.
 */
using UnityEngine;
using UnityEngine.UI;

public class SPayloadDataResult {
    
}
