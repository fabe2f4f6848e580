/*
 * Applies the selectable label attribute to a string field as an example.
 */
using UnityEngine;

public class SelectableLabelExample : MonoBehaviour
{
    [SelectableLabel("Test selection")]public string test;
}
