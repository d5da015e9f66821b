/*
 * When the ink tags include youGoHeart, sets the Animator's get_heart flag and starts a coroutine
 * that fades in a sprite.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Code.Util
{
    public class RobotAnimationHelper : MonoBehaviour
    {
        private Animator _animator;
        [SerializeField] private InkManagerSo ink;
        public SpriteRenderer spriteRenderer;

        private void Start()
        {
            _animator = GetComponent<Animator>();
        }

        public void CheckHeart()
        {
            if (ink.GetTags().Any(t => "youGoHeart".Equals(t)))
            {
                _animator.SetBool("get_heart", true);
                StartCoroutine(FadeEnd());
            }
        }
        
        /// <summary>
        /// Shows the sprite fully transparent, waits two seconds of scaled time, then raises alpha
        /// from 0 to 1 over three seconds.
        /// </summary>
        IEnumerator FadeEnd ()
        {
            spriteRenderer.enabled = true;
            var time = 3;
            spriteRenderer.color = new Color(1,1,1, 0);
            yield return new WaitForSeconds(2);
            float t = 0f;
            while(t < 1)
            {
                spriteRenderer.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, t));
                yield return null; // wait for next frame
                // Dividing by time makes t reach 1 after three seconds whatever the frame rate.
                t += Time.deltaTime / time;
            }
            // Sets alpha to exactly 1, because the loop ends with t just past 1 and never draws
            // that frame.
            spriteRenderer.color = Color.white;
        }
    }
}
