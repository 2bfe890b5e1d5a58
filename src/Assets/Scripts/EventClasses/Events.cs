/*
 * Declares concrete, non-generic subclasses of UnityEvent for each argument list the game passes
 * around, so fields such as OnDeath or OnNewTargetSelected can be created with new and hold typed
 * listeners.
 */
using UnityEngine;
using UnityEngine.Events;


namespace Assets.Scripts.EventClasses {
    public class DefaultEvent:UnityEvent {
	}

	public class BoolEvent:UnityEvent<bool> {
	}

	public class IntEvent:UnityEvent<int> {
	}

	public class Vector3Event:UnityEvent<Vector3> {
	}

	public class GameObjectEvent:UnityEvent<GameObject> {
	}

	public class AttackDriverControllerEvent:UnityEvent<AttackDriverController> {
	}

	public class GameObject2Event:UnityEvent<GameObject, GameObject> {
	}

	public class Transform2Event:UnityEvent<Transform, Transform> {
	}

    public class WeaponBehaviorEvent:UnityEvent<WeaponBehavior> {
    }
}
