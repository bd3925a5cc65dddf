using UnityEngine;

/// <summary>
/// Replaces a scene object with a prefab instance.
/// </summary>
public class SceneObjectPrefabReplace : MonoBehaviour {
  public GameObject targetPrefab;

  public SceneObjectPrefabList prefabList;

  public bool usePrefabName;

  //可以按照unity的操作习惯忽略本地缩放，使用预制体的本地缩放将自己覆盖
  public bool ignoreLocalScale;

  /// <summary>
  /// Replaces this object with a copy of targetPrefab, or when that is empty the prefab of this
  /// object's name from prefabList.
  /// </summary>
  [ContextMenu("Replace")]
  public void Replace() {
    GameObject prefab = targetPrefab != null ? targetPrefab : prefabList.GetPrefab(gameObject.name);
    GameObject copy = Instantiate(prefab);
    copy.name = prefab.name;
    CopyTransformInfo(transform, copy.transform, usePrefabName, ignoreLocalScale);
    DestroyImmediate(gameObject);
  }

  /// <summary>
  /// Puts target in source's place: same parent, sibling order, local position and rotation. The
  /// name is copied unless usePrefabName is set, and the scale is copied unless ignoreLocalScale is
  /// set.
  /// </summary>
  private static void CopyTransformInfo(Transform source, Transform target, bool usePrefabName, bool ignoreLocalScale) {
    if (!usePrefabName) {
      target.name = source.name;
    }

    //copy transform info
    Vector3 temp = target.localScale;
    target.parent = source.parent;
    target.SetSiblingIndex(source.GetSiblingIndex());
    target.localPosition = source.localPosition;
    target.localRotation = source.localRotation;
    if (!ignoreLocalScale) {
      target.localScale = source.localScale;
    }
    else {
      target.localScale = temp;
    }
  }
}
