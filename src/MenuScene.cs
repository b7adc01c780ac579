/*
 * Declares the menu states; GameManager's menuFocus field holds one.
 */
using UnityEngine;

public class MenuScene : MonoBehaviour
{
    public enum MenuStates
    {
        LEVEL_SELECT_STATE
    }
}
