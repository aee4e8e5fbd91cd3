using System;
using UnityEngine;

namespace Pet.Effect
{
    public class TrailMoveEffect : MonoBehaviour
    {
        public Vector3 targetPosition;
        public float speed = 15f;
        public AnimationCurve curve;
        public float height = -30;
        private float totalDistance;

        public GameObject[] gobjDisables;
        public float destroyDelayTime = .5f;
        bool isEnd;

        public Action onMoveEnd;

        void Start()
        {
            // Measured once from the start point, so ratio runs from 0 to 1 along the path in x
            // and y.
            totalDistance = Vector2.Distance(transform.position, targetPosition);
        }

        void Update()
        {
            if (isEnd)
            {
                return;
            }

            //Move toward the target at speed * the time since the last frame
            Vector3 newPosition = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

            //Calculate the distance between the current position and the target
            float distance = Vector2.Distance(transform.position, targetPosition);

            //Find the ratio of the travelled distance to the totalDistance
            float ratio = 1 - (distance / totalDistance);

            //Evaluate the curve, (it must be between 0 and 1)
            newPosition.z = curve.Evaluate(ratio) * height;

            //Translate
            transform.position = newPosition;		

            // MoveTowards lands exactly on the target, so this equality is reached once the coin
            // arrives.
            if(transform.position == targetPosition)
            {
                foreach (var gobjDisable in gobjDisables)
                {
                    gobjDisable.SetActive(false);
                }

                if (onMoveEnd != null)
                {
                    onMoveEnd();
                }

                // The flag keeps the callback from firing again during the destroy delay.
                isEnd = true;

                Invoke("DelayDestroy", destroyDelayTime);
            }
        }

        void DelayDestroy()
        {
            Destroy(gameObject);
        }
    }
}
