/*
 * Highlights one of the Targets by dice number. Targets are counted from 1; the matching target's
 * renderers get ActiveMaterial and all others get FadeMaterial. A roll of 3 lights the third
 * target and stores index 2.
 */
using UnityEngine;
using DG.Tweening;

public class PrizeCamera : MonoBehaviour {

    public GameObject[] Targets;
    public Material FadeMaterial;
    public Material ActiveMaterial;
    private int _playTarget;

    void Awake () {
        
    }
	
    void Start(){
    }

    public void PlayTo(int diceNumber){
        var target = diceNumber - 1;
        var x = 1;

        foreach (var t in Targets) {
            var renderers = t.GetComponentsInChildren<MeshRenderer>();
            foreach(var renderer in renderers){
                renderer.material = x == diceNumber ? ActiveMaterial : FadeMaterial;
            }

            x++;
        }

        _playTarget = target;
    }

    /// <summary>
    /// Logs the reached point number and compares it with the stored zero-based index.
    /// </summary>
    private void CameraPath_AnimationPointReachedWithNumberEvent(int pointNumber) {
        Debug.Log (pointNumber);
        if (pointNumber == _playTarget) {
        }
    }
}
