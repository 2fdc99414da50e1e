using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainSceneMusicPlayer : MonoBehaviour
{
    public AudioSource[] music;
    public int i;

    // Start is called before the first frame update
    void Start()
    {
        if(music[0].gameObject.activeSelf == false)
        {
            music[0].gameObject.SetActive(true);
            music[0].Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A stopped or paused track counts as finished. i wraps from 8 back to 0, so music needs
        // eight sources.
        if (music[i].isPlaying == false)
        {
            music[i].gameObject.SetActive(false);
            i++;
            if(i == 8)
            {
                i = 0;
            }
            music[i].gameObject.SetActive(true);
            music[i].Play();

        }
    }
}
