using System.Collections.Generic;
using Ink.Runtime;
using UnityEngine;

namespace Code.Util
{
    public class InkManagerSo : ScriptableObject
    {
        public TextAsset inkFile;

        private Story _story;

        private Story Story => _story ??= new Story(inkFile.text);

        // The next line's text, or null once the story has ended.
        public string Continue()
        {
            return Story.canContinue ? Story.Continue() : null;
        }

        public List<string> GetTags()
        {
            return Story.currentTags;
        }
    }
}
