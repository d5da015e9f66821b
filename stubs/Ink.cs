// Stand-in for the ink runtime: a story line a text line, each '#' starting a tag.
using System.Collections.Generic;
using System.Linq;

namespace Ink.Runtime;

public class Story
{
    private readonly Queue<string> _lines;

    public Story(string text) => _lines = new(text.Split('\n').Where(l => l.Trim() != ""));

    public bool canContinue => _lines.Count > 0;
    public List<string> currentTags { get; private set; } = new();

    public string Continue()
    {
        var parts = _lines.Dequeue().Split('#');
        currentTags = parts.Skip(1).Select(t => t.Trim()).ToList();
        return parts[0].Trim();
    }
}
