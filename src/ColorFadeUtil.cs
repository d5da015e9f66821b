/*
 * Each frame sends either start or end through onColorChange, chosen by active, with no blending
 * between them.
 */
using UnityEngine;

namespace Code.Util
{
    public class ColorFadeUtil : MonoBehaviour
    {
        public Color start = Color.white;
        public Color end = Color.red;
        public ColorEvent onColorChange;
        public BoolVariable active;

        public void Update()
        {
            onColorChange.Invoke(active.value ? end : start);
        }
    }
}
