/*
 * Attaches one Inspector-assigned sprite to its game object.
 */
using UnityEngine;

public class TrailComponent : MonoBehaviour
{
    public Sprite artwork;
}
