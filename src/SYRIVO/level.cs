/*
 * Switches scenes: resetLevel loads the scene with the given build index, replacing the current
 * one.
 */
using UnityEngine;

namespace SYRIVO
{
    public class level : MonoBehaviour
    {
        public virtual void Start()
        {
        }
        public virtual void Update()
        {
        }
        public virtual void resetLevel(int level)
        {
            Application.LoadLevel(level);
        }
    } // class level
} // namespace SYRIVO
