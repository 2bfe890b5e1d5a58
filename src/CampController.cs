using UnityEngine;
using Assets.Enum;

public class CampController : MonoBehaviour {

    public UiController UiController;

	// Use this for initialization
	void Start () {
        // Shows the camp UI as soon as the scene starts.
        UiController.SetUiComponentVisibility(GameState.Camp);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
