using UnityEngine;

public class Shooter : MonoBehaviour
{
    // Set by Timer.StartGame: no ball is thrown before the round starts
    public bool startGame;
    // The rack, hidden when the time or the balls run out
    public GameObject basketBalls;
    // The balls in the rack, switched off until thrown
    public GameObject[] balls;
    public float throwForce;

    // Update is called once per frame
    void Update()
    {
        if (startGame == true && basketBalls.activeSelf == true && Input.GetMouseButtonDown(0))
        {
            foreach (GameObject ball in balls)
            {
                if (ball.activeSelf == false)
                {
                    ball.transform.position = transform.position;
                    // Destroy.OnEnable makes the ball physical again
                    ball.SetActive(true);
                    ball.GetComponent<Rigidbody>().velocity = transform.forward * throwForce;
                    break;
                }
            }
        }
    }
}
