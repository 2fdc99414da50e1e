/*
 * Plays a splash effect and sound at the ball's position when a tagged ball enters. Each particle
 * system pairs with the audio source at the same index, and the first slot whose particles and
 * audio are both idle is used.
 */
using UnityEngine;

public class WaterSplashTrigger : MonoBehaviour
{


    public ParticleSystem[] waterSplash;
    public AudioSource[] waterSplashAudio;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "bBall")
        {
            for (int i = 0; i < waterSplash.Length; i++)
            {
               
                if (waterSplash[i].isPlaying == true || waterSplashAudio[i].isPlaying == true)
                {
                    
                    // Busy slots are skipped until the last one. If every slot is busy, i becomes
                    // Length, and subtracting a value from 1 to Length picks a random slot to
                    // restart; with Length 3 that gives 2, 1 or 0.
                    if (i < waterSplash.Length - 1)
                    {
                        continue;
                    }
                    i++;
                    if (i >= waterSplash.Length)
                    {
                        i -= Random.Range(1, waterSplash.Length + 1);
                    }

                    waterSplash[i].transform.position = other.transform.position;
                    waterSplash[i].Play();
                    waterSplashAudio[i].Play();
                    i = (Random.Range(0, waterSplash.Length));
                    break;
                }
                else
                {
                    waterSplash[i].transform.position = other.transform.position;
                    waterSplash[i].Play();
                    waterSplashAudio[i].Play();
                    break;
                }
            }


        }


    }

}
