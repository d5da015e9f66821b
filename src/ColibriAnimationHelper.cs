/*
 * Feeds an Animator a scaled real-time clock every frame and sets its talking flag from the
 * current ink tags. Start caches the Animator and OverworldInteractable from the same object.
 * CheckInteraction reads the tags through the interactable and passes its verdict to IsTalking.
 */
using Code.World;
using UnityEngine;


namespace Code.Util
{
    public class ColibriAnimationHelper : MonoBehaviour
    {
        public float scale = 0.3f;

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
        }

        public void IsTalking(bool talking)
        {
            _animator.SetBool("talking", talking);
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
            // Clears the flag when no say tag names this NPC.
            IsTalking(isTalkingToMe);
        }
    }
}
