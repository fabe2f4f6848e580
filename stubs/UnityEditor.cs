// Stand-in for Unity's editor (UnityEditor): property drawers, EditorGUI printing as text, the build
// settings' scene list, and Inspector, which draws a GameObject's components field by field.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	/// <summary>
	/// Rect holds no values in this stub, unlike Unity's, which carries a position and size.
	/// </summary>
	public struct Rect { }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}
}

namespace UnityEditor
{
	public class PropertyDrawer
	{
		public PropertyAttribute attribute { get; internal set; }
		public FieldInfo fieldInfo { get; internal set; }
		public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CustomPropertyDrawer : Attribute
	{
		internal readonly Type type;
		public CustomPropertyDrawer(Type type) { this.type = type; }
	}

	public class SerializedProperty
	{
		readonly object target;
		readonly FieldInfo targetField;
		internal SerializedProperty(object target, FieldInfo field) { this.target = target; this.targetField = field; }

		public string stringValue { get => (string)targetField.GetValue(target); set => targetField.SetValue(target, value); }
		public string[] enumNames => Enum.GetNames(targetField.FieldType);

		public int enumValueIndex
		{
			get => Array.IndexOf(Enum.GetValues(targetField.FieldType), targetField.GetValue(target));
			set => targetField.SetValue(target, Enum.GetValues(targetField.FieldType).GetValue(value));
		}
	}

	public static class EditorGUI
	{
		internal static string choice;

		/// <summary>
		/// Prints the options with the current one in brackets and returns the index of the choice
		/// given to Inspector.Show, or the passed index when that choice is absent; Unity's Popup
		/// draws a control and returns the user's pick.
		/// </summary>
		public static int Popup(Rect position, string label, int selectedIndex, string[] displayedOptions)
		{
			Console.WriteLine("  " + label + ": " + string.Join(" | ", displayedOptions.Select((o, i) => i == selectedIndex ? "[" + o + "]" : o)));
			int chosen = Array.IndexOf(displayedOptions, choice);
			return chosen < 0 ? selectedIndex : chosen;
		}

		public static void SelectableLabel(Rect position, string text) => Console.WriteLine("  selectable label: " + text);
	}

	public class EditorBuildSettingsScene
	{
		public string path;
		public bool enabled;
		public EditorBuildSettingsScene(string path, bool enabled) { this.path = path; this.enabled = enabled; }
	}

	public static class EditorBuildSettings
	{
		public static EditorBuildSettingsScene[] scenes = new EditorBuildSettingsScene[0];
	}

	public static class Inspector
	{
		public static void Show(GameObject target, string choice)
		{
			EditorGUI.choice = choice;
			foreach (Component component in target.components.Where(c => !(c is Transform)).ToList())
			{
				Type type = component.GetType();
				Console.WriteLine(type.Name);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					PropertyAttribute attribute = field.GetCustomAttribute<PropertyAttribute>();
					Type drawerType = attribute == null ? null
						: type.Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<CustomPropertyDrawer>()?.type == attribute.GetType());
					if (drawerType == null)
					{
						Console.WriteLine("  " + field.Name + " = " + field.GetValue(component));
						continue;
					}
					PropertyDrawer drawer = (PropertyDrawer)Activator.CreateInstance(drawerType);
					drawer.attribute = attribute;
					drawer.fieldInfo = field;
					drawer.OnGUI(new Rect(), new SerializedProperty(component, field), new GUIContent(field.Name));
				}
				foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					Console.WriteLine("  " + property.Name + " = " + property.GetValue(component));
			}
		}
	}
}
