/*
 * Stands in for Unity's player for one course. BuildScene creates the managers, the fade screen,
 * the score layout and the main-menu panel. Main then drives them frame by frame through a Title
 * fade-in, a fade-out to Stage1, one scored hole, the end-of-stage result and a return to Title.
 * PlayerLoop.Frame calls Awake, Start and Update on the scripts, so the static singletons such as
 * GameManager.gameManager exist only after the first frame.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one course: builds the scene's objects, runs frames of 0.25 s and
/// presses the buttons, printing what the scripts computed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Creation order is also the order in which the stub's frames call Awake, Start and Update.
    /// The tests look for the score layout as the first child of MainUI's first child.
    /// AudioManager's sounds can be assigned after AddComponent because its Awake waits for the
    /// first frame.
    /// </summary>
    public static void BuildScene()
    {
        new GameObject("FadeScreen").AddComponent<CanvasGroup>();
        Transform mainUI = new GameObject("MainUI").transform;
        Transform scoreUI = new GameObject("ScoreUI").transform;
        scoreUI.SetParent(mainUI);
        new GameObject("ScoreLayoutGroup").transform.SetParent(scoreUI);

        GameObject panel = new GameObject("ToMainMenuCanvas");
        panel.AddComponent<CanvasGroup>();
        GameObject toMainMenu = new GameObject("ToMainMenuPanel");
        toMainMenu.transform.SetParent(panel.transform);
        // This is the panel's rest position: the tests expect TriggerPanel to move the panel to
        // Vector3.zero and ResetPanel to bring it back here.
        toMainMenu.transform.localPosition = new Vector3(0, -600, 0);
        toMainMenu.AddComponent<Animator>();
        toMainMenu.AddComponent<ToMainMenuPanel>();

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<SceneController>();
        managers.AddComponent<GameManager>();
        ScoreManager scoreManager = managers.AddComponent<ScoreManager>();
        // These are templates for the hole popups. The tests show a Level popup adding 50 to
        // ActionScorePoint and a Coin popup adding 20 to CoinBonusPoint once ResetMinorScoreUI
        // folds them.
        scoreManager.FirstHitScore = Popup("Level", 50);
        scoreManager.CoinSmallUI = Popup("Coin", 20);
        managers.AddComponent<SaveManager>();
        UIManager uiManager = managers.AddComponent<UIManager>();
        uiManager.summaryScore = new GameObject("SummaryScore").AddComponent<TextMeshProUGUI>();
        uiManager.bitText = new GameObject("BitText").AddComponent<TextMeshProUGUI>();
        uiManager.ScoreBar = new GameObject("ScoreBar").AddComponent<Slider>();
        managers.AddComponent<AudioManager>().sounds = new Sound[]
        {
            new Sound { name = "ButtonClick", volume = 1, pitch = 1 },
            new Sound { name = "Music", volume = 0.5f, pitch = 1, loop = true }
        };
    }

    private static GameObject Popup(string type, int score)
    {
        GameObject popup = new GameObject(type + "Popup");
        EventProperty property = popup.AddComponent<EventProperty>();
        property.type = type;
        property.score = score;
        // The template is inactive, so GameObject.Find skips it and the stub's frames call none of
        // its methods.
        popup.SetActive(false);
        return popup;
    }

    /// <summary>
    /// Each frame advances Time by 0.25 s, so Frames(4) is one second.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Frame(0.25f);
        }
    }

    private static string FadeOut()
    {
        float seconds = 0;
        // The loop steps frames until the active scene's name differs from the one at entry, so a
        // scene change must already be pending. The count includes the frame that made the change,
        // so a change on the fourth frame reports 1 s.
        for (string from = SceneManager.GetActiveScene().name; SceneManager.GetActiveScene().name == from; seconds += 0.25f)
        {
            PlayerLoop.Frame(0.25f);
        }
        return "faded out in " + seconds + " s to " + SceneManager.GetActiveScene().name + " in " + GameManager.gameManager.gameState;
    }

    public static void Main()
    {
        BuildScene();
        SceneManager.LoadScene("Title");
        // A zero-length frame runs every Awake and Start, setting the singletons read below,
        // without advancing the clock.
        PlayerLoop.Frame(0);
        GameManager game = GameManager.gameManager;
        SceneController scene = SceneController.sceneController;
        ScoreManager score = ScoreManager.scoreManager;
        UIManager ui = UIManager.uiManager;
        Sound[] sounds = AudioManager.audioManager.sounds;
        CanvasGroup fade = GameObject.Find("FadeScreen").GetComponent<CanvasGroup>();
        Frames(1);
        Console.WriteLine("Title at 0.25 s: fade alpha " + fade.alpha + ", " + game.gameState + ", score reset " + game.manageScoreReady);
        Frames(4);
        Console.WriteLine("Title at 1.25 s: fade alpha " + fade.alpha + ", gameStart " + scene.gameStart);

        game.stagesSelected.Add(new Stage { CourtIndex = 1 });
        game.MaxCourtIndex = 3;
        game.nextSceneName = "Stage1";
        // These are the same steps as CourseTests.Queue; the tests show the scene changing after
        // four 0.25 s frames.
        scene.fadeSceneState = SceneController.FadeSceneState.LEAVE_SCENE_STATE;
        Console.WriteLine("Court 1 of 3 picked: " + FadeOut() + ", popups under " + score.ScoreLayoutGroup.name);
        game.isLastStage = true;
        score.star1LimitPoint = 50;
        score.star2LimitPoint = 150;
        score.star3LimitPoint = 300;
        // The tests expect NextStage to leave this looping music stopped and the button click
        // playing.
        AudioManager.audioManager.Play(sounds[1]);
        Frames(5);
        Console.WriteLine("Stage1 at 1.25 s: fade alpha " + fade.alpha + ", gameStart " + scene.gameStart);

        score.MultipleScoreBonus();
        score.CoinPickupScoreBonus(20);
        game.stagesSelected[0].Score = -1;
        score.FinishScoreBonus();
        score.ResetMinorScoreUI();
        Console.WriteLine("Hole at one under par: Action " + score.ActionScorePoint + ", Coin " + score.CoinBonusPoint + ", popups left " + score.ScoreLayoutGroup.transform.childCount);
        // StartScore takes the old TotalScore, and TotalScore grows by ActionScorePoint plus
        // CoinBonusPoint; for example, 100 with 50 and 20 gives 170.
        score.UpdateCurrentScore();
        Console.WriteLine("UpdateCurrentScore: Start " + score.StartScore + ", Total " + score.TotalScore + ", Action now " + score.ActionScorePoint);

        // NextStage shows this value in bitText and stores it under the PlayerPrefs key Bit.
        // Because isLastStage was set above, NextStage also marks Court1 complete.
        ui.updateBit = 7;
        scene.NextStage();
        Console.WriteLine("NextStage: \"" + ui.summaryScore.text + "\", " + score.Stars + " stars, bits " + PlayerPrefs.GetInt("Bit") + ", Court1 complete " + PlayerPrefs.GetInt("Court1") + ", click playing " + sounds[0].source.isPlaying + ", music playing " + sounds[1].source.isPlaying);
        Console.WriteLine("Last stage " + FadeOut());

        Frames(2);
        ToMainMenuPanel panel = GameObject.Find("ToMainMenuPanel").GetComponent<ToMainMenuPanel>();
        panel.TriggerPanel();
        panel.ToMainMenu();
        Console.WriteLine("ToMainMenu: Total " + score.TotalScore + ", " + FadeOut());
    }
}
