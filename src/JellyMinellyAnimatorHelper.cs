/*
 * Feeds an Animator a scaled real-time clock and the jelly_trapped value as its caged flag every
 * frame. It also sets a speaking flag when the current ink tags name this NPC. Start caches the
 * Animator and OverworldInteractable from the same object, and CheckInteraction reads the tags
 * through that interactable.
 */
using Code.World;
using UnityEngine;

namespace Code.Util
{
    public class JellyMinellyAnimatorHelper : MonoBehaviour
    {
        public float scale = 0.3f;
        public BoolVariable jelly_trapped;

        private Animator _animator;
        private OverworldInteractable _interactable;
        
        private void Start()
        {
            _animator = GetComponent<Animator>();
            _interactable = GetComponent<OverworldInteractable>();
        }
        
        private void Update()
        {
            // Real time ignores Time.timeScale; with scale 0.3, ten seconds after startup gives 3.
            _animator.SetFloat("time", Time.realtimeSinceStartup * scale);
            _animator.SetBool("caged", jelly_trapped.value);
        }

        public void IsTalking(bool talking)
        {
            _animator.SetBool("speaking", talking);
        }

        public void CheckInteraction()
        { 
            bool isTalkingToMe = false;
            var sayTag = _interactable.GetInkManager().GetTags().Find(t => t.StartsWith("say"));
            if (sayTag != null)
            {
                // Split() breaks on whitespace, so "say A B" checks A and B; index 0 is the tag
                // word.
                var split = sayTag.Split();
                for (int i = 1; i < split.Length; i++)
                {
                    if (_interactable.npcName.Equals(split[i]))
                    {
                        isTalkingToMe = true;
                        break;
                    }
                }
            }
            IsTalking(isTalkingToMe);
        }
    }
}
