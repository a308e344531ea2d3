/*
 * Message handlers that change this object's scale and position, the global time scale and the
 * global gravity.
 */
using System;

[Serializable]
public class scaleIsland : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void adjustScale(string thisScale)
    {
        // The string is parsed once per axis, so "0.5" gives a uniform scale of 0.5.
        this.transform.localScale = new UnityEngine.Vector3(UnityScript.Lang.UnityBuiltins.parseFloat(thisScale), UnityScript.Lang.UnityBuiltins.parseFloat(thisScale), UnityScript.Lang.UnityBuiltins.parseFloat(thisScale));
    }

    public virtual void adjustTimeScale(string thisTime)
    {
        // Time.timeScale is global, so this speeds up or slows every time-scaled update, and 0
        // stops them.
        UnityEngine.Time.timeScale = UnityScript.Lang.UnityBuiltins.parseFloat(thisTime);
    }

    public virtual void adjustPlacement(float Pos)
    {
        UnityEngine.Vector3 position = this.transform.position;
        position.z = Pos;
        this.transform.position = position;
    }

    public virtual void adjustGravity(float Grav)
    {
        // Physics.gravity is shared by the whole scene. Only its y part is replaced, so the x and
        // z parts keep their values.
        UnityEngine.Vector3 gravity = UnityEngine.Physics.gravity;
        gravity.y = Grav;
        UnityEngine.Physics.gravity = gravity;
    }

    public virtual void adjustPlacementY(float PosY)
    {
        UnityEngine.Vector3 position = this.transform.position;
        position.y = PosY;
        this.transform.position = position;
    }

    public void Main()
    {
    }
}
