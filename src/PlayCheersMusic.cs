/*
 * Plays one of four crowd cheer sources, drawing again until the index differs from the first
 * random draw.
 */
using UnityEngine;

public class PlayCheersMusic : MonoBehaviour
{
    public AudioSource[] crownCheers;

    bool playAudio = false;

    public void PlayCheersAudioClip()
    {
        int tmp;
        int cheers = Random.Range(0, 4);
        for (tmp = cheers; cheers == tmp; cheers = Random.Range(0, 4)) ;
        crownCheers[cheers].Play();
    }
}
