/*
 * Shows one timed crate in a list. Init fills in the crate's title, places a scaled and rotated
 * crate model under Img and starts a once-per-second UpdateTime timer. UpdateTime counts down to
 * the unlock time and fills the progress bar. When time runs out it stops its own timer and calls
 * SetUnlocked, which swaps the lock icon for the unlock button that triggers ClickOpen.
 */
using System;
using Assets.Scripts.Rewards;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets;

public class CrateListItemController : MonoBehaviour
{
	public TextMeshProUGUI TimeDisplay;
	public TextMeshProUGUI ContentsTextMesh;
	public Image ProgressBar;
	public GameObject UnlockButton;
	public GameObject LockIcon;
	public Transform Img;

	private Crate _crate;
	private string _timeTemplate;

	public float[] ScaleByCrateSize;
	public Vector3[] RotationByCrateSize;

	public void Init(Crate crate)
		{
			_crate = crate;
			UnlockButton.SetActive(false);
			LockIcon.SetActive(true);
			
			// The label's starting text is kept as a format template with slots for hours, minutes
			// and seconds, so it must be read here before UpdateTime first overwrites the label.
			_timeTemplate = TimeDisplay.text; 
			
			var chestConfig = GameManager.Instance.ChestConfig.GetConfig(crate.Size);
			
			ContentsTextMesh.text = chestConfig.Title;
			
			// The size enum's integer value indexes the prefab list and both per-size arrays, so
			// each of them needs an entry for every crate size.
			int index = (int)crate.Size;
			
			var chest = PrefabList.Instance.CratesBySize[index];
			var go = GameObject.Instantiate(chest);
			go.transform.SetParent(Img);
			go.transform.localScale = new Vector3(ScaleByCrateSize[index], ScaleByCrateSize[index], ScaleByCrateSize[index]);
			go.transform.rotation = Quaternion.Euler(RotationByCrateSize[index]);
			
			Img.GetComponent<Align3dGuiBehavior2>().Init();
			
			InvokeRepeating("UpdateTime", 0, 1);
		}
    private void UpdateTime()
    {
        var ts = _crate.UnlockTime - DateTime.Now;

        if (ts.TotalSeconds <= 0)
        {
            CancelInvoke("UpdateTime");
            SetUnlocked();
            return;
        }

        TimeDisplay.text = string.Format(_timeTemplate, Mathf.Abs(ts.Hours), Mathf.Abs(ts.Minutes), Mathf.Abs(ts.Seconds));
        var sumTs = _crate.StartTime - _crate.UnlockTime;
        // Remaining time over the total duration, by magnitude, since StartTime minus UnlockTime
        // is negative: start 10:00, unlock 11:00, now 10:15 gives 45 over -60 minutes, 0.75, so
        // the bar fills to 0.25.
        var sumSeconds = Mathf.Abs((float)ts.Ticks / (float)sumTs.Ticks);

        ProgressBar.fillAmount = (1 - sumSeconds);

    }

    private void SetUnlocked()
    {
        TimeDisplay.text = string.Format(_timeTemplate, 0, 0, 0);
        ProgressBar.fillAmount = 1;
        UnlockButton.SetActive(true);
        LockIcon.SetActive(false);
    }

    public void ClickOpen()
    {
        
		// Builds the contents for this crate's size from the upgrade item list and only logs each
		// item's Id.
		var chest = ChestFactory.GetFilledChest(_crate.Size, UpgradeItemList.Instance);       
        
        foreach (var item in chest.Contents)
        {
            Debug.Log(item.Id);
        }
    }
}
