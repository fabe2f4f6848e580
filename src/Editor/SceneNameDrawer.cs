/*
 * Draws a string field as a popup of scene file names from the build settings, leaving out
 * disabled scenes when the attribute's enableOnly is set, and writes the picked name back into the
 * field.
 */
using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;

[CustomPropertyDrawer(typeof(SceneNameAttribute))]
public class SceneNameDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        SceneNameAttribute sceneNameAttribute = (SceneNameAttribute)attribute;
        string[] sceneNames = EditorBuildSettings.scenes
            .Where(scene => scene.enabled || !sceneNameAttribute.enableOnly)
            .Select(scene => Path.GetFileNameWithoutExtension(scene.path))
            .ToArray();
        // A value that is not in the list, empty included, shows the first scene.
        int current = Math.Max(0, Array.IndexOf(sceneNames, property.stringValue));
        sceneNameAttribute.selectedValue = EditorGUI.Popup(position, label.text, current, sceneNames);
        property.stringValue = sceneNames[sceneNameAttribute.selectedValue];
    }
}
