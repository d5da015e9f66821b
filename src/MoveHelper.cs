/*
 * Steps the object through an ordered list of targets, one step per matching ink tag.
 * CheckInteraction advances the goal index, and Update then moves and turns the object toward that
 * target each frame.
 */
using System.Linq;
using UnityEngine;

namespace Code.Util
{
    public class MoveHelper : MonoBehaviour
    {
        public InkManagerSo ink;
        public float moveSpeed = 0.2f;
        public float angularMoveSpeed = 5f;
        public Transform[] targets;
        public string tagForMove;

        /// <summary>
        /// -1 means no goal yet, so Update does nothing until the first matching tag.
        /// </summary>
        private int _currentGoal = -1;

        public void CheckInteraction()
        {
            if (ink.GetTags().Any(t => tagForMove.Equals(t.Trim())))
            {
                // Clamped to the last target: with three targets the index goes -1, 0, 1, 2 and
                // stays 2. With no targets, Min(0, -1) keeps it at -1.
                _currentGoal = Mathf.Min(_currentGoal + 1, targets.Length - 1);
                Debug.Log("Move!");
            }
        }

        private void Update()
        {
            if (_currentGoal <= -1) return;

            var currentTarget = targets[_currentGoal];
            var direction = currentTarget.position - transform.position;
            // The cast to Vector2 drops z, so movement stays in the xy plane at moveSpeed units
            // per second.
            var moveVector = (Vector2)(direction.normalized * Time.deltaTime * moveSpeed);
            var distance = Vector3.Distance(transform.position, currentTarget.position);
            // Clamping to the remaining distance stops the object on the target instead of
            // overshooting.
            transform.position += Vector3.ClampMagnitude(moveVector, distance);
            transform.rotation =
                Quaternion.RotateTowards(transform.rotation, currentTarget.rotation, angularMoveSpeed * Time.deltaTime);
        }
    }
}
