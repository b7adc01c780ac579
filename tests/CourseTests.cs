/*
 * xUnit tests that rebuild Program.BuildScene's scene for each case and drive it through
 * PlayerLoop frames. They assert the fade timings, the scene each fade-out loads, the end-of-stage
 * result and saves, the main-menu panel, and the score popup and coin bookkeeping. The object
 * list, the singletons, the scene and PlayerPrefs are static, so test parallelization is off and
 * the constructor resets the objects and singletons before each case.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene, built anew, through the stand-in's frames.
/// </summary>
public class CourseTests
{
    private GameManager game;
    private SceneController scene;
    private ScoreManager score;

    /// <summary>
    /// Every GameObject is destroyed and each singleton nulled first. Otherwise a manager left from
    /// an earlier test would still be the instance, and each new manager's Awake would destroy its
    /// own object. The two zero-length frames run Awake and Start without moving the clock.
    /// </summary>
    public CourseTests()
    {
        foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(gameObject);
        }
        GameManager.gameManager = null;
        SceneController.sceneController = null;
        ScoreManager.scoreManager = null;
        SaveManager.saveManager = null;
        UIManager.uiManager = null;
        AudioManager.audioManager = null;
        Program.BuildScene();
        SceneManager.LoadScene("Title");
        PlayerLoop.Frame(0);
        PlayerLoop.Frame(0);
        game = GameManager.gameManager;
        scene = SceneController.sceneController;
        score = ScoreManager.scoreManager;
    }

    private static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>
    /// Mirrors Main's court pick: it queues one stage of a three-court course and asks the scene
    /// controller to leave the current scene for sceneName.
    /// </summary>
    private void Queue(string sceneName, int court)
    {
        game.stagesSelected.Add(new Stage { CourtIndex = court });
        game.MaxCourtIndex = 3;
        game.nextSceneName = sceneName;
        scene.fadeSceneState = SceneController.FadeSceneState.LEAVE_SCENE_STATE;
    }

    [Fact]
    public void SceneFadesInAndTheMenuIsSetUp()
    {
        CanvasGroup fade = GameObject.Find("FadeScreen").GetComponent<CanvasGroup>();
        // A nonzero total shows that the first Title frame resets the score.
        score.TotalScore = 5;
        PlayerLoop.Frame(0.25f);
        // Alpha falls by 0.25 per 0.25 s frame starting from 1. Four more frames bring it to 0,
        // where it stays, and gameStart is then true.
        Assert.Equal(0.75f, fade.alpha);
        Assert.Equal(GameManager.GameStates.SETUP_MENU_STATE, game.gameState);
        Assert.Equal(0, score.TotalScore);
        Assert.True(game.manageScoreReady);
        Program.Frames(4);
        Assert.Equal(0, fade.alpha);
        Assert.True(scene.gameStart);
    }

    [Fact]
    public void SetupWithoutFadeScreenThrows()
    {
        Object.Destroy(GameObject.Find("FadeScreen"));
        scene.fadeSceneState = SceneController.FadeSceneState.SETUP_SCENE_STATE;
        Assert.Throws<System.NullReferenceException>(() => PlayerLoop.Frame(0));
    }

    /// <summary>
    /// Court 3 of 3 leaving Title loads FinishGame and clears selectedCourtName. Court 2 leaving
    /// Preloader loads Advertisement. Leaving for Stage2 loads it in INTRO_STATE.
    /// </summary>
    [Theory]
    [InlineData("Title", 3, "FinishGame", GameManager.GameStates.SETUP_MENU_STATE)]
    [InlineData("Preloader", 2, "Advertisement", GameManager.GameStates.SETUP_MENU_STATE)]
    [InlineData("Stage2", 3, "Stage2", GameManager.GameStates.INTRO_STATE)]
    public void FadeOutLoadsTheNextScene(string sceneName, int court, string loaded, GameManager.GameStates state)
    {
        game.selectedCourtName = "Court";
        Queue(sceneName, court);
        Program.Frames(4);
        Assert.Equal(loaded, ActiveScene);
        Assert.Equal(state, game.gameState);
        Assert.Equal(loaded == "FinishGame", game.selectedCourtName == string.Empty);
    }

    [Fact]
    public void EveryFadeOutTakesTheFullDuration()
    {
        // Five frames finish the fade-in. A second fade-out queued right after the first scene
        // change still needs four frames, and Stage1 stays active for the first three.
        Program.Frames(5);
        Queue("Stage1", 1);
        Program.Frames(4);
        Assert.False(scene.gameStart);
        Queue("Stage2", 1);
        Program.Frames(3);
        Assert.Equal("Stage1", ActiveScene);
        Program.Frames(1);
        Assert.Equal("Stage2", ActiveScene);
    }

    [Fact]
    public void CompleteLevelSavesTheCourtAndFadesOut()
    {
        Queue("Stage1", 2);
        // PlayerPrefs keeps values between tests, so the key is cleared first.
        PlayerPrefs.SetInt("Court2", 0);
        // CompleteLevel saves Court2 at once and starts a fade-out that reaches Advertisement
        // after four frames.
        scene.CompleteLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("Court2"));
        Program.Frames(4);
        Assert.Equal("Advertisement", ActiveScene);
    }

    [Fact]
    public void NextStageShowsAndSavesTheResult()
    {
        UIManager ui = UIManager.uiManager;
        Sound[] sounds = AudioManager.audioManager.sounds;
        AudioManager.audioManager.Play(sounds[1]);
        Queue("Stage1", 1);
        PlayerPrefs.SetInt("Court1", 0);
        score.TotalScore = 170;
        score.star1LimitPoint = 50;
        score.star2LimitPoint = 170;
        score.star3LimitPoint = 300;
        ui.updateBit = 7;
        // A score of 170 against limits 50, 170 and 300 wins two stars. The result text, score
        // bar, high score and bit follow, and the music stops while the click plays. Court1 stays
        // 0 until isLastStage is set before the second call.
        scene.NextStage();
        Assert.Equal("Result score : 170", ui.summaryScore.text);
        Assert.Equal(170, ui.ScoreBar.value);
        Assert.Equal(new[] { true, true, false }, new[] { score.star1, score.star2, score.star3 });
        Assert.Equal(2, score.Stars);
        Assert.Equal(170, game.highScores);
        Assert.Equal("7", ui.bitText.text);
        Assert.Equal(7, PlayerPrefs.GetInt("Bit"));
        Assert.True(sounds[0].source.isPlaying);
        Assert.False(sounds[1].source.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Court1"));
        game.isLastStage = true;
        scene.NextStage();
        Assert.Equal(1, PlayerPrefs.GetInt("Court1"));
    }

    [Fact]
    public void ToMainMenuPanelShowsHidesAndReturnsToTitle()
    {
        ToMainMenuPanel panel = GameObject.Find("ToMainMenuPanel").GetComponent<ToMainMenuPanel>();
        CanvasGroup group = panel.GetComponentInParent<CanvasGroup>();
        Animator animator = panel.GetComponent<Animator>();
        // Setup is expected to leave the panel's canvas group hidden. TriggerPanel shows it, and
        // ResetPanel restores alpha, raycast blocking, the show flag and the rest position.
        Assert.Equal(0, group.alpha);
        panel.TriggerPanel();
        Assert.Equal(1, group.alpha);
        Assert.True(group.blocksRaycasts);
        Assert.True(animator.GetBool("show"));
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        panel.ResetPanel();
        Assert.Equal(0, group.alpha);
        Assert.False(group.blocksRaycasts);
        Assert.False(animator.GetBool("show"));
        Assert.Equal(new Vector3(0, -600, 0), panel.transform.localPosition);

        Queue("Stage1", 1);
        Program.Frames(4);
        score.TotalScore = 120;
        // ToMainMenu zeroes TotalScore at once and fades back to Title in four frames.
        panel.ToMainMenu();
        Assert.Equal(0, score.TotalScore);
        Program.Frames(4);
        Assert.Equal("Title", ActiveScene);
        Assert.Equal(GameManager.GameStates.SETUP_MENU_STATE, game.gameState);
    }

    [Fact]
    public void HolePopupsAreFoldedOnceAndUnknownOnesAddNothing()
    {
        Queue("Stage1", 1);
        Program.Frames(4);
        Transform layout = GameObject.Find("MainUI").transform.GetChild(0).GetChild(0);
        Assert.Same(layout.gameObject, score.ScoreLayoutGroup);
        score.TotalScore = 100;
        // Traced: 100 plus Level 50 plus Coin 20 gives 170, and a second Level popup alone adds 50
        // for 220.
        score.MultipleScoreBonus();
        score.CoinPickupScoreBonus(20);
        Assert.Equal(2, layout.childCount);
        score.ResetMinorScoreUI();
        Assert.Equal(50, score.ActionScorePoint);
        Assert.Equal(20, score.CoinBonusPoint);
        Assert.Equal(0, layout.childCount);
        Assert.Empty(score.EventActions);
        score.UpdateCurrentScore();
        Assert.Equal(100, score.StartScore);
        Assert.Equal(170, score.TotalScore);
        score.MultipleScoreBonus();
        score.ResetMinorScoreUI();
        score.UpdateCurrentScore();
        Assert.Equal(220, score.TotalScore);

        // Once the Level template's type is unknown, its popup adds nothing, and the following
        // coin pickup leaves the object count unchanged.
        score.FirstHitScore.GetComponent<EventProperty>().type = "Unknown";
        score.MultipleScoreBonus();
        int objects = Object.FindObjectsOfType<GameObject>().Length;
        score.CoinPickupScoreBonus(10);
        Assert.Equal(objects, Object.FindObjectsOfType<GameObject>().Length);
        score.ResetMinorScoreUI();
        score.UpdateCurrentScore();
        Assert.Equal(220, score.TotalScore);
    }

    [Fact]
    public void FinishBonusFollowsTheTableAndGivingUpEmptiesActionPoints()
    {
        Queue("Stage1", 1);
        game.stagesSelected[0].Score = -3;
        // A score of -3 gives 300; with 4 the value goes from 300 to 305; with 5 ActionScorePoint
        // empties to 0.
        score.FinishScoreBonus();
        Assert.Equal(300, score.ActionScorePoint);
        game.stagesSelected[0].Score = 4;
        score.FinishScoreBonus();
        Assert.Equal(305, score.ActionScorePoint);
        game.stagesSelected[0].Score = 5;
        score.FinishScoreBonus();
        Assert.Equal(0, score.ActionScorePoint);
    }

    [Fact]
    public void PickedCoinsComeBackOrAreCleared()
    {
        GameObject coin = new GameObject("Coin");
        coin.SetActive(false);
        score.CoinsPicked.Add(coin);
        // ResetCoinsPicked reactivates the picked coins; ClearCoinStock destroys them and empties
        // the list.
        score.ResetCoinsPicked();
        Assert.True(coin.activeSelf);
        score.ClearCoinStock();
        Assert.Null(GameObject.Find("Coin"));
        Assert.Empty(score.CoinsPicked);
    }
}
