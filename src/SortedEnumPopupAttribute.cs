// SortedEnumPopupAttribute.cs

using UnityEngine;

/// <summary>
/// Marker attribute with no data, so only its presence on a field matters.
/// </summary>
public class SortedEnumPopupAttribute : PropertyAttribute
{

}
