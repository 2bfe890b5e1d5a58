using System.Collections;
using Assets;
using Assets.Enum;
using UnityEngine;

public class InstantStartController : MonoBehaviour
{
    public static bool GoToUpgrades;
    /// <summary>
    /// Set by the previous scene before it loads this one. Each flag is cleared as it is used, so
    /// it applies only to the next load.
    /// </summary>
    public static bool InstantStart = false; // using static to avoid construction of gameobject with value set before execution of Awake/Start method

    public GameObject[] HideOnInstantStart;
    public float StartDelay = 2f;

    // Use this for initialization
    private IEnumerator Start()
    {
        if (InstantStart)
        {
            InstantStart = false;
            // The short wait lets IntroText's Start run first, so its activation doesn't undo the
            // hiding or shorten the delay.
            yield return new WaitForSeconds(.01f); // delayed execution, bc IntroText might otherwise interfere with hide and startdelay.

            foreach (var o in HideOnInstantStart)
                o.SetActive(false);

            yield return new WaitForSeconds(StartDelay);

            GameController.Instance.Fsm.ChangeState(GameState.Accelerating);
        }

        // Checked after the instant-start wait, so both flags set means the race starts and then
        // the upgrades scene loads over it.
        if (GoToUpgrades)
        {
            GoToUpgrades = false;
            LoadingController.Instance.Load("upgrades", true, false, true);
        }
    }
}
