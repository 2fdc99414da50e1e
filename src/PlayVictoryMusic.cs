/*
 * Only holds an array of victory music sources; nothing here plays them.
 */
using UnityEngine;

public class PlayVictoryMusic : MonoBehaviour
{
    public AudioSource[] victoryMusic;
}
