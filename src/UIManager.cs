/*
 * A singleton that holds the result text, bit text and score bar, and turns a final score into
 * ScoreManager's stars. Awake keeps the first instance and destroys any later one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManager : MonoBehaviour
{
    public static UIManager uiManager;
    public TextMeshProUGUI summaryScore;
    public TextMeshProUGUI bitText;
    public Slider ScoreBar;
    public int updateBit;
    public bool updateScore;

    private void Awake()
    {
        if (uiManager == null)
        {
            uiManager = this;
        }
        else if (uiManager != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each star is won when score reaches its limit; Stars counts them.
    /// </summary>
    public void CalculateStar(int score)
    {
        ScoreManager scoreManager = ScoreManager.scoreManager;
        // A limit reached exactly wins its star: with limits 50, 170 and 300, a score of 170 gives
        // true, true, false and Stars 2.
        scoreManager.star1 = score >= scoreManager.star1LimitPoint;
        scoreManager.star2 = score >= scoreManager.star2LimitPoint;
        scoreManager.star3 = score >= scoreManager.star3LimitPoint;
        scoreManager.Stars = (scoreManager.star1 ? 1 : 0) + (scoreManager.star2 ? 1 : 0) + (scoreManager.star3 ? 1 : 0);
    }
}
