/*
 * Applies adjustValue to the object's position, rotation or scale by adding, multiplying or
 * replacing, in the space set by targetSpace. Adjust reads and writes through CurrentValue. The
 * exception is Self or world addition to position and rotation, which goes through
 * Transform.Translate and Rotate. Scale is localScale in every space.
 */
using UnityEngine;

public class TransformAdjust : MonoBehaviour {
  public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;

  public TransformProperties targetProperties;

  public TransformAdjustCalculation targetCaculation;

  public Vector3 adjustValue;

  // Use this for initialization
  private void Start() {
  }

  // Update is called once per frame
  private void Update() {
  }

  [ContextMenu("Adjust")]
  public void Adjust() {
    Vector3 newValue;
    Vector3 currentValue = CurrentValue;
    // Local addition adds to the parent-space value. Self moves along the object's own axes, so
    // with no parent and a 90° yaw, (1,0,0) moves the object by (0,0,-1) rather than along x.
    if (targetCaculation == TransformAdjustCalculation.Addition) {
      //当算法是加法时
      if (targetSpace == TransformAdjustSpace.Local) {
        //local狀態下跟相對空間是配套的
        newValue = adjustValue + currentValue;
        CurrentValue = newValue;
      }
      else if (targetSpace == TransformAdjustSpace.Self) {
        //小格子空間是跟世界方位一致的，但是有相對特殊性，需要unity提供的一套功能來解決
        //但是缩放范围却与local一致
        if (targetProperties == TransformProperties.Position) {
          transform.Translate(adjustValue, Space.Self);
        }
        else if (targetProperties == TransformProperties.Rotaition) {
          transform.Rotate(adjustValue, Space.Self);
        }
        else {
          //如果是缩放值，没有特殊意义，使用原本算法
          newValue = adjustValue + currentValue;
          CurrentValue = newValue;
        }
      }
      else {
        // Any space other than Local or Self lands here and acts in world space for position and
        // rotation.
        if (targetProperties == TransformProperties.Position) {
          transform.Translate(adjustValue, Space.World);
        }
        else if (targetProperties == TransformProperties.Rotaition) {
          transform.Rotate(adjustValue, Space.World);
        }
        else {
          //如果是缩放值，没有特殊意义，使用原本算法
          newValue = adjustValue + currentValue;
          CurrentValue = newValue;
        }
      }
    }
    else if (targetCaculation == TransformAdjustCalculation.multiply) {
      // Multiplies per axis; for rotation it scales the Euler angles, e.g. (0,90,0) times (1,2,1)
      // gives (0,180,0).
      newValue.x = currentValue.x * adjustValue.x;
      newValue.y = currentValue.y * adjustValue.y;
      newValue.z = currentValue.z * adjustValue.z;

      CurrentValue = newValue;
    }
    else if (targetCaculation == TransformAdjustCalculation.SetValue) {
      // SetValue replaces the value; a calculation that matches none of these branches leaves the
      // transform untouched.
      newValue = adjustValue;

      CurrentValue = newValue;
    }
  }

  /// <summary>
  /// Rotation is exposed as Euler angles and written back through Quaternion.Euler, so a read
  /// triple can differ from the one set while describing the same rotation.
  /// </summary>
  public Vector3 CurrentValue {
    get {
      if (targetProperties == TransformProperties.Position) {
        if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
          return transform.localPosition;
        }
        else {
          return transform.position;
        }
      }
      else if (targetProperties == TransformProperties.Rotaition) {
        if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
          return transform.localRotation.eulerAngles;
        }
        else {
          return transform.rotation.eulerAngles;
        }
      }
      else //Scale
      {
        // Both branches use localScale, so a world-space scale adjustment still changes the local
        // value.
        if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
          return transform.localScale;
        }
        else {
          return transform.localScale;
        }
      }
    }
    set {
      if (targetProperties == TransformProperties.Position) {
        if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
          transform.localPosition = value;
        }
        else {
          transform.position = value;
        }
      }
      else if (targetProperties == TransformProperties.Rotaition) {
        if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
          transform.localRotation = Quaternion.Euler(value);
        }
        else {
          transform.rotation = Quaternion.Euler(value);
        }
      }
      else //Scale
      {
        if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
          transform.localScale = value;
        }
        else {
          transform.localScale = value;
        }
      }
    }
  }
}
