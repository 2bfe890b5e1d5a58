/*
 * Polls the screen shape while enabled and fires the landscape or portrait event whenever width
 * versus height flips.
 */
using Assets.Scripts.EventClasses;
using UnityEngine;

public class OrientationChangeBehaviour : MonoBehaviour
{
	/// <summary>
	/// Starts false, so a landscape screen fires the landscape event on the first check, while a
	/// portrait start fires nothing.
	/// </summary>
	private bool _currentIsLandscape;
	public float CheckInterval = .2f;
	public DefaultEvent OnOrientationChangedToLandscape = new DefaultEvent ();
	public DefaultEvent OnOrientationChangedToPortrait = new DefaultEvent ();

	private void OnEnable ()
	{
		InvokeRepeating ("CheckOrientation", 0, CheckInterval);
	}

	private void OnDisable ()
	{
		CancelInvoke ("CheckOrientation");
	}

	private void CheckOrientation ()
	{
		var wasLandscape = _currentIsLandscape;
		// A square screen counts as portrait.
		_currentIsLandscape = Screen.width > Screen.height;

		if (wasLandscape != _currentIsLandscape) {
			if (_currentIsLandscape)
				OnOrientationChangedToLandscape.Invoke ();
			else
				OnOrientationChangedToPortrait.Invoke ();
		}
	}
}
