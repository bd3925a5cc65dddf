/// <summary>
/// Self and Local both act on local values; Self moves and rotates along the object's own axes.
/// </summary>
public enum TransformAdjustSpace {
  Self,
  Local,
  World
}

public enum TransformProperties {
  Position,
  Rotaition,
  Scale
}

public enum TransformAdjustCalculation {
  Addition,
  multiply,
  SetValue
}
