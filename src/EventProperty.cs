/*
 * Tags a score UI object with a category and points, which ScoreManager sums.
 */
using UnityEngine;

public class EventProperty : MonoBehaviour
{
    public string type;
    public string eventName;
    public int score;
}
