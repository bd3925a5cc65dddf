using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary {
  public static class ExtensityMethod {
    /// <summary>
    /// Drops null entries and destroyed objects, which compare equal to null.
    /// </summary>
    public static void ClearNullItem(ref List<GameObject> targetList) {
      targetList.RemoveAll(item => item == null);
    }

    /// <summary>
    /// Sorts by name; reverse gives the descending order.
    /// </summary>
    public static void SortByName(ref List<GameObject> targetList, bool reverse) {
      targetList.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
      if (reverse) {
        targetList.Reverse();
      }
    }

    /// <summary>
    /// Sets the layer, and on every descendant when includeChildren is true.
    /// </summary>
    public static void SetGameObjectLayer(GameObject targetObject, int layer, bool includeChildren) {
      targetObject.layer = layer;
      if (includeChildren) {
        for (int i = 0; i < targetObject.transform.childCount; i++) {
          SetGameObjectLayer(targetObject.transform.GetChild(i).gameObject, layer, true);
        }
      }
    }
  }
}
