/*
 * Shows an enum popup in ordinal name order, then maps the picked name back to declaration order;
 * with names {B, A}, picking A stores index 1.
 */
using System;
using System.Linq;
using UnityEditor;
using UnityEngine;

[CustomPropertyDrawer(typeof(SortedEnumPopupAttribute))]
public class SortedEnumPopupDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        string[] names = property.enumNames;
        string[] sortedNames = names.OrderBy(name => name, StringComparer.Ordinal).ToArray();
        int selected = Array.IndexOf(sortedNames, names[property.enumValueIndex]);
        int chosen = EditorGUI.Popup(position, label.text, selected, sortedNames);
        property.enumValueIndex = Array.IndexOf(names, sortedNames[chosen]);
    }
}
