/*
 * Field attribute, allowed several times per field, holding a function name, a display name and an
 * argument array. All three are set once by the constructor and are read-only afterward.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)] 
public sealed class ButtonAttribute : PropertyAttribute
{
    public string Function
    {
        get; private set;
    }
    
    public string Name
    {
        get; private set;
    }
    
    public object[] Parameters
    {
        get; private set;
    }

    /// <summary>
    /// Because of params, a call with no trailing arguments gives Parameters an empty array.
    /// </summary>
    public ButtonAttribute(string function, string name, params object[] parameters)
    {
        Function = function;
        Name = name;
        Parameters = parameters;
    }
}
