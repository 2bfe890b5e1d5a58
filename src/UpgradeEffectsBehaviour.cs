/*
 * Plays one particle effect when an item is unlocked and another when a part is added, each
 * started by a subscribed event.
 */
using Assets;
using UnityEngine;

public class UpgradeEffectsBehaviour : MonoBehaviour {
    public ParticleSystem UnlockEffect;
    public ParticleSystem AddedPartEffect;

	// Use this for initialization
	void Start () {
	    Events.AddListener(this, EventEnum.UnlockedItem, UnlockedItem);
	    Events.AddListener(this, EventEnum.PartAdded, PartAdded);
	}

    private void PartAdded(object obj)
    {
        AddedPartEffect.Play();
    }

    private void UnlockedItem(object obj)
    {
		UnlockEffect.Play();
    }
}
