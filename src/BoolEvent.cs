/*
 * Serializable UnityEvent that carries a bool, so listeners can be set in the Inspector.
 */
using UnityEngine.Events;

namespace Code.Util
{
    [System.Serializable]
    public class BoolEvent : UnityEvent<bool>
    {
    }
}
