using UnityEngine;

/// <summary>
/// No behaviour; serves only as a component marker.
/// </summary>
public class SpriteManager : MonoBehaviour {
}
