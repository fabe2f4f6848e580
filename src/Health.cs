/*
 * Holds a hit point value and an alive flag that the hit handlers check and clear.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
  public int health = 100;
  public bool isAlive = true;
}
