using UnityEngine;

/// <summary>
/// Keeps progress in PlayerPrefs: "Court" + index is 1 once that court is complete.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager saveManager;

    private void Awake()
    {
        if (saveManager == null)
        {
            saveManager = this;
        }
        else if (saveManager != this)
        {
            Destroy(gameObject);
        }
    }

    public void CompleteLevel()
    {
        PlayerPrefs.SetInt("Court" + GameManager.gameManager.stagesSelected[0].CourtIndex, 1);
    }

    public void UpdateCurrentBit(int bit)
    {
        PlayerPrefs.SetInt("Bit", bit);
    }
}
