/*
 * Plays a story file through the character helpers and prints their state after each line. Each
 * character is its own GameObject with an Animator, an OverworldInteractable and one helper, and
 * all of them share one InkManagerSo, so they see the same current tags. For each line, the check
 * methods run, ten frames pass and one row is printed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Code.Util;
using Code.World;
using UnityEngine;

var ink = new InkManagerSo { inkFile = new TextAsset(File.ReadAllText(args[0])) };
// True when the name appears among the arguments after the story file: with args story.txt trapped
// active, trapped and active start true and blooming starts false.
BoolVariable Flag(string name) => new() { value = args.Skip(1).Contains(name) };

T Character<T>(string npcName = null) where T : Component, new()
{
    var character = new GameObject();
    character.AddComponent<Animator>();
    var npc = character.AddComponent<OverworldInteractable>();
    (npc.npcName, npc.ink) = (npcName, ink);
    return character.AddComponent<T>();
}

var (colibri, jelly) = (Character<ColibriAnimationHelper>("colibri"), Character<JellyMinellyAnimatorHelper>("jelly"));
var (green, robot, mover, fade) = (Character<MrGreenAnimatorHelper>(), Character<RobotAnimationHelper>(), Character<MoveHelper>(), Character<ColorFadeUtil>());
var (heart, faded) = (robot.spriteRenderer = robot.gameObject.AddComponent<SpriteRenderer>(), fade.gameObject.AddComponent<SpriteRenderer>());
heart.enabled = false;
// The robot's ink field is not public, so reflection gives it the same shared manager that the
// other characters use.
typeof(RobotAnimationHelper).GetField("ink", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(robot, ink);
(mover.ink, mover.tagForMove, mover.targets) = (ink, "move", new[] { new GameObject().transform, new GameObject().transform });
(mover.targets[0].position, mover.targets[1].position) = (new(0.2f, 0, 0), new(0.2f, 0.2f, 0));
(jelly.jelly_trapped, green.blooming, fade.active, fade.onColorChange) = (Flag("trapped"), Flag("blooming"), Flag("active"), new());
fade.onColorChange.AddListener(color => faded.color = color);

// This first frame runs every behaviour's Start before any line is read.
Engine.Step(0.1f);
mover.gameObject.AddComponent<FlipUtil>().Flip();
for (var line = ink.Continue(); line != null; line = ink.Continue())
{
    colibri.CheckInteraction();
    jelly.CheckInteraction();
    mover.CheckInteraction();
    robot.CheckHeart();
    // Gives one second of game time per line, as ten 0.1 s frames.
    for (var i = 0; i < 10; i++) Engine.Step(0.1f);
    bool Is(Component component, string name) => component.GetComponent<Animator>().GetBool(name);
    Console.WriteLine($"{line,-24}| talking {Is(colibri, "talking")} | speaking {Is(jelly, "speaking")}, caged {Is(jelly, "caged")}" +
                      $" | bloom {Is(green, "bloom")} | at {mover.transform.position}, x scale {mover.transform.localScale.x}" +
                      $" | get_heart {Is(robot, "get_heart")}, alpha {heart.color.a:0.00} | {faded.color}");
}
