/*
 * When a tagged ball touches the floor it is marked as no longer in the air. If that ball did not
 * score, GoalArea resets the score and stops the music and confetti.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FloorTrigger : MonoBehaviour
{


    private GoalArea ga;

    // Start is called before the first frame update
    void Start()
    {
        ga = FindObjectOfType<GoalArea>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "bBall")
        {
            other.GetComponent<Destroy>().inAir = false;
            ShotBall sb = other.gameObject.GetComponent<ShotBall>();
            // Level 3 uses GoalArea's single-character variant to stop music and confetti.
            if(SceneManager.GetActiveScene().name == "Level 3")
            {
                if (!sb.scored)
                {
                    ga.ScoreReset();
                    ga.DeactivateMusicAndConfettiSingleCharacterScenes();
                }
            }
            else
            {
                if (!sb.scored)
                {
                    ga.ScoreReset();
                    ga.DeactivateMusicAndConfetti();
                }
            }
        }
    }
}
