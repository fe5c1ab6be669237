/*
 * Property attribute carrying one label string set by its constructor.
 */
using UnityEngine;

public class MyPropertyAttribute : PropertyAttribute
{
	public string Label;

	public MyPropertyAttribute( string label ) {
		Label = label;
	}
}
