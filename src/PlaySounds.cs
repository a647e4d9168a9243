using UnityEngine;

/// <summary>
/// Holds the game's sounds by index; sound 0 is the looping music.
/// </summary>
public class PlaySounds : MonoBehaviour
{
    public AudioSource[] sounds;

    public void PustiZvuk(int i)
    {
        sounds[i].Play();
    }

    public void ZustaviZvuk(int i)
    {
        sounds[i].Stop();
    }
}
