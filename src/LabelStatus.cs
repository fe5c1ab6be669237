/*
 * Holds a label's name and text as two public strings.
 */
using UnityEngine;

public class LabelStatus
{
	public LabelStatus ()
	{
	}
	public string labelName;
	public string labelText;
}
