/*
 * Holds a name and an InkManagerSo for its GameObject; GetInkManager returns that manager
 * unchanged.
 */
using Code.Util;
using UnityEngine;

namespace Code.World
{
    public class OverworldInteractable : MonoBehaviour
    {
        public string npcName;
        public InkManagerSo ink;

        public InkManagerSo GetInkManager()
        {
            return ink;
        }
    }
}
