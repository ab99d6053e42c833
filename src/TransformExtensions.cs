/*
 * Collects every child of the transform into a list, then destroys each child GameObject once the
 * loop over the transform has finished.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
    public static void DestroyChildren(this Transform target)
    {
        List<GameObject> childrenToDelete = new List<GameObject>();
        foreach (Transform child in target)
            childrenToDelete.Add(child.gameObject);

        foreach (GameObject child in childrenToDelete)
            Object.Destroy(child);
    }
}
