using UnityEngine;

/// <summary>
/// Scene marker with no behaviour.
/// </summary>
public class SpawnPointBehaviour : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
