/*
 * Awake publishes the component as the static Instance, through which callers play
 * buttonClickSound's clip.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource buttonClickSound;

    void Awake()
    {
        Instance = this;
    }

    public void PlayButtonClickSound()
    {
        buttonClickSound.Play();
    }
}
