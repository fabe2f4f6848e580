using UnityEngine;

/// <summary>
/// Marks a place where GameLogic may put a character.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
}
