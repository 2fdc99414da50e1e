using UnityEngine;

public class GoalArea : MonoBehaviour
{
    // Baskets in a row since the last miss
    public int score;
    public ParticleSystem[] confetti;
    // The level's characters: their controllers share no type, so they get messages
    public GameObject[] characters;

    private PlayCheersMusic cheers;
    private PlayVictoryMusic victory;

    // Start is called before the first frame update
    void Start()
    {
        cheers = FindObjectOfType<PlayCheersMusic>();
        victory = FindObjectOfType<PlayVictoryMusic>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "bBall")
        {
            ShotBall sb = other.GetComponent<ShotBall>();
            if (!sb.scored)
            {
                sb.scored = true;
                score = score + 1;
                cheers.PlayCheersAudioClip();
                victory.victoryMusic[Random.Range(0, victory.victoryMusic.Length)].Play();
                foreach (ParticleSystem ps in confetti)
                {
                    ps.Play();
                }
                foreach (GameObject character in characters)
                {
                    character.SendMessage(Dance());
                }
            }
        }
    }

    // The bigger the streak, the bigger the dance
    private string Dance()
    {
        if (score > 30)
        {
            return "ScoreAbove30Dance";
        }
        if (score > 20)
        {
            return "ScoreAbove20Dance";
        }
        if (score > 10)
        {
            return "ScoreAbove10Dance";
        }
        return "VictoryTrigger";
    }

    public void ScoreReset()
    {
        score = 0;
    }

    public void DeactivateMusicAndConfetti()
    {
        DeactivateMusicAndConfettiSingleCharacterScenes();
        foreach (GameObject character in characters)
        {
            character.SendMessage("BallMissed");
        }
    }

    // FloorTrigger's miss for Level 3, whose one character doesn't play BallMissed
    public void DeactivateMusicAndConfettiSingleCharacterScenes()
    {
        foreach (AudioSource music in victory.victoryMusic)
        {
            music.Stop();
        }
        foreach (ParticleSystem ps in confetti)
        {
            ps.Stop();
        }
    }
}
