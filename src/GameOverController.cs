/*
 * Runs the game-over screen. On Start it takes the run's statistics handed over in LastStats and
 * merges them into the save game's totals. It then animates the result panels and counters, and
 * picks one offer to activate after a delay. When the player is signed in, it reports achievements
 * and leaderboards. Finally it resets a reached reward target, saves, and sends an analytics
 * event. The restart and menu buttons both lead to the "game" scene; restart first sets the
 * instant-start flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.GameBase;
using Assets.Scripts.Game;
using Assets.Scripts.Misc;
using Assets.Scripts.Rewards;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using UnityEngine.Analytics;
using VoxelBusters.NativePlugins;


public class GameOverController : MonoBehaviour
{
    public CountNumberEffect Distance;
    public TMPro.TextMeshProUGUI Highscore;
    public ProgressBarEffect DistanceToHighscore;
    public CountNumberEffect CoinsCollected;
    public CountNumberEffect CoinsTotal;
    public ProgressBarEffect CoinsProgress;
    
    public ProgressBarEffect RewardProgress;
    public CountNumberEffect RewardText;

    public GameObject[] EnableOnLoaded;

    public Sprite MovieIcon;
    public Sprite DiceIcon;


    [Tooltip("The Time to wait until an offer may appear (in seconds)")]
    public float OfferActivateDelay = 2.0f;

    public Image ActionButton;
    public TMPro.TextMeshProUGUI ActionText;
    public GameObject[] Offers;
    public string ShareMessage;

    public GameObject[] ZoomInPanels;

    private int _coins;
    private IOfferBehaviour _currentOffer;
    private float _thisDistanceDriven;
    private AsyncOperation _async;
    

    private bool _canPreloadGameScene = false;
    private bool _loading;
    private Statistics _currentStats;
    private Statistics _totalStats;
    private bool _sharedThisTime;

    /// <summary>
    /// Static handoff of a run's statistics into this scene; Start reads it and sets it back to
    /// null, so entering the screen again without a new run starts from an empty Statistics instead
    /// of counting the same run twice.
    /// </summary>
    public static Statistics LastStats { get; internal set; }

    // Use this for initialization
    void Start ()
    {
        Events.Post(this, EventEnum.GameOverSceneEnter);

        _currentStats = LastStats ?? new Statistics();
        LastStats = null;
        // TimesPlayed is raised on the run's stats before the merge, so the totals gain exactly
        // one play per visit.
        _currentStats.TimesPlayed++;
        
        // Add current stats to game and store it
        
        SG.SaveGame saveGame = GameManager.Instance.SaveGame;
        saveGame.Statistics.AddStatistics(_currentStats);
        // Statistics is a class (it is used with ??), so _totalStats refers to the save game's own
        // statistics, which already include this run.
        _totalStats = saveGame.Statistics;
       
        // The UI, the offer choice and the reward reset depend on order: the first two read
        // RewardProgress and RewardTargetReached before ResetReward clears them further down.
        ApplyStatsToUI();
        StartCoroutine(ZoomInPanelsNow());
        PickAndShowOffer();

        // Achievements and leaderboards are processed only for an authenticated user, and any
        // exception there is swallowed so the rest of Start still runs.
        if (NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            try
            {
                saveGame.ProcessAchievements(_currentStats);
                ProcessLeaderboards();
            } catch (Exception e)
            {
                //cannot process achievements
            }

        }

        if(saveGame.Statistics.RewardTargetReached)   
        {
            saveGame.Statistics.ResetReward();
        }

        // Saving comes after the merge, the achievements and the reward reset, so all of them are
        // persisted together.
        SaveLoadManager.Save();
        
        
        if (_canPreloadGameScene)
        {
            _async = SceneManager.LoadSceneAsync("game");
            _async.allowSceneActivation = false; 
            _loading = true;
        }



      
        try
        {
            // An analytics failure is shown as a short toast with the exception message instead of
            // aborting Start.
            NotifyAnalytics();
        } catch (Exception e)
        {
            NPBinding.UI.ShowToast(e.Message, eToastMessageLength.SHORT);
        }
        
        

    }


    // Update is called once per frame
    void Update()
    {
        if (_loading)
        {
            // Unity's async load stops at progress 0.9 while allowSceneActivation is false, and
            // this exact comparison relies on that value.
            if (_async.progress == 0.9f)
            { 
                _loading = false;
                LoadComplete();
            }
        }
    }

    private void NotifyAnalytics()
    {
        Dictionary<string, object> m = new Dictionary<string, object>();
        m.Add("MetersDriven", _currentStats.MetersDrivenTotal);
        m.Add("CreditsCollected", _currentStats.CreditsCollected);
        m.Add("ZombiesTotal", _currentStats.ZombiesTotal);
        // RunDuration is the difference of two Time.time readings, seconds since app start, so it
        // spans scene changes as long as RunStartTime was taken from the same clock.
        m.Add("RunDuration",Time.time - _currentStats.RunStartTime);

        Analytics.CustomEvent("GameOver", m);
    }

    /// <summary>
    /// Event method for basic leaderboard button
    /// </summary>
    public void OnClickLeaderboard()
    {
        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(string.Empty, eLeaderboardTimeScope.WEEK, (string _error) => { });
    }

    /// <summary>
    /// Event method for basic acievement button
    /// </summary>
    public void OnClickAchievement()
    {
        NPBinding.GameServices.ShowAchievementsUI((string _error) => { });
    }

    void ActivateOffer()
    {
        _currentOffer.Activate();
    }
   

    public void OnClickShareScreenshot()
    {
        ShareSheet shareSheet = new ShareSheet();
        // ShareMessage is a format string; {0} receives the run's meters driven, which
        // ApplyStatsToUI stored in _thisDistanceDriven.
        shareSheet.Text = string.Format(ShareMessage, _thisDistanceDriven);
        Debug.Log(shareSheet.Text);

        shareSheet.AttachImageAtPath(GameConstants.GetScreenshotPath());

        // On iPad share sheet requires view presentation to be mentioned before showing it
        // Please refer documentation's important section for complete details        
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();

        // Show share sheet
        NPBinding.Sharing.ShowView(shareSheet, FinishedSharing);


    }

    /// <summary>
    /// Event method to restart the game
    /// </summary>
    public void OnClickReset()
    {
        // Restart differs from OnClickMenu only by setting this static flag before the same
        // GotoGame call.
        InstantStartController.InstantStart = true;
        GotoGame();
    }

    public void OnClickMenu()
    {
        GotoGame();
    }

    void GotoGame()
    {
        if (_canPreloadGameScene)
        {
            _async.allowSceneActivation = true;
        } else
        {
            Assets.LoadingController.Instance.Load("game", false, false, true);
        }
    }

    void FinishedSharing(eShareResult _result)
    {
        // One ScreensShared is credited per visit to this screen, whatever the share result; the
        // flag blocks further credits from repeated shares.
        if (_sharedThisTime)
        {
            return;
        }

        _sharedThisTime = true;

        Statistics clientStats = new Statistics()
        {
            ScreensShared = 1
        };

        GameManager.Instance.AddStatsAndCheckAchievements(clientStats);
    }

    private string MeterToKm(float meter)
    {
        float km = meter / 1000;

        return string.Format("{0:0.0}", km);
    }

    void LoadComplete()
    {
        foreach (var obj in EnableOnLoaded)
        {
            obj.SetActive(true);
        }
    }

    IEnumerator ZoomInPanelsNow()
    {
        // The first panel waits 0.05 s, then each panel is activated, animated and announced 0.8 s
        // apart, with one more GameOverPanelFlyIn after the last; with three panels events go out
        // at about 0.05, 0.85, 1.65 and 2.45 s.
        yield return new WaitForSeconds(0.05f);

        foreach (var panel in ZoomInPanels)
        {
            panel.SetActive(true);
            panel.GetComponent<Assets._syriLor.Interfaces.IAnimatable>().StartAnimation();
            
            Events.Post(this, EventEnum.GameOverPanelFlyIn);
            yield return new WaitForSeconds(0.8f);
        }
        
        
        Events.Post(this, EventEnum.GameOverPanelFlyIn);

    }


    void ApplyStatsToUI()
    {
        _thisDistanceDriven = _currentStats.MetersDrivenTotal;
        // Distance counts in kilometres, e.g. a 2500 m run counts up to 2.5.
        Distance.Count(0, _currentStats.MetersDrivenTotal / 1000);
        // Share of the stored best distance reached by this run, e.g. 800 m against a best of 1000
        // m gives 0.8; the highscore text's color effect is enabled only when this ratio is
        // exactly 1.0.
        float distToHighscore = _currentStats.MetersDrivenTotal / _totalStats.MetersDrivenMax;
        DistanceToHighscore.Count(0, distToHighscore);


        // Highscore.text is its own format template, so its {0} is replaced by the best distance
        // in kilometres.
        Highscore.text = string.Format(Highscore.text,_totalStats.MetersDrivenMax / 1000);
        Highscore.GetComponent<ColorChangeEffect>().enabled = (distToHighscore == 1.0f);


        CoinsCollected.Count(0, _currentStats.CreditsCollected);

        // The coins bar is either full or empty: full when this run collected any credits, empty
        // otherwise.
        if (_currentStats.CreditsCollected > 0)
        {
            CoinsProgress.Count(0, 1);
        } else
        {
            CoinsProgress.Count(0, 0);
        }
        // Counts from the balance before this run up to the current one, e.g. a total of 500 with
        // 120 collected counts 380 to 500.
        CoinsTotal.Count(_totalStats.CurrentCredits - _currentStats.CreditsCollected, _totalStats.CurrentCredits);

        // Example: target 1000 and progress 250 give a bar of 0.25 and a counter running from 1000
        // down to 750; the float cast makes the bar value a floating-point division.
        float creditsLeft = _totalStats.RewardTarget - _totalStats.RewardProgress;
        RewardProgress.Count(0, ((float)_totalStats.RewardProgress) / _totalStats.RewardTarget);
        RewardText.Count(_totalStats.RewardTarget, creditsLeft);
        
        if (_canPreloadGameScene)
        {
            foreach (var go in this.EnableOnLoaded)
            {
                go.SetActive(false);
            }
        }
    }

    private void PickAndShowOffer()
    {
        List<IOfferBehaviour> validOffers = new List<IOfferBehaviour>();

        // Every offer is initialised with the run and total stats before its IsValidOffer is read.
        foreach (var _offerObject in Offers)
        {
            IOfferBehaviour offer = _offerObject.GetComponent<IOfferBehaviour>();
            offer.Init(_currentStats, _totalStats);

            if (offer.IsValidOffer)
            {
                validOffers.Add(offer);
            }
        }

        _canPreloadGameScene = false;
        if (validOffers.Count > 0)
        {
            IOfferBehaviour selected;

            // When the reward target is reached, the first valid offer in the Offers order is
            // chosen; otherwise one is picked at random.
            if (_totalStats.RewardTargetReached)
            {
                 IOfferBehaviour rewardOffer = validOffers.First();
                  selected = rewardOffer;            
            } else
            {
                 selected = validOffers.PickRandom();
            }

            _currentOffer = selected;

            // The chosen offer is activated by name through Invoke after OfferActivateDelay
            // seconds.
            Invoke("ActivateOffer", OfferActivateDelay);
        }
    }

    private void ProcessLeaderboards()
    {
        ReportLeaderboard("leaderboardBestDistance", _totalStats.MetersDrivenMax);
        // Best distance is reported in metres, total distance in kilometres.
        ReportLeaderboard("leaderboardTotalDistance", _totalStats.MetersDrivenTotal / 1000);
        ReportLeaderboard("leaderboardMostKills", _totalStats.ZombiesMax);
        ReportLeaderboard("leaderboardTotalKills", _totalStats.ZombiesTotal);
    }

    private void ReportLeaderboard(string id, float value)
    {
        // The score is cast to long, dropping any fraction (1234.9 becomes 1234); a failed report
        // shows the error as a long toast.
        NPBinding.GameServices.ReportScoreWithGlobalID(id, (long)value, (bool _success, string _error) => {
            // Validate for success
            if (!_success)
            {
                NPBinding.UI.ShowToast(_error, eToastMessageLength.LONG);
            }
        });
    }

}
