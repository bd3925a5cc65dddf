/*
 * Finds the lowest vertex of the object's mesh and moves the object vertically through a
 * TransformAdjust in world space. CaculateOffset must run first, because the move commands read
 * its offset and lowest fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class PivotBottomOffset : MonoBehaviour {
  public float offset;
  public float lowest;

  // Use this for initalization
  private void Start() {
  }

  // Update is called once per frame
  private void Update() {
  }

  [ContextMenu("CaculateOffset")]
  public void CaculateOffset() {
    MeshFilter ms = gameObject.GetComponent<MeshFilter>();

    List<Vector3> verticles = new List<Vector3>();
    verticles.AddRange(ms.sharedMesh.vertices);

    lowest = float.MaxValue;
    for (int i = 0; i < verticles.Count; i++) {
      if (verticles[i].y < lowest) {
        lowest = verticles[i].y;
      }
    }

    // Vertices are in unscaled mesh space, so lowest is too; e.g. world y 2 and lowest -0.5 give
    // offset 2.5. An empty mesh leaves lowest at float.MaxValue.
    offset = (gameObject.transform.position.y - lowest);
  }

  [ContextMenu("MoveOffset")]
  public void MoveOffset() {
    MoveTargetOffset(offset);
  }


  [ContextMenu("MoveLower")]
  public void MoveLower() {
    MoveTargetOffset(lowest);
  }

  [ContextMenu("SetGroudPosition")]
  public void SetGroudPosition() {
    // Moves by -y - lowest, so the object ends at y = -lowest: y 2 and lowest -0.5 move it by -1.5
    // to 0.5, putting that vertex at 0 for an unscaled, unrotated mesh.
    MoveTargetOffset(-transform.position.y - lowest);
  }

  /// <summary>
  /// Reuses or adds a TransformAdjust and overwrites its settings so that Adjust adds targetOffset
  /// along world up.
  /// </summary>
  public void MoveTargetOffset(float targetOffset) {
    TransformAdjust ta = gameObject.GetComponent<TransformAdjust>();

    if (ta == null) {
      ta = gameObject.AddComponent<TransformAdjust>();
    }

    ta.targetSpace = TransformAdjustSpace.World;
    ta.targetProperties = TransformProperties.Position;
    ta.targetCaculation = TransformAdjustCalculation.Addition;
    ta.adjustValue = Vector3.up * targetOffset;
    ta.Adjust();
  }
}
