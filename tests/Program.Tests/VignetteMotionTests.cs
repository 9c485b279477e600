/*
 * Drives small scene behaviours through the SceneTest clock and checks their motion, spawning and
 * animator triggers. Each test builds its objects in code, advances time with Frames or Seconds,
 * and reads back transforms, renderer offsets and each Animator's TriggerHistory. Several
 * behaviours draw random values, so their assertions use ranges that should hold whichever values
 * are drawn. A Frames(1) right after setup lets each behaviour take its first frame before the
 * real checks begin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The egg drop, whack-a-mole, lightning, the simple mover, the random timed trigger and the swim
// direction.
public class VignetteMotionTests : SceneTest
{
    [Fact]
    public void SpawnTurtleEventPutsACopyUnderTheSpawnTransformForItsLifetime()
    {
        GameObject turtle = Prefab("Turtle");
        // The prefab's local offset should carry into the copy, so the clone under the nest at x 5
        // is expected at world (5, 1).
        turtle.transform.localPosition = new Vector3(0f, 1f, 0f);
        GameObject nest = new GameObject("Nest");
        nest.transform.position = new Vector3(5f, 0f, 0f);
        GameObject dodo = new GameObject("Dodo");
        IAM3_EggDrop_Brain brain = dodo.AddComponent<IAM3_EggDrop_Brain>();
        brain.spawnObject = turtle;
        brain.spawnTransform = nest.transform;
        brain.spawnDestroyTime = 2f;

        // Here the spawn is started by the method named like an animation event, not by an
        // animator clip.
        dodo.SendMessage("SpawnTurtle", new AnimationEvent(), SendMessageOptions.DontRequireReceiver);

        GameObject copy = nest.transform.GetChild(0).gameObject;
        Assert.Equal("Turtle(Clone)", copy.name);
        Assert.Equal(5f, copy.transform.position.x, 4);
        Assert.Equal(1f, copy.transform.position.y, 4);
        // The 2 s lifetime is bracketed: the copy still exists at 1.9 s and is gone by 2.1 s,
        // which Unity's null comparison detects on destroyed objects.
        Seconds(1.9f);
        Assert.True(copy != null);
        Seconds(0.2f);
        Assert.True(copy == null);
    }

    [Fact]
    public void EddiePopsUpAfterEachRandomDelayAtARandomNamedSpawnPoint()
    {
        for (int i = 0; i < 2; ++i)
        {
            // The holes sit at x 1 and 2, turned 0° and 90° about z, so each hole can be told
            // apart by its x value alone.
            GameObject hole = new GameObject("Hole" + i);
            hole.transform.localPosition = new Vector3(i + 1f, 0f, 0f);
            hole.transform.localRotation = Quaternion.Euler(0f, 0f, 90f * i);
        }
        GameObject eddie = new GameObject("Eddie");
        Animator animator = eddie.AddComponent<Animator>();
        IAM3_Eddie_WackAMole_Brain brain = eddie.AddComponent<IAM3_Eddie_WackAMole_Brain>();
        brain.spawnGameObjectNames = new[] { "Hole0", "Hole1" };
        brain.delay = new Vector2(0.5f, 1f);
        Frames(1);

        float lastPop = Time.time;
        HashSet<float> holes = new HashSet<float>();
        for (int frame = 0; frame < 3600; ++frame)
        {
            // A pop is detected as a change in the trigger count across one frame.
            int pops = animator.TriggerHistory.Count;
            Frames(1);
            if (animator.TriggerHistory.Count == pops)
                continue;
            // The gap between pops must fall within the 0.5 to 1 s delay, plus two frames of slack
            // for when the frame step catches the pop.
            Assert.InRange(Time.time - lastPop, 0.5f, 1f + 2 * kFrame);
            lastPop = Time.time;
            float x = eddie.transform.localPosition.x;
            holes.Add(x);
            // Eddie copies the hole's rotation as well: at x 2 the expected z angle is 90 * (2 -
            // 1) = 90.
            Assert.Equal(90f * (x - 1f), eddie.transform.localEulerAngles.z, 2);
        }
        Assert.Equal(new float[] { 1f, 2f }, holes.OrderBy(x => x));
        // Over 3600 frames both holes and all three pop-up triggers should turn up, and no other
        // trigger.
        Assert.Equal(new[] { "PopUp00", "PopUp01", "PopUp02" }, animator.TriggerHistory.Distinct().OrderBy(t => t));
    }

    [Fact]
    public void LightningCrossesTheCircleRescalesAndScrollsItsTextureEveryTwentiethOfASecond()
    {
        GameObject bolt = new GameObject("Bolt");
        Animator animator = bolt.AddComponent<Animator>();
        GameObject flash = new GameObject("Flash");
        flash.transform.SetParent(bolt.transform, false);
        Renderer renderer = flash.AddComponent<Renderer>();
        IAM3_Lightning lightning = flash.AddComponent<IAM3_Lightning>();
        lightning.Brightness = 0.7f;
        lightning.VOffsetDelta = 0.3f;
        Frames(1);

        // The parent bolt starts on a circle of radius 0.27 to 0.3, and its direction is kept so
        // later positions can be projected onto it.
        Vector3 start = bolt.transform.localPosition;
        Vector3 along = start / start.magnitude;
        Assert.InRange(start.magnitude, 0.27f, 0.3f);
        Assert.InRange(animator.speed, 0.8f, 1.2f);
        Assert.InRange(bolt.transform.localScale.x, 0.3f, 0.65f);
        float farthest = 0f;
        float largest = 0f;
        int scrolls = 0;
        Vector2 offset = renderer.material.mainTextureOffset;
        for (int frame = 0; frame < 180; ++frame)
        {
            Frames(1);
            Vector3 position = bolt.transform.localPosition;
            Assert.InRange(position.magnitude, 0f, 0.3001f);
            // farthest starts at 0 and keeps the most negative projection, so a value below -0.29
            // means the bolt reached the far side of the circle.
            farthest = System.Math.Min(farthest, Vector3.Dot(position, along));
            largest = System.Math.Max(largest, bolt.transform.localScale.x);
            Vector2 next = renderer.material.mainTextureOffset;
            if (next.y != offset.y)
                ++scrolls;
            // The texture x offset holds the Brightness value, while y scrolls and wraps within 0
            // to 1.
            Assert.Equal(0.7f, next.x);
            Assert.InRange(next.y, 0f, 1f);
            offset = next;
        }
        Assert.True(farthest < -0.29f);
        Assert.InRange(largest, 1f, 1.1f);
        // The title's twentieth-of-a-second cadence, over 180 frames, comes to roughly one scroll
        // every third frame, so 55 to 60 changes are accepted.
        Assert.InRange(scrolls, 55, 60);
        Seconds(30f);
        Assert.NotEmpty(animator.TriggerHistory);
        Assert.Empty(animator.TriggerHistory.Except(new[] { "fluctuate1", "fluctuate2", "fluctuate3" }));
    }

    [Fact]
    public void MoverRunsForwardAtItsSpeedOnceToldAndTimedTriggersFireByWeightAfterTheirDelay()
    {
        GameObject mover = new GameObject("Mover");
        // A 90° yaw points the mover's forward along world +x.
        mover.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        mover.AddComponent<IAM3_SimpleMover>().speed = 2f;
        // Every trigger waits 1 to 2 s, and the weights 0, 1 and 3 give an expected 0, 25 and 75
        // fires among the 100 critters.
        AnimTimeTrigger Trigger(string name, float weight) => new AnimTimeTrigger { m_trigger = name, m_delay = new Vector2(1f, 2f), m_propWeight = weight };
        MulitDimensionalAnimTimeTrigger[] categories = { new MulitDimensionalAnimTimeTrigger { m_triggers = new[] { Trigger("Never", 0f), Trigger("Rare", 1f), Trigger("Common", 3f) } } };
        List<Animator> animators = new List<Animator>();
        for (int i = 0; i < 100; ++i)
        {
            GameObject critter = new GameObject("Critter");
            animators.Add(critter.AddComponent<Animator>());
            critter.AddComponent<IAM3_SimpleRandomTimeTrigger>().m_triggerCategory = categories;
        }

        // At 0.95 s no delay has run out yet, and the mover has not moved because Run has not been
        // sent.
        Seconds(0.95f);
        Assert.Equal(0f, mover.transform.position.magnitude);
        Assert.All(animators, a => Assert.Empty(a.TriggerHistory));
        mover.SendMessage("Run", null, SendMessageOptions.DontRequireReceiver);
        Seconds(1.1f);

        // 2 units/s for 1.1 s gives 2.2 along x.
        Assert.Equal(2.2f, mover.transform.position.x, 3);
        Assert.Equal(0f, mover.transform.position.z, 3);
        List<string> fired = animators.Select(a => Assert.Single(a.TriggerHistory)).ToList();
        // The wide 5 to 49 window still tolerates random draws around the expected 25, and the
        // check on the next line shows that the zero-weight trigger never fired.
        Assert.InRange(fired.Count(t => t == "Rare"), 5, 49);
        Assert.Equal(100, fired.Count(t => t == "Rare" || t == "Common"));
    }

    [Fact]
    public void SwimmerSetsSwimDirectionFromItsTurnEachFrame()
    {
        GameObject fish = new GameObject("Fish");
        Animator animator = fish.AddComponent<Animator>();
        fish.AddComponent<IAM3_SwinBrain>().m_maxTurnAngle = 30f;
        Frames(1);

        fish.transform.rotation = Quaternion.Euler(0f, 15f, 0f);
        Frames(1);
        // The value is 0.5 plus the yaw change over twice the maximum turn: 0.5 + 15 / 60 = 0.75.
        Assert.Equal(0.75f, animator.GetFloat("SwimDirection"), 3);
        fish.transform.rotation = Quaternion.Euler(0f, 9f, 0f);
        Frames(1);
        // The change is measured from the previous frame's heading, not from the first one: 9 - 15
        // = -6 gives 0.5 - 0.1 = 0.4.
        Assert.Equal(0.4f, animator.GetFloat("SwimDirection"), 3);
        Frames(1);
        // With no turn the value settles back at the neutral 0.5.
        Assert.Equal(0.5f, animator.GetFloat("SwimDirection"), 3);
    }
}
