/*
 * Draws the attribute's own text as a selectable label in place of the field, ignoring the field's
 * value.
 */
using UnityEditor;
using UnityEngine;

[CustomPropertyDrawer(typeof(SelectableLabelAttribute))]
public class SelectableLabelDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        EditorGUI.SelectableLabel(position, ((SelectableLabelAttribute)attribute).text);
    }
}
