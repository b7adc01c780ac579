/*
 * Keeps the stage scoring, which lives across scene loads through the static scoreManager. Scored
 * events arrive as UI objects spawned into EventActions, each carrying an EventProperty.
 * ResetMinorScoreUI sums them by type into four point buckets and destroys them.
 * UpdateCurrentScore then folds the buckets into TotalScore, so event points reach the total only
 * when ResetMinorScoreUI runs first. Update reacts to GameManager state: it resets scores in
 * SETUP_MENU_STATE and locates the score layout group in INTRO_STATE.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class ScoreManager : MonoBehaviour
{
    public static ScoreManager scoreManager;
    public GameObject ScoreLayoutGroup;
    public GameObject FirstHitScore;
    public GameObject CoinSmallUI;
    public int ActionScorePoint;
    public int CoinBonusPoint;
    public int FantasyPoint;
    public int FinishGamePoint;
    public int CurrentScore;
    public int StartScore;
    public int TotalScore;
    public bool star1;
    public bool star2;
    public bool star3;
    public int star1LimitPoint;
    public int star2LimitPoint;
    public int star3LimitPoint;
    public int Stars;

    /// <summary>
    /// Each entry must carry an EventProperty, because EventScoreCalculate reads one from every
    /// object.
    /// </summary>
    public List<GameObject> EventActions = new List<GameObject>();
    /// <summary>
    /// ResetCoinsPicked re-enables these objects and keeps the list, while ClearCoinStock destroys
    /// them and empties it.
    /// </summary>
    public List<GameObject> CoinsPicked = new List<GameObject>();

    private static Dictionary<string, int> bi;

    private void Awake()
    {
        if (scoreManager == null)
        {
            scoreManager = this;
        }
        else if (scoreManager != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        GameManager.gameManager.isScoreReady = true;
    }

    private void Update()
    {
        switch (GameManager.gameManager.gameState)
        {
            case GameManager.GameStates.SETUP_MENU_STATE:
                // รีเซ็ทคะแนนทุกอย่าง
                ResetMainScore();
                star1LimitPoint = 0;
                star2LimitPoint = 0;
                star3LimitPoint = 0;
                // Runs every frame while in this state, so scores stay zero until the state
                // changes.
                GameManager.gameManager.manageScoreReady = true;
                break;
            case GameManager.GameStates.INTRO_STATE:
                // Only direct children of MainUI are scanned; if several are named ScoreUI, the
                // last one's first child wins.
                Transform MainUI = GameObject.Find("MainUI").transform;
                foreach (Transform panel in MainUI)
                {
                    if (panel.name == "ScoreUI")
                    {
                        ScoreLayoutGroup = panel.GetChild(0).gameObject;
                    }
                }
                break;
        }
    }

    private void ResetMinorScore()
    {
        ActionScorePoint = 0;
        CoinBonusPoint = 0;
        FantasyPoint = 0;
        FinishGamePoint = 0;
    }

    /// <summary>
    /// Clears the star flags and every counter, but not the star limits, Stars, or the EventActions
    /// and CoinsPicked lists.
    /// </summary>
    public void ResetMainScore()
    {
        star1 = false;
        star2 = false;
        star3 = false;
        ActionScorePoint = 0;
        CoinBonusPoint = 0;
        FantasyPoint = 0;
        FinishGamePoint = 0;
        CurrentScore = 0;
        StartScore = 0;
        TotalScore = 0;
    }

    private void EventScoreCalculate()
    {
        foreach (GameObject scoreAction in EventActions)
        {
            EventProperty property = scoreAction.GetComponent<EventProperty>();
            // Adds the score as stored to the matching bucket, so negative scores subtract; an
            // unknown type logs and adds nothing.
            switch (property.type)
            {
                case "Level":
                    ActionScorePoint += property.score;
                    break;
                case "Coin":
                    CoinBonusPoint += property.score;
                    break;
                case "Fantasy":
                    FantasyPoint += property.score;
                    break;
                case "Finish":
                    FinishGamePoint += property.score;
                    break;
                default:
                    Debug.Log("Event error");
                    break;
            }
        }
    }

    public void MultipleScoreBonus()
    {
        // Needs ScoreLayoutGroup, set in INTRO_STATE. The points come from the prefab's
        // EventProperty and are counted later by ResetMinorScoreUI.
        GameObject action = Instantiate(FirstHitScore, ScoreLayoutGroup.transform);
        EventActions.Add(action);
    }

    public void FinishScoreBonus()
    {
        // Lower stage scores pay more, from -3 giving 300 down to 4 giving 5. Any other value,
        // such as 5, logs and sets ActionScorePoint to 0, which wipes what the bucket already
        // held.
        switch (GameManager.gameManager.stagesSelected[GameManager.gameManager.currentStageIndex].Score)
        {
            case -3:
                ActionScorePoint += 300;
                break;
            case -2:
                ActionScorePoint += 200;
                break;
            case -1:
                ActionScorePoint += 100;
                break;
            case 0:
                ActionScorePoint += 50;
                break;
            case 1:
                ActionScorePoint += 20;
                break;
            case 2:
                ActionScorePoint += 15;
                break;
            case 3:
                ActionScorePoint += 10;
                break;
            case 4:
                ActionScorePoint += 5;
                break;
            default:
                Debug.Log("Give up!!");
                ActionScorePoint = 0;
                break;
        }
    }

    public void ResetMinorScoreUI()
    {
        // Order matters: destroying first would empty EventActions and leave nothing to sum.
        EventScoreCalculate();
        ResetCurrentScore();
    }

    public void CoinPickupScoreBonus(int score)
    {
        // Only 20 spawns a coin marker, and other values are ignored. The points added come from
        // the CoinSmallUI prefab, not from this argument.
        switch (score)
        {
            case 20:
                EventActions.Add(Instantiate(CoinSmallUI, ScoreLayoutGroup.transform));
                break;
        }
    }

    public void ResetCoinsPicked()
    {
        foreach (GameObject coin in CoinsPicked)
        {
            coin.SetActive(true);
        }
    }

    public void ClearCoinStock()
    {
        foreach (GameObject coin in CoinsPicked)
        {
            Destroy(coin);
        }
        CoinsPicked.Clear();
    }

    public void ResetCurrentScore()
    {
        foreach (GameObject action in EventActions)
        {
            Destroy(action);
        }
        EventActions.Clear();
    }

    /// <summary>
    /// StartScore keeps the total before this hole. Total 100 with Action 50 and Coin 20 gives
    /// Start 100 and Total 170. The buckets are emptied once folded in.
    /// </summary>
    public void UpdateCurrentScore()
    {
        StartScore = TotalScore;
        TotalScore += ActionScorePoint;
        TotalScore += CoinBonusPoint;
        TotalScore += FantasyPoint;
        TotalScore += FinishGamePoint;
        // Only the four buckets are zeroed; StartScore and TotalScore keep the new values.
        ResetMinorScore();
    }


}
