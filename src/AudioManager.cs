using UnityEngine;

/// <summary>
/// Gives each Sound its own AudioSource and plays them by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager audioManager;
    public Sound[] sounds;

    private void Awake()
    {
        if (audioManager == null)
        {
            audioManager = this;
        }
        else if (audioManager != this)
        {
            Destroy(gameObject);
        }
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
            s.source.spatialBlend = s.spatialBlend;
        }
    }

    public void Play(Sound sound)
    {
        System.Array.Find(sounds, s => s.name == sound.name).source.Play();
    }

    /// <summary>
    /// Stops the looping sounds, the music; a one-shot such as a click plays on.
    /// </summary>
    public void Stop()
    {
        foreach (Sound s in sounds)
        {
            if (s.loop)
            {
                s.source.Stop();
            }
        }
    }
}
