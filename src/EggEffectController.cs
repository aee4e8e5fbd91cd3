/*
 * Throws egg-shell pieces with random physics. The gobjEggshell array is split by index: entries 0
 * and 1 are spawned only by the end effect, and entries from 2 up by every hit effect. Each piece
 * is instantiated at the given point under this object and given a random force and Z torque.
 */
using UnityEngine;

namespace Pet
{
    public class EggEffectController : MonoBehaviour
    {
        public GameObject[] gobjEggshell;

        public float forcePowerX = 200f;
        public float forcePowerY = 400f;
        public float forcePowerZ = 250f;
        public float torquePower = 300;

        /// <summary>
        /// 播放結束特效
        /// </summary>
        /// <param name="createPosition">Create position.</param>
        public void PlayEndEffect(Vector3 createPosition)
        {
            // The end effect spawns pieces 0 and 1 once and then runs the hit set five times. With
            // seven entries that is 2 + 5 × 5 = 27 pieces.
            for (int i = 0; i < 2; i++)
            {
                RandomEggshell(i, createPosition);
            }

            for (int i = 0; i < 5; i++)
            {
                PlayHitEffect(createPosition);
            }
        }

        /// <summary>
        /// 播放被敲擊特效
        /// </summary>
        /// <param name="createPosition">Create position.</param>
        public void PlayHitEffect(Vector3 createPosition)
        {
            for (int i = 2; i < gobjEggshell.Length; i++)
            {
                RandomEggshell(i, createPosition);
            }
        }

        void RandomEggshell(int index, Vector3 createPosition)
        {
            float force_x = Random.Range(-forcePowerX, forcePowerX);
            //並不會往下隨機動起來，這樣不好看
            float force_y = Random.Range(-forcePowerY / 2f, forcePowerY);
            float force_z = Random.Range(-forcePowerZ, forcePowerZ);
            float torque = Random.Range(-torquePower, torquePower);
            GameObject gobj = Instantiate(gobjEggshell[index]);
            // Without false, SetParent keeps world placement. The position is then set directly to
            // createPosition.
            gobj.transform.SetParent(transform);
            gobj.transform.position = createPosition;

            Rigidbody rigidbody = gobj.GetComponent<Rigidbody>();
            // Uses the default ForceMode.Force, so these values act over one physics step and are
            // scaled by mass.
            rigidbody.AddForce(new Vector3(force_x, force_y, force_z));
            // Torque is on Z only, so pieces spin in the XY plane.
            rigidbody.AddTorque(new Vector3(0, 0, torque));
        }
    }
}
