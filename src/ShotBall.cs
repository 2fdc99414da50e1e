using UnityEngine;

public class ShotBall : MonoBehaviour
{
    // Set by GoalArea when the ball goes through the hoop, so a ball scores once
    public bool scored;
    // True once the ball has left the court, until it is back in the rack
    public bool leftCourt;

    public void ChangeActive()
    {
        leftCourt = true;
    }

    public void ChangetoFalse()
    {
        leftCourt = false;
    }
}
