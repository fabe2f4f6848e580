/*
 * Static helpers: an in-place random shuffle, switching ragdoll bones between held and falling,
 * and running an action after a delay on a behaviour's coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Util
{
  public static void Shuffle<T>(T[] items)
  {
    for (int i = items.Length - 1; i > 0; i--)
    {
      // Range excludes its upper bound, so j runs 0..i and an item may stay put; arrays of length
      // 0 or 1 are left unchanged.
      int j = UnityEngine.Random.Range(0, i + 1);
      T item = items[i];
      items[i] = items[j];
      items[j] = item;
    }
  }

  /// <summary>
  /// Frees the child bones (not the root) to fall, or holds them again.
  /// </summary>
  public static void SetRagdollActive(GameObject root, bool active)
  {
    foreach (Rigidbody rb in root.GetComponentsInChildren<Rigidbody>())
    {
      if (rb.gameObject != root)
      {
        rb.isKinematic = !active;
      }
    }
    foreach (Collider collider in root.GetComponentsInChildren<Collider>())
    {
      if (collider.gameObject != root)
      {
        collider.enabled = active;
      }
    }
  }

  /// <summary>
  /// The wait is in scaled game time, so a timeScale of 0 holds the action back.
  /// </summary>
  public static void ExecuteDelayed(MonoBehaviour owner, Action action, float seconds)
  {
    owner.StartCoroutine(Delayed(action, seconds));
  }

  private static IEnumerator Delayed(Action action, float seconds)
  {
    yield return new WaitForSeconds(seconds);
    action();
  }
}
