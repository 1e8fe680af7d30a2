using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine with the example's scene list and builders, and drives the
// game through frames of 1/30 s, key presses and clicks.
public abstract class GameTest
{
    protected GameTest()
    {
        StandIn.Reset();
        Program.Setup();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) {
            StandIn.Frame(1 / 30f);
        }
    }

    protected static void Wait(float seconds) => Frames((int)Math.Ceiling(seconds * 30) + 1);

    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Frames(2);
    }

    // Clicks the middle of the last pass's button with that background, then shows the next pass.
    protected static void Tap(string background)
    {
        Rect r = StandIn.buttons.First(b => b.background == background).rect;
        StandIn.Click(r.x + r.width / 2, r.y + r.height / 2);
        Frames(2);
    }

    protected static void Key(KeyCode key)
    {
        StandIn.Press(key);
        Frames(2);
    }

    protected static int Count(string line) => StandIn.log.Count(l => l == line);
}
