/*
 * Makes a waiting driver cycle through random idle poses, now and then broken by short animations,
 * by writing DriverAnimation values to the Animator's Animation_int parameter. When UseRandomSkin
 * is set, Start shows one random mesh whose name contains "Survivor". If that name contains
 * "Female", it switches to the female animation sets. Invoke timers chain the changes, and
 * OnDisable cancels them.
 */
using Assets.GameBase;
using Random = UnityEngine.Random;
using System.Linq;
using Assets.Enum;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RandomWaitingDriverAnimation : MonoBehaviour
{
    private Animator _anim;
    private DriverAnimation _currentAnim;
    private DriverAnimation _nextAnim;

    public DriverAnimation[] IdleTypesMale;
    public DriverAnimation[] IdleTypesFemale;
    public DriverAnimation[] ShortTypesMale;
    public DriverAnimation[] ShortTypesFemale;

    private DriverAnimation[] _idleTypes;
    private DriverAnimation[] _shortTypes;

    public float ShortDuration = 1f;
    public bool UseRandomSkin = true;

    // Use this for initialization
    void Start ()
    {
        _idleTypes = IdleTypesMale;
        _shortTypes = ShortTypesMale;

	    if (UseRandomSkin)
	    {
	        // Every mesh, inactive ones included, is hidden before one is chosen.
	        var all = GetComponentsInChildren<SkinnedMeshRenderer>(true).ToArray();
	        foreach (var t in all)
	        {
	            t.gameObject.SetActive(false);
	        }

	        var any =
	            all
	                .Where(o => o.name.Contains("Survivor"))
	                .ToArray()
	                .PickRandom();

	        bool isFemale = any.gameObject.name.Contains("Female");
            if (isFemale)
            {
                _idleTypes = IdleTypesFemale;
                _shortTypes = ShortTypesFemale;
            }

	        any.gameObject.SetActive(true);
	    }
        

        // The Animator must be fetched before the first SetAnim call.
        _anim = GetComponent<Animator>();
        SetAnim(_idleTypes.PickRandom());

        ScheduleNextChange();
	}

    void ScheduleNextChange()
    {
        // The upper bound is exclusive, so s is 1 to 5. On 1 or 2 (two in five) a short animation
        // follows after s seconds. On 3 to 5 a new idle follows after s seconds.
        int s = Random.Range(1, 6);
        if (s <= 2)
        {
            _nextAnim = _shortTypes.PickRandom();
            Invoke("AnimChangeShort", s);
        }
        else
        {
            _nextAnim = _idleTypes.PickRandom();
            Invoke("AnimChange", s);
        }
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void AnimChange()
    {
        SetAnim(_nextAnim);
        ScheduleNextChange();
    }

    /// <summary>
    /// Plays the short animation and keeps the pose it interrupted as the next one. After
    /// ShortDuration, AnimChange returns to that pose and schedules again.
    /// </summary>
    void AnimChangeShort()
    {
        var curr = _currentAnim;
        SetAnim(_nextAnim);
        _nextAnim = curr;
        Invoke("AnimChange", ShortDuration);
    }

    void SetAnim(DriverAnimation anim)
    {
        _currentAnim = anim;
        _anim.SetInteger("Animation_int", (int)anim);
    }
}
