using UnityEngine;


// This Checks if the ball hits an Object and plays the associated sound
public class PlayAudio : MonoBehaviour
{
	public AudioSource clip;

	/// <summary>
	/// Plays on any collision except with objects tagged "Stage".
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag != "Stage")
        {
			clip.Play();
		}
	}
}
