/*
 * Runs scene transitions behind a full-screen fade, through a three-state machine driven from
 * Update. Setup finds the FadeScreen CanvasGroup and makes it opaque. Start fades it out, timed
 * from level load, and then raises gameStart. Leave fades it back in over fadeOutDuration and then
 * calls ChangeLevel. CompleteLevel, NextStage and ReturnToTitle each end by switching to the leave
 * state, so a scene change waits for the fade instead of happening at once. The static
 * sceneController holds the one instance, and later duplicates destroy themselves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneController : MonoBehaviour
{
    public static SceneController sceneController;
    private CanvasGroup fadeGroup;
    /// <summary>
    /// Counts up only in the leave state, and is reset to 0 while IDLE and after each scene load.
    /// </summary>
    private float timing = 0;
    public bool gameStart = false;
    /// <summary>
    /// Set by ReturnToTitle. It makes ChangeLevel load Title whatever name is queued, and it stops
    /// the IDLE branch in Update from resetting the leave fade.
    /// </summary>
    private bool returnToTitle = false;
    private Sound sound;
    public enum FadeSceneState
    {
        SETUP_SCENE_STATE,
        START_SCENE_STATE,
        LEAVE_SCENE_STATE
    }
    public FadeSceneState fadeSceneState; 
    public float fadeInDuration = 1f;
    private float fadeOutDuration = 1f;
    public string sceneName = string.Empty;

    private void Awake()
    {
        if (sceneController == null)
        {
            sceneController = this;
        }
        else if (sceneController != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        fadeSceneState = FadeSceneState.SETUP_SCENE_STATE;
    }

    private void Update()
    {
        // While the game is IDLE, this runs every frame: it resets the fade timer and start flag,
        // clears the queued scene name and returns to setup. A queued return to Title is left to
        // fade out.
        GameManager.GameStates gameState = GameManager.gameManager.gameState;
        if (gameState == GameManager.GameStates.IDLE && !returnToTitle)
        {
            timing = 0;
            gameStart = false;
            GameManager.gameManager.nextSceneName = string.Empty;
            fadeSceneState = FadeSceneState.SETUP_SCENE_STATE;
            GameManager.gameManager.sceneControlReady = true;
        }
        switch (fadeSceneState)
        {
            case FadeSceneState.SETUP_SCENE_STATE:
                // The lookup is by name in the current scene, so every scene this runs in needs a
                // FadeScreen object that has a CanvasGroup.
                fadeGroup = GameObject.Find("FadeScreen").GetComponent<CanvasGroup>();
                fadeGroup.alpha = 1;
                fadeSceneState = FadeSceneState.START_SCENE_STATE;
                break;

            case FadeSceneState.START_SCENE_STATE:
                // Timed from scene load rather than from timing: with fadeInDuration 1 and 0.25 s
                // elapsed, alpha is 0.75.
                if (Time.timeSinceLevelLoad <= fadeInDuration)
                {
                    // fading out
                    fadeGroup.alpha = 1 - (Time.timeSinceLevelLoad / fadeInDuration);
                }
                else if (!gameStart) 
                {
                    // Snaps to fully clear, since the last frame may skip past the duration;
                    // gameStart makes this run once per scene.
                    fadeGroup.alpha = 0;
                    gameStart = true;
                }
                break;

            case FadeSceneState.LEAVE_SCENE_STATE:
                // update timer
                timing += Time.deltaTime;

                // fading in
                fadeGroup.alpha = timing / fadeOutDuration;

                // changing levels
                if (timing >= fadeOutDuration)
                {
                    // Clamped because timing can pass fadeOutDuration on the last frame, for
                    // example 1.02 against 1.
                    fadeGroup.alpha = 1;
                    ChangeLevel();
                }
                break;
        }
    }

    /// <summary>
    /// Saves the level as complete, points the menu at level select and queues Title, then starts
    /// the leave fade; ChangeLevel decides the scene that finally loads.
    /// </summary>
    public void CompleteLevel()
    {
        SaveManager.saveManager.CompleteLevel();
        GameManager.gameManager.menuFocus = MenuScene.MenuStates.LEVEL_SELECT_STATE;
        GameManager.gameManager.nextSceneName = "Title";
        fadeSceneState = FadeSceneState.LEAVE_SCENE_STATE;
    }

    /// <summary>
    /// Pushes TotalScore into the result text, score bar, star calculation and
    /// GameManager.highScores, and saves the bit count, before the leave fade. It queues no scene
    /// name, so ChangeLevel uses the name already set.
    /// </summary>
    public void NextStage()
    {
        sound = new Sound
        {
            name = "ButtonClick"
        };
        AudioManager.audioManager.Play(sound);
        AudioManager.audioManager.Stop();

        UIManager.uiManager.summaryScore.text = "Result score : " + ScoreManager.scoreManager.TotalScore;
        UIManager.uiManager.ScoreBar.value = ScoreManager.scoreManager.TotalScore;
        UIManager.uiManager.CalculateStar(ScoreManager.scoreManager.TotalScore);
        GameManager.gameManager.highScores = ScoreManager.scoreManager.TotalScore;
        UIManager.uiManager.bitText.text = UIManager.uiManager.updateBit.ToString();
        SaveManager.saveManager.UpdateCurrentBit(UIManager.uiManager.updateBit);
        UIManager.uiManager.updateScore = false;

        // complete and save in last stage
        if (GameManager.gameManager.isLastStage)
        {
            SaveManager.saveManager.CompleteLevel();
        }

        fadeSceneState = FadeSceneState.LEAVE_SCENE_STATE;
    }

    public void ChangeLevel()
    {

        // A queued Title or Preloader, or the last stage, is redirected: FinishGame when the first
        // selected stage's CourtIndex equals MaxCourtIndex, otherwise Advertisement, with the
        // state set to IDLE. Any other name loads as given, in INTRO_STATE.
        if (GameManager.gameManager.nextSceneName == "Title" || GameManager.gameManager.nextSceneName == "Preloader" || GameManager.gameManager.isLastStage)
        {
            if (GameManager.gameManager.MaxCourtIndex == GameManager.gameManager.stagesSelected[0].CourtIndex)
            {
                GameManager.gameManager.selectedCourtName = string.Empty;
                GameManager.gameManager.nextSceneName = "FinishGame";
            }
            else
            {
                GameManager.gameManager.nextSceneName = "Advertisement";
            }
            GameManager.gameManager.gameState = GameManager.GameStates.IDLE;
        }
        else
        {
            GameManager.gameManager.gameState = GameManager.GameStates.INTRO_STATE;
        }

        // The flag overrides which scene loads; Title is entered IDLE.
        if (returnToTitle)
        {
            // Cleared before loading, so later transitions follow nextSceneName again.
            returnToTitle = false;
            GameManager.gameManager.gameState = GameManager.GameStates.IDLE;
            SceneManager.LoadScene("Title");
        }
        else
        {
            SceneManager.LoadScene(GameManager.gameManager.nextSceneName);
        }

        // Back to setup so the fade screen of the new scene is found again, with a fresh fade.
        timing = 0;
        gameStart = false;
        fadeSceneState = FadeSceneState.SETUP_SCENE_STATE;
    }

    /// <summary>
    /// Sets IDLE at once, while the flag keeps the Update reset from cancelling the leave fade that
    /// starts here.
    /// </summary>
    public void ReturnToTitle()
    {
        returnToTitle = true;
        GameManager.gameManager.gameState = GameManager.GameStates.IDLE;
        fadeSceneState = FadeSceneState.LEAVE_SCENE_STATE;
    }
}
