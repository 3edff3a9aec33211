/*
 * Collects components of type T from every descendant, optionally only those whose object name
 * matches. The public method creates a list that the private recursive walk fills depth-first.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ComponentExtensions
{
    public static T[] GetComponentsInChildrenRecursivly<T>(this Component component, string name = null) where T : Component
    {
        List<T> foundComponents = new List<T>();
        GetComponentInChildrenRecursivly(component.transform, name, foundComponents);
        return foundComponents.ToArray();
    }

    private static void GetComponentInChildrenRecursivly<T>(Transform transform, string name, List<T> foundComponents) where T : Component
    {
        // The starting transform itself is never checked, only its descendants.
        foreach (Transform child in transform)
        {
            // GetComponent returns only the first T on each child.
            T foundComponent = child.GetComponent<T>();
            if(foundComponent != null)
            {
                if(name == null || foundComponent.name == name)
                {
                    foundComponents.Add(foundComponent);
                }
            }
            GetComponentInChildrenRecursivly(child, name, foundComponents);
        }
    }
}
