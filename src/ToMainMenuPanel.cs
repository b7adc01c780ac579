/*
 * Shows and hides a return-to-menu panel. TriggerPanel makes the parent CanvasGroup visible and
 * clickable, sets the animator's show flag and centres the panel. ResetPanel undoes each step and
 * restores the position saved in Start. ToMainMenu clears the score and asks SceneController for a
 * faded return to Title.
 */
using UnityEngine;

public class ToMainMenuPanel : MonoBehaviour
{
    private Vector3 defaultPosition;
    private Animator animator;
    private CanvasGroup canvasGroup;

    // Start is called before the first frame update
    void Start()
    {
        defaultPosition = transform.GetComponent<RectTransform>().localPosition;
        animator = GetComponent<Animator>();
        // GetComponentInParent checks this object first, so a CanvasGroup here takes precedence.
        canvasGroup = GetComponentInParent<CanvasGroup>();
        canvasGroup.alpha = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TriggerPanel()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        animator.SetBool("show", true);
        transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
    }

    public void ResetPanel()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        animator.SetBool("show", false);
        transform.GetComponent<RectTransform>().localPosition = defaultPosition;
    }

    public void ToMainMenu()
    {
        ScoreManager.scoreManager.ResetMainScore();
        SceneController.sceneController.ReturnToTitle();
    }
}
