using UnityEngine;
using UnityEngine.UI;

/// <summary>Plays the player's part in the round scene: a flick on the body, then the frames until the round resets or ends.</summary>
public static class Round
{
    public enum Outcome { Missed, Reset, GameOver, StillRunning }

    /// <summary>The thrower: the first script on Main Camera, as RoundScene puts it there.</summary>
    public static Behaviour Thrower => (Behaviour)GameObject.Find("Main Camera").GetComponents<MonoBehaviour>()[0];
    public static bool GameIsOver => GameObject.Find("NewGameOverCanvas").GetComponent<Canvas>().enabled;
    public static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>The pixel where a world point shows through the main camera.</summary>
    public static Vector2 PixelOf(Vector3 point)
    {
        Transform cam = Camera.main.transform;
        Vector3 local = Quaternion.Inverse(cam.rotation) * (point - cam.position);
        float h = Mathf.Sin(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float aspect = Screen.width / (float)Screen.height;
        return new Vector2((local.x / local.z / (h * aspect) + 1) / 2 * Screen.width, (local.y / local.z / h + 1) / 2 * Screen.height);
    }

    /// <summary>Presses at a pixel, then swipes by (dx, dy) over six frames, the finger leaving the screen on the last.</summary>
    public static void Swipe(Vector2 from, float dx, float dy)
    {
        EngineHost.Pointer(from.x, from.y, true);
        EngineHost.Step();
        for (int i = 1; i <= 6; i++)
        {
            EngineHost.Pointer(from.x + dx * i / 6, from.y + dy * i / 6, i < 6);
            EngineHost.Step();
        }
    }

    /// <summary>A flick on the buddy's body, then the frames until the player is reset or the game is over.</summary>
    public static Outcome Flick(float dx, float dy, float maxSeconds = 20)
    {
        Swipe(PixelOf(GameObject.Find("Body_jnt").transform.position), dx, dy);
        if (Thrower.enabled) return Outcome.Missed;
        for (float t = 0; t < maxSeconds; t += EngineHost.FrameTime)
        {
            EngineHost.Step();
            if (GameIsOver) return Outcome.GameOver;
            if (Thrower.enabled) return Outcome.Reset;
        }
        return Outcome.StillRunning;
    }

    /// <summary>What the game-over menu's replay does: a new buddy, the points cleared, the menu put back.</summary>
    public static void Replay()
    {
        GameObject.Find("NewGameOverCanvas").GetComponent<Canvas>().enabled = false;
        GameObject.Find("Script_Controller").SendMessage("resetMenu1");
        GameObject.Find("PointsCollect").SendMessage("resetPoints");
        GameObject.Find("Main Camera").SendMessage("resetPlayerGameOver");
    }
}
