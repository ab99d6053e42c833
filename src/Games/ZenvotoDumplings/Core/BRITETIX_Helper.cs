using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Games.ZenvotoDumplings.Core
{
    public static class BRITETIX_Helper
    {
        /// <summary>
        /// The first child with the name down to the given depth (1 = direct children), or null.
        /// </summary>
        public static Transform FindChildByName(Transform parent, string name, int depth)
        {
            return FindChildrenByName(parent, name, depth).FirstOrDefault();
        }

        public static List<Transform> FindChildrenByName(Transform parent, string name, int depth)
        {
            List<Transform> children = new List<Transform>();
            if (depth <= 0)
            {
                return children;
            }

            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    children.Add(child);
                }
                children.AddRange(FindChildrenByName(child, name, depth - 1));
            }
            return children;
        }

        /// <summary>
        /// A copy of the prefab under the parent at the local position.
        /// </summary>
        public static Transform Instantiate(Transform prefab, Transform parent, Vector3 localPosition)
        {
            Transform instance = Object.Instantiate(prefab, parent);
            instance.localPosition = localPosition;
            return instance;
        }
    }
}
