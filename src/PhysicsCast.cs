/*
 * Wraps Physics.Raycast so a caller can accept only triggers, only solid colliders, or both. Each
 * overload with hit info casts once, and when the first hit fails CheckColliderType it recurses
 * from just past that hit in the same direction. The result is the nearest accepted hit, or false.
 * Overloads without hit info forward to the matching one with a discarded RaycastHit.
 * Distance-limited overloads shrink the remaining distance by the stretch already covered.
 */
using UnityEngine;

public class PhysicsCast {
  /// <summary>
  /// Distance stepped past each rejected hit before recasting, so the new ray does not start on the
  /// surface it just hit.
  /// </summary>
  public static float nextCastIntervalDistance = 0.001f;

  public enum ColliderType {
    BothTriggerAndCollider,
    OnlyTrigger,
    OnlyCollider,
  }

  /// <summary>
  /// &amp;&amp; binds tighter than ||, so this accepts Both, OnlyCollider with a non-trigger, or
  /// OnlyTrigger with a trigger. A null collider is always rejected.
  /// </summary>
  public static bool CheckColliderType(Collider collider,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool temp = false;
    //增加类型监测
    if (collider != null) {
      if (colliderType == ColliderType.BothTriggerAndCollider
          || colliderType == ColliderType.OnlyCollider
          && collider.isTrigger == false
          || colliderType == ColliderType.OnlyTrigger
          && collider.isTrigger == true) {
        temp = true;
      }
    }

    return temp;
  }

  #region Raycast

  public static bool Raycast(Ray ray,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    RaycastHit tempHit;
    return Raycast(ray, out tempHit, colliderType);
  }

  /// <summary>
  /// With no distance limit the recursion runs until an accepted hit or a miss, one level per
  /// rejected collider along the ray.
  /// </summary>
  public static bool Raycast(Ray ray, out RaycastHit hitInfo,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool detectFlag = Physics.Raycast(ray, out hitInfo);

    //如果侦测到但不是指定类型的层,重新进行一次检测
    if (detectFlag && CheckColliderType(hitInfo.collider, colliderType) == false) {
      //準位必須要偏移一小段，不然會偵測到自身
      Ray tempRay = new Ray(hitInfo.point + ray.direction.normalized * nextCastIntervalDistance, ray.direction);
      // After a recast, hitInfo.distance is measured from the recast origin, not from the first
      // ray origin.
      return Raycast(tempRay, out hitInfo, colliderType);
    }

    return detectFlag;
  }

  public static bool Raycast(Ray ray, float maxDistance,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    RaycastHit tempHit;
    return Raycast(ray, out tempHit, maxDistance, colliderType);
  }

  public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool detectFlag = Physics.Raycast(ray, out hitInfo, maxDistance);

    //如果侦测到但不是指定类型的层,重新进行一次检测
    if (detectFlag && CheckColliderType(hitInfo.collider, colliderType) == false) {
      //重新计算偏移距离
      maxDistance -= (hitInfo.point - ray.origin).magnitude;
      //準位必須要偏移一小段，不然會偵測到自身
      Ray tempRay = new Ray(hitInfo.point + ray.direction.normalized * nextCastIntervalDistance, ray.direction);
      // E.g. limit 10 and a rejected hit at 3: the recast starts at 3.001 with 7 left, so the
      // search reaches about 10.001 from the first origin.
      return Raycast(tempRay, out hitInfo, maxDistance, colliderType);
    }

    return detectFlag;
  }

  public static bool Raycast(Ray ray, float maxDistance, int layerMask,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    RaycastHit tempHit;
    return Raycast(ray, out tempHit, maxDistance, layerMask, colliderType);
  }

  public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool detectFlag = Physics.Raycast(ray, out hitInfo, maxDistance, layerMask);

    //如果侦测到但不是指定类型的层,重新进行一次检测
    if (detectFlag && CheckColliderType(hitInfo.collider, colliderType) == false) {
      //重新计算偏移距离
      maxDistance -= (hitInfo.point - ray.origin).magnitude;
      //準位必須要偏移一小段，不然會偵測到自身
      Ray tempRay = new Ray(hitInfo.point + ray.direction.normalized * nextCastIntervalDistance, ray.direction);
      // layerMask is passed to every recast, so masked-out layers stay ignored through the whole
      // chain.
      return Raycast(tempRay, out hitInfo, maxDistance, layerMask, colliderType);
    }

    return detectFlag;
  }

  public static bool Raycast(Vector3 origin, Vector3 direction,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    RaycastHit tempHit;
    return Raycast(origin, direction, out tempHit, colliderType);
  }

  /// <summary>
  /// The Vector3 overloads mirror the Ray ones, building the next origin from direction instead of
  /// ray.direction.
  /// </summary>
  public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool detectFlag = Physics.Raycast(origin, direction, out hitInfo);

    //如果侦测到但不是指定类型的层,重新进行一次检测
    if (detectFlag && CheckColliderType(hitInfo.collider, colliderType) == false) {
      //準位必須要偏移一小段，不然會偵測到自身
      return Raycast(hitInfo.point + direction.normalized * nextCastIntervalDistance, direction, out hitInfo,
        colliderType);
    }

    return detectFlag;
  }

  public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    RaycastHit tempHit;
    return Raycast(origin, direction, out tempHit, maxDistance, colliderType);
  }

  public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool detectFlag = Physics.Raycast(origin, direction, out hitInfo, maxDistance);

    //如果侦测到但不是指定类型的层,重新进行一次检测
    if (detectFlag && CheckColliderType(hitInfo.collider, colliderType) == false) {
      //重新计算偏移距离
      maxDistance -= (hitInfo.point - origin).magnitude;
      //準位必須要偏移一小段，不然會偵測到自身
      return Raycast(hitInfo.point + direction.normalized * nextCastIntervalDistance, direction, out hitInfo,
        maxDistance, colliderType);
    }

    return detectFlag;
  }

  public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    RaycastHit tempHit;
    return Raycast(origin, direction, out tempHit, maxDistance, layerMask, colliderType);
  }

  /// <summary>
  /// As in the Ray form, the remaining distance and the returned hitInfo.distance count from the
  /// latest recast origin.
  /// </summary>
  public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
    int layerMask,
    PhysicsCast.ColliderType colliderType = ColliderType.BothTriggerAndCollider) {
    bool detectFlag = Physics.Raycast(origin, direction, out hitInfo, maxDistance, layerMask);

    //如果侦测到但不是指定类型的层,重新进行一次检测
    if (detectFlag && CheckColliderType(hitInfo.collider, colliderType) == false) {
      //重新计算偏移距离
      maxDistance -= (hitInfo.point - origin).magnitude;
      //準位必須要偏移一小段，不然會偵測到自身
      return Raycast(hitInfo.point + direction.normalized * nextCastIntervalDistance, direction, out hitInfo,
        maxDistance, layerMask, colliderType);
    }

    return detectFlag;
  }

  #endregion
}
