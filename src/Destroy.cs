/*
 * Returns a ball to rest after a delay. invokeDeactivation schedules Deactivate after time
 * seconds, and Deactivate freezes the rigidbody, moves the ball back under realParent, clears
 * ShotBall's state and finally disables the object.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float time;
    public GameObject realParent;
    public bool inAir;

  

    private void OnEnable()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        // Re-enabling cancels a deactivation still pending from an earlier shot.
        if (IsInvoking("Deactivate"))
        {
            CancelInvokeOfDeactivation();
        }
       
    }

    public void invokeDeactivation()
    {
        Invoke("Deactivate", time);
    }

    public void CancelInvokeOfDeactivation()
    {
        CancelInvoke("Deactivate");
    }

    public void Deactivate()
    {
        ShotBall sb = GetComponent<ShotBall>();
        GetComponent<Rigidbody>().isKinematic = true;
        gameObject.transform.parent = realParent.transform;
        sb.ChangetoFalse();
        sb.scored = false;
        inAir = false;
        this.gameObject.SetActive(false);
    }
}
