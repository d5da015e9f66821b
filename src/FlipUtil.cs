/*
 * Mirrors the object horizontally by negating its local x scale; calling twice restores it.
 */
using UnityEngine;

namespace Code.Util
{
    public class FlipUtil : MonoBehaviour
    {
        public void Flip()
        {
            var scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }
}
