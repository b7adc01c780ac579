/*
 * Holds the Inspector-editable settings for one named sound; source holds a runtime AudioSource
 * and is hidden there.
 */
using UnityEngine;

[System.Serializable]
public class Sound 
{
    public string name = string.Empty;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    [Range(0.1f, 3f)]
    public float pitch;
    public bool loop;
    [Range(0f, 1f)]
    public float spatialBlend;
    public bool fadeIn;
    public bool fadeOut;
    public float timeDelay;

    [HideInInspector]
    public AudioSource source;

}
