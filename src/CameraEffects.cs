/*
 * Turns on the golden edge camera filter and switches main light shadows off when an invincibility
 * pickup event fires, then restores both after 5.6 seconds; a repeat pickup restarts that timer.
 */
using UnityEngine;
using Assets;

public class CameraEffects : MonoBehaviour {

	CameraFilterPack_Edge_Golden _edge_Golden;
	public Light MainLight;
	LightShadows _defaultLightShadows;

	void Awake(){
		// The light's starting shadow mode is saved here so PostEffect can put it back.
		_defaultLightShadows = MainLight.shadows;
		_edge_Golden = GetComponent<CameraFilterPack_Edge_Golden>();
		Events.AddListener( this, EventEnum.PickupInvincible, PickupInvincible );
	}

	void PreEffect(){
		MainLight.shadows = LightShadows.None;
	}

	void PostEffect(){
		MainLight.shadows = _defaultLightShadows;
	}

	void PickupInvincible( System.Object options ){
		PreEffect();

		_edge_Golden.enabled = true;
		// This string must match the DisableEffects method name. A second pickup replaces the
		// first one's end.
		CancelInvoke( "DisableEffects" );
		Invoke( "DisableEffects", 5.6f );
	}

	void DisableEffects(){
		if( _edge_Golden.enabled ){
			_edge_Golden.enabled = false;
		}
		PostEffect();
	}
}
