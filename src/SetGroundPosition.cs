/*
 * Places the object on the highest ground hit found by a short vertical ray around its position,
 * raised by upOffset. This runs on Awake, on Start, or from the context menu.
 */
using UnityEngine;
using ExtensityMethodLibrary;

internal class SetGroundPosition : MonoBehaviour {
  public LayerMask groundLayer;

  public bool setTOGroundInAwake;
  public bool setTOGroundStart;

  public int groundDetectOffset = 1;

  public float upOffset = 0.05f;

  public Vector3 groundPosiiton = Vector3.zero;

  private void Awake() {
    if (setTOGroundInAwake) {
      SetTOGround();
    }
  }

  // Use this for initialization
  private void Start() {
    if (setTOGroundStart) {
      SetTOGround();
    }
  }

  [ContextMenu("SetTOGround")]
  public void SetTOGround() {
    SetToGroundPosiiton(this.gameObject, upOffset);
  }

  private void SetToGroundPosiiton(GameObject targetObject, float targetUpOffset) {
    // The object is inactive during the cast, so its own colliders are not hit.
    targetObject.SetActive(false);
    groundPosiiton = GetGroundPosition(targetObject.transform.position) + targetUpOffset * Vector3.up;
    targetObject.transform.position = groundPosiiton;

    targetObject.SetActive(true);
  }
  public Vector3 GetGroundPosition(Vector3 sourcePosition) {
    return GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
  }

  /// <summary>
  /// Casts down from detectOffset above the source to detectOffset below it; e.g. y 5 and offset 1
  /// cast from 6 to 4, and with no accepted hit the result is y 4.
  /// </summary>
  public static Vector3 GetGroundPosition(Vector3 sourcePosition, float detectOffset, int layerMask) {
    Vector3 targetGroundPosition = sourcePosition;

    targetGroundPosition = sourcePosition - Vector3.up * detectOffset;
    RaycastHit[] hitArray = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2,
      layerMask);
    for (int i = 0; i < hitArray.Length; i++) {
      //if detect trigger, and trriger is not ground ,skip it.
      //I let Prepped Item in Scene do not have ground tag, so it can skip in detect.
      if (hitArray[i].collider.isTrigger && !hitArray[i].collider.name.Contains("Ground")) {
        continue;
      }

      //在所有点检测到的里面选择最高的一个
      if (hitArray[i].point.y > targetGroundPosition.y) {
        // The whole hit point is taken; it shares x and z with the source because the ray is
        // vertical.
        targetGroundPosition = hitArray[i].point;
      }
    }

    return targetGroundPosition;
  }
}
