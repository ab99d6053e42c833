/*
 * Helpers for building scene hierarchies. They create or reuse a named child, get or add a
 * component, and instantiate a prefab, a bundle asset or an empty object. Each result is parented
 * and placed at a local position and rotation.
 */
using System;
using UnityEngine;

public static class MGRuntimeUtils
{
    /// <summary>
    /// Create the new Gameobject
    /// </summary>
    public static GameObject CreateGameObject(string name, Transform parent)
    {
        GameObject go = new GameObject();
        // Parenting happens before the pose is set, so zero position and identity rotation are
        // relative to the parent; with no parent they act in world space.
        if (parent)
            go.transform.parent = parent;

        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.name = name;

        return go;
    }

    /// <summary>
    /// Returns the given object if set. Otherwise it looks for a direct child with that name under
    /// parent, and creates one there only if none is found.
    /// </summary>
    public static GameObject CheckGameObject(GameObject gameObject, string name, Transform parent)
    {
        // find in childs
        if (gameObject == null && parent != null)
        {
            Transform child = parent.Find(name);
            if (child != null)
                gameObject = child.gameObject;
        }

        if (gameObject != null)
            return gameObject;

        return CreateGameObject(name, parent);
    }

    public static Component CheckComponent(GameObject gameObject, Type type)
    {
        if (gameObject == null)
            return null;

        Component component = gameObject.GetComponent(type);

        // The component is added only when missing, so repeated calls return the same instance.
        if (component == null)
            component = gameObject.AddComponent(type);

        return component;
    }

    public static T CheckComponent<T>(GameObject gameObject) where T : Component
    {
        Component component = CheckComponent(gameObject, typeof(T));
        return component as T;
    }

    public static GameObject Instantiate(GameObject prefab, string name, Transform parent)
    {
        return Instantiate(prefab, name, parent, Vector3.zero, Quaternion.identity);
    }

    public static GameObject Instantiate(GameObject prefab, string name, Transform parent, Vector3 pos, Quaternion rot)
    {
        GameObject go;
        // A null prefab yields an empty object, still named and placed.
        if (prefab == null)
        {
            go = new GameObject();
        }
        else
        {
            go = GameObject.Instantiate(prefab);
        }

        if (parent)
            go.transform.parent = parent;

        go.transform.localPosition = pos;
        go.transform.localRotation = rot;
        go.name = name;

        return go;
    }

    public static GameObject InstantiateFromBundle(AssetBundle bundle, string assetName, Transform parent)
    {
        return InstantiateFromBundle(bundle, assetName, parent, Vector3.zero, Quaternion.identity);
    }

    public static GameObject InstantiateFromBundle(AssetBundle bundle, string assetName, Transform parent, Vector3 pos, Quaternion rot)
    {
        GameObject prefab = null;
        // With no bundle, or no GameObject asset of that name, the result is an empty object named
        // after the asset.
        if (bundle != null)
            prefab = bundle.Load(assetName, typeof(GameObject)) as GameObject;

        return Instantiate(prefab, assetName, parent, pos, rot);
    }
}
