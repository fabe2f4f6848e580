// SelectableLabelAttribute.cs

using UnityEngine;

/// <summary>
/// Property attribute storing the label text passed to its constructor.
/// </summary>
public class SelectableLabelAttribute : PropertyAttribute
{
	public string text;

	public SelectableLabelAttribute(string text) {
		this.text = text;
	}
}
