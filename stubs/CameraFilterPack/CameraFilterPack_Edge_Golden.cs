// Stand-in for Camera Filter Pack (CameraFilterPack_Edge_Golden): a plain behaviour; no image effect is drawn.
using UnityEngine;

/// <summary>The golden edge image effect; here only its enabled state matters.</summary>
public class CameraFilterPack_Edge_Golden : MonoBehaviour
{
}
