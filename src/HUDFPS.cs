/*
 * Shows a smoothed frames-per-second figure and the name of the latest game state in a UI Text.
 * Bind must be called to receive state names; until then only the rate is shown.
 */
using Assets.Enum;
using MonsterLove.StateMachine;
using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour, IGameStateDependent
{
    float deltaTime = 0.0f;
    Text _text;
    private string _gameStateTxt;

    public void Bind(StateMachine<GameState> GameFsm) {
        GameFsm.Changed += GameFsm_Changed;
    }

    private void GameFsm_Changed(GameState obj)
    {
        // Concatenating with an empty string turns the enum value into its name.
        _gameStateTxt = obj + string.Empty;
    }

    void Start()
    {
        _text = GetComponent<Text>();
    }

    void Update() {
        // While time is paused the text is left frozen.
        if (Time.timeScale == 0)
        {
            return;
        }

        // This is an exponential average: with an average of 0.016 s and a 0.026 s frame it
        // becomes 0.017 s, which shows 58.8.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        string fpsTxt = string.Format("{0:0.0}", fps);

        _text.text = fpsTxt + "\n" + _gameStateTxt;
    }
}
