/*
 * Moves the object to the layer named targetlayerName, in Awake or in Start as initInAwake
 * chooses, or from the context menu.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class SetGameObjectLayer : MonoBehaviour {
  public string targetlayerName = "Ground";

  public bool initInAwake = true;

  public void Awake() {
    if (initInAwake) SetToTargetLayer();
  }

  public void Start() {
    if (!initInAwake) SetToTargetLayer();
  }


  [ContextMenu("SetToTargetLayer")]
  public void SetToTargetLayer() {
    // LayerMask.NameToLayer returns -1 for an unknown layer name.
    ExtensityMethod.SetGameObjectLayer(gameObject, LayerMask.NameToLayer(targetlayerName), true);
  }
}
