/*
 * Adds a depth-first search by name over a GameObject's descendants, which the dialogs and shop
 * lists use to find their parts; the object itself is never matched, and null means no match.
 */
using UnityEngine;

namespace openpr.utility
{
    public static class GameObjectUtility
    {
        // The first descendant of that name, depth first, inactive ones too.
        public static GameObject FindDeep(this GameObject self, string name)
        {
            foreach (Transform child in self.transform)
            {
                if (child.name == name)
                {
                    return child.gameObject;
                }
                GameObject found = child.gameObject.FindDeep(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
