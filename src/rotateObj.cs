/*
 * Spins the object about the world y axis without end, one full turn every rotateSpeed seconds at
 * constant speed, using iTween.
 */
using System;

[Serializable]
public class rotateObj : UnityEngine.MonoBehaviour
{
    public float rotateSpeed;

    public virtual void Start()
    {
        iTween.RotateBy(this.gameObject, iTween.Hash(new object[]
            {
                "y", 1,
                "time", this.rotateSpeed, "looptype", iTween.LoopType.loop, "easeType",
                iTween.EaseType.linear, "space", "world"
            }));
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Starts the same spin again on a restartRotate message, the message pointsCollect sends to
    /// its island mesh.
    /// </summary>
    public virtual void restartRotate()
    {
        iTween.RotateBy(this.gameObject, iTween.Hash(new object[]
            {
                "y", 1, "time", this.rotateSpeed, "looptype",
                iTween.LoopType.loop, "easeType", iTween.EaseType.linear, "space", "world"
            }));
    }

    public void Main()
    {
    }
}
