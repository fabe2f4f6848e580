/*
 * Shows the scene name attribute applied with enableOnly true and with false.
 */
using UnityEngine;

public class SceneNameExample : MonoBehaviour
{
    [SceneName(true)]public string sceneName;
    [SceneName(false)]public string sceneName2;
}
