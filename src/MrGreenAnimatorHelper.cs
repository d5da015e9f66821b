/*
 * Copies the blooming value into the Animator's bloom flag every frame, after Start caches the
 * Animator.
 */
using UnityEngine;

namespace Code.Util
{
    public class MrGreenAnimatorHelper : MonoBehaviour
    {
        public BoolVariable blooming;
        
        private Animator _animator;
        
        private void Start()
        {
            _animator = GetComponent<Animator>();
        }

        public void Update()
        {
            _animator.SetBool("bloom", blooming.value);
        }
    }
}
