/*
 * Plays clip i once through the AudioSource fetched in Awake. An index outside the sounds array
 * throws.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioClip[] sounds; // 0 - подбор, 1 - открытие, 4 - закрытие и выброс
    private AudioSource audioSrc;

    void Awake()
    {
        audioSrc = GetComponent<AudioSource>();
    }

    public void PlaySound(int i)
    {
        audioSrc.PlayOneShot(sounds[i]);
    }
}
