using UnityEngine;
using System.Collections.Generic;

namespace CustomAdsPackage
{
public static class MyUtilityFunctionsHandler
{
    /// <summary>
    /// The children of parent, in order; with recursive, each followed by its own children.
    /// </summary>
    public static GameObject[] GetAllChildGameObjects(GameObject parent, bool recursive)
    {
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            children.Add(child);
            if (recursive)
            {
                children.AddRange(GetAllChildGameObjects(child, true));
            }
        }
        return children.ToArray();
    }
}
}
