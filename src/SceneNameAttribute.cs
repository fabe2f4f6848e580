/*
 * Property attribute carrying an enableOnly flag and a selectedValue for a scene name field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneNameAttribute : PropertyAttribute
{
    public int selectedValue;
    public bool enableOnly = true;

    public SceneNameAttribute(bool enableOnly = true)
    {
        this.enableOnly = enableOnly;
    }
}
