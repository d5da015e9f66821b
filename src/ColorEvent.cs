/*
 * Serializable UnityEvent that carries a Color, so listeners can be set in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Code.Util
{
    [System.Serializable]
    public class ColorEvent : UnityEvent<Color>
    {
    }
}
