/*
 * A ScriptableObject holding one bool, so several components can share one flag.
 */
using UnityEngine;

namespace Code.Util
{
    public class BoolVariable : ScriptableObject
    {
        public bool value;
    }
}
