using UnityEngine;

/// <summary>
/// Shown with no members.
/// </summary>
public class ParseProjectSetting : MonoBehaviour {
}
