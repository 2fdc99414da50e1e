/*
 * Switches the character's reaction animations on through Animator bools and off again half a
 * second later. Any pending timerBoolCheck clears all five bools, so a second reaction fired
 * inside that half second is shortened by the first one's reset.
 */
using UnityEngine;

public class Level3CharAnimController : MonoBehaviour
{
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void VictoryTrigger()
    {
        anim.SetBool("Victory", true);
        // Each call schedules its own reset; earlier scheduled resets still run.
        Invoke("timerBoolCheck", 0.5f);
    }

    public void timerBoolCheck()
    {
        anim.SetBool("Victory", false);
        anim.SetBool("ScoreAbove10", false);
        anim.SetBool("ScoreAbove20", false);
        anim.SetBool("ScoreAbove30", false);
        anim.SetBool("BallMissed", false);
    }

    public void ScoreAbove10Dance()
    {
        anim.SetBool("ScoreAbove10", true);
        Invoke("timerBoolCheck", 0.5f);
    }

    public void ScoreAbove20Dance()
    {
        anim.SetBool("ScoreAbove20", true);
        Invoke("timerBoolCheck", 0.5f);
    }

    public void ScoreAbove30Dance()
    {
        anim.SetBool("ScoreAbove30", true);
        Invoke("timerBoolCheck", 0.5f);
    }

    public void BallMissed()
    {
        anim.SetBool("BallMissed", true);
        Invoke("timerBoolCheck", 0.5f);
    }
}
