/*
 * On Start, draws each axis of adjustValue between randomStartValue and randomEndValue, then
 * applies it once with the inherited Adjust settings.
 */
using UnityEngine;

public class TransformAdjustRandom : TransformAdjust {
  private void Start() {
    RandomValue();
  }

  public Vector3 randomStartValue;

  public Vector3 randomEndValue;

  [ContextMenu("RandomValue")]
  public void RandomValue() {
    adjustValue = new Vector3(Random.Range(randomStartValue.x, randomEndValue.x),
      Random.Range(randomStartValue.y, randomEndValue.y), Random.Range(randomStartValue.z, randomEndValue.z));
    Adjust();
  }
}
