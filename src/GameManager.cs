using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game state and the picked course, kept across scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager gameManager;
    public enum GameStates
    {
        IDLE,
        SETUP_MENU_STATE,
        INTRO_STATE
    }
    public GameStates gameState;
    public MenuScene.MenuStates menuFocus;
    public string nextSceneName = string.Empty;
    public string selectedCourtName = string.Empty;
    public List<Stage> stagesSelected = new List<Stage>();
    public int currentStageIndex;
    public int MaxCourtIndex;
    public bool isLastStage;
    public int highScores;
    public bool sceneControlReady;
    public bool isScoreReady;
    public bool manageScoreReady;

    private void Awake()
    {
        if (gameManager == null)
        {
            gameManager = this;
        }
        else if (gameManager != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        // The menu is set up once the scene fade and the score are both ready.
        if (gameState == GameStates.IDLE && sceneControlReady && isScoreReady)
        {
            gameState = GameStates.SETUP_MENU_STATE;
        }
    }
}
