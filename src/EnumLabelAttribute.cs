/*
 * Attribute for fields or enums holding one label string, stored exactly as passed.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class EnumLabelAttribute : PropertyAttribute
{
    public string label;
    
    public EnumLabelAttribute(string label)
    {
        this.label = label;
    }
}
