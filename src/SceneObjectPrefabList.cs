/*
 * Holds a list of prefabs that can be looked up by object name.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SceneObjectPrefabList : MonoBehaviour {
  public List<GameObject> prefabs = new List<GameObject>();

  [ContextMenu("SortPrefabList")]
  public void SortPrefabList() {
    ExtensityMethod.ClearNullItem(ref prefabs);

    ExtensityMethod.SortByName(ref prefabs, false);

    for (int i = 0; i < prefabs.Count; i++) {
      if (i != 0) {
        // Each name is compared only with its neighbour, so duplicates are reported only when the
        // sort leaves equal names next to each other.
        if (prefabs[i].name == prefabs[i - 1].name) {
          Debug.LogError(gameObject.name +
                         string.Format("Error name Conflict with element index {0} and {1}", i - 1, i));
        }
      }
    }
  }

  /// <summary>
  /// A linear scan that returns the last prefab with exactly that name, or null if none matches.
  /// </summary>
  public GameObject GetPrefab(string name) {
    GameObject result = null;

    for (int i = 0; i < prefabs.Count; i++) {
      if (prefabs[i].name == name) {
        result = prefabs[i];
      }
    }

    return result;
  }
}
