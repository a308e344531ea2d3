/*
 * Draws a Connect button whose click asks scripts on this GameObject to connect, and logs player
 * connect and disconnect events.
 */
using UnityEngine;

public class JSUseExample : MonoBehaviour
{
    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(10, 70, 200, 70), "Connect"))
        {
            gameObject.SendMessage("ConnectToPlaySertivce");
        } // if
    }
    public virtual void PlayerConnectd()
    {
        Debug.Log("Player Connected Event received");
    }
    public virtual void PlayerDisconected()
    {
        Debug.Log("Player Disconected Event received");
    }
} // class JSUseExample
