/*
 * Guts sending result carrying one boolean, false unless set.
 */
using UnityEngine;

public class SSendGutsDataResult
{
    public bool result;
}
