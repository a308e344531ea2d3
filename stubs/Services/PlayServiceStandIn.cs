// Plain stand-in for the play service that JSUseExample talks to on its own object (not that service):
// a connect request is answered at once with PlayerConnectd; nothing is sent anywhere.
using UnityEngine;

public class PlayServiceStandIn : MonoBehaviour
{
    public void ConnectToPlaySertivce()
    {
        Debug.Log("Play service: connect requested");
        SendMessage("PlayerConnectd");
    }
}
