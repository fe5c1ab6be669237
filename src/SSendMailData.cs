using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an SSendMailDataResult as retData; it has no base class.
/// </summary>
public class SSendMailData 
{
    public SSendMailDataResult retData;
}
