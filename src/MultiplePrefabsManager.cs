using UnityEngine;

/// <summary>
/// Shown with no members.
/// </summary>
public class MultiplePrefabsManager : MonoBehaviour {
}
