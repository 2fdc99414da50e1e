using UnityEngine;

public class InternetChecker : MonoBehaviour
{
    // False while the device has no network, so Admanager shows the failure notice
    public bool internetConnectBool;

    // Update is called once per frame
    void Update()
    {
        internetConnectBool = Application.internetReachability != NetworkReachability.NotReachable;
    }
}
