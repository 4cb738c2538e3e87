using UnityEngine;

/// <summary>
/// The map camera. HomeController holds a field of this type and never uses it.
/// </summary>
public class CameraController : MonoBehaviour
{
}
