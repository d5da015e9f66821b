/*
 * Builds each helper on a GameObject with an OverworldInteractable and an Animator over an inline
 * story, then reads lines, calls the helper's check method and steps frames before asserting.
 * Engine's behaviour list and Time.time are static, so objects from earlier tests keep getting
 * Update calls and time does not restart at zero.
 */
using System.Reflection;
using Code.Util;
using Code.World;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// The Animator is added after the helper; lookups made in Start still find it, since Start
    /// first runs at the next Engine.Step.
    /// </summary>
    private static (T, Animator, InkManagerSo) Character<T>(string story, string npcName = null) where T : Component, new()
    {
        var character = new GameObject();
        var npc = character.AddComponent<OverworldInteractable>();
        (npc.npcName, npc.ink) = (npcName, new InkManagerSo { inkFile = new TextAsset(story) });
        return (character.AddComponent<T>(), character.AddComponent<Animator>(), npc.ink);
    }

    [Fact]
    public void FlipTwiceRestoresScale()
    {
        var flip = new GameObject().AddComponent<FlipUtil>();
        flip.Flip();
        Assert.Equal(-1, flip.transform.localScale.x);
        flip.Flip();
        Assert.Equal(new Vector3(1, 1, 1), flip.transform.localScale);
    }

    [Fact]
    public void ColibriTalksWhenFirstSayTagNamesIt()
    {
        // The empty line is dropped, giving four lines and then null. Talking is expected only
        // when the first say tag names colibri: A and C talk, B has no tag, and D names colibri
        // only in its second tag.
        var (colibri, animator, ink) = Character<ColibriAnimationHelper>(
            "A # say colibri\n\nB\nC # say jelly colibri\nD # say jelly # say colibri", "colibri");
        Engine.Step(0.1f);
        Assert.Equal(Time.time * 0.3f, animator.GetFloat("time"));
        foreach (var text in "ABCD")
        {
            Assert.Equal(text.ToString(), ink.Continue());
            colibri.CheckInteraction();
            Assert.Equal(text is 'A' or 'C', animator.GetBool("talking"));
        }
        Assert.Null(ink.Continue());
    }

    [Fact]
    public void JellySpeaksWhenNamedAndCageFollowsFlag()
    {
        var (jelly, animator, ink) = Character<JellyMinellyAnimatorHelper>("Help # say jelly", "jelly");
        jelly.jelly_trapped = new BoolVariable { value = true };
        Engine.Step(0.1f);
        Assert.True(animator.GetBool("caged"));
        jelly.jelly_trapped.value = false;
        ink.Continue();
        jelly.CheckInteraction();
        Engine.Step(0.1f);
        Assert.Equal((false, true), (animator.GetBool("caged"), animator.GetBool("speaking")));
        var onTalk = new BoolEvent();
        onTalk.AddListener(jelly.IsTalking);
        onTalk.Invoke(false);
        Assert.False(animator.GetBool("speaking"));
    }

    [Fact]
    public void GreenBloomAndFadeColourFollowTheirFlags()
    {
        var (green, animator, _) = Character<MrGreenAnimatorHelper>("");
        var fade = green.gameObject.AddComponent<ColorFadeUtil>();
        var flag = green.blooming = fade.active = new BoolVariable();
        var got = Color.red;
        (fade.onColorChange = new ColorEvent()).AddListener(color => got = color);
        foreach (var value in new[] { true, false })
        {
            flag.value = value;
            Engine.Step(0.1f);
            // True means bloom with red reported, false means no bloom with white, each after one
            // frame.
            Assert.Equal((value, value ? Color.red : Color.white), (animator.GetBool("bloom"), got));
        }
    }

    [Fact]
    public void MoveTagAdvancesWaypointUpToLast()
    {
        var (move, _, ink) = Character<MoveHelper>("# move\n# other\n# move\n# move");
        var targets = new[] { new GameObject().transform, new GameObject().transform };
        (targets[0].position, targets[0].rotation, targets[1].position) = (new(1, 0, 0), Quaternion.Euler(0, 0, 90), new(1, 1, 0));
        (move.ink, move.targets, move.tagForMove) = (ink, targets, "move");
        void Line(float seconds)
        {
            ink.Continue();
            move.CheckInteraction();
            Engine.Step(seconds);
        }
        Line(0.1f);
        // Starting from the origin and heading for (1, 0, 0), x reaches 0.02 after 0.1 s, which is
        // 0.2 units per second. The angle to the target rotation falls from 90° to 89.5°, which is
        // 5° per second.
        Assert.Equal(0.02f, move.transform.position.x, 5);
        Assert.Equal(89.5f, Quaternion.Angle(move.transform.rotation, targets[0].rotation), 2);
        // The other tag picks no new target, but the remaining 0.98 units at 0.2 per second take
        // 4.9 s, which fits within these 5 s.
        Line(5);
        Assert.Equal(targets[0].position, move.transform.position);
        // The third line's move tag advances to the second target. The fourth finds no later
        // target, and 5 s covers the 1 unit between the two targets.
        Line(0);
        Line(5);
        Assert.Equal(targets[1].position, move.transform.position);
    }

    [Fact]
    public void HeartFadesInTwoSecondsAfterItsTag()
    {
        var (robot, animator, ink) = Character<RobotAnimationHelper>("# youGoHeart2\n# youGoHeart");
        var sprite = robot.spriteRenderer = robot.gameObject.AddComponent<SpriteRenderer>();
        sprite.enabled = false;
        typeof(RobotAnimationHelper).GetField("ink", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(robot, ink);
        Engine.Step(0.1f);
        // The first line's tag only begins with youGoHeart and must leave both off; the exact tag
        // on the second line turns both on.
        foreach (var tagged in new[] { false, true })
        {
            ink.Continue();
            robot.CheckHeart();
            Assert.Equal((tagged, tagged), (animator.GetBool("get_heart"), sprite.enabled));
        }
        // Alpha stays 0 for 1.9 s after the tag. After two more frames, which pass the 2 s mark
        // and total 1.7 s, it reads 0.5.
        Engine.Step(1.9f);
        Assert.Equal(0, sprite.color.a);
        Engine.Step(0.2f);
        Engine.Step(1.5f);
        Assert.Equal(0.5f, sprite.color.a);
    }
}
