/*
 * Drives the board's reaction components through the signal hub and SendMessage, then checks the
 * Animator triggers, active flags and positions they leave behind. Each test builds its objects,
 * runs one frame so the new components can start, emits signals, and moves time on with Frames or
 * Seconds. The spit-wad decision is random, so its test repeats trials and only bounds how many
 * fire. The Scrat test checks a shared slot that keeps the second Scrat hidden while the first one
 * holds it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Reactions to the board: the spit-wad, breaking ice, coaxing the baby T-Rex, Manny, the Scrat
// bomb, and Sid's snowball and snowfall.
public class BoardReactionTests : SceneTest
{
    [Fact]
    public void SpitWadFiresAboutHalfTheTimeLocksOutForTenSecondsAndTheDodoJumpsASecondLater()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        new GameObject("Spitter").AddComponent<IAM3_DodoSpitwadBrain>();
        GameObject dodo = new GameObject("Dodo");
        Animator animator = dodo.AddComponent<Animator>();
        dodo.AddComponent<IAM3_DodoReactToSpitWad>();
        // One frame lets the new components run their start-up before any signal is emitted.
        Frames(1);
        int fired = 0;
        hub.SubscribeToSignal("kFireSpitWad", () => fired++);

        // Each trial either misses, which costs one frame, or fires, which then checks the jump
        // and the lockout that follows.
        for (int trial = 0; trial < 30; ++trial)
        {
            int before = fired;
            hub.EmitSignal("kDecideIfSpitWadIsFired");
            // No fire on this decision, so step a frame and let the next trial decide again on a
            // new frame.
            if (fired == before)
            {
                Frames(1);
                continue;
            }
            // The jump is checked only on the first fire. It must be unset at 0.98 s and set by
            // 1.28 s, which brackets the one-second delay.
            if (fired == 1)
            {
                Seconds(0.98f);
                Assert.False(animator.IsTriggerSet("DoJump"));
                Seconds(0.3f);
                Assert.True(animator.IsTriggerSet("DoJump"));
            }
            // Five more decisions spread over 7.5 s all fall inside the ten-second lockout, so the
            // count may grow by exactly one and no more.
            for (int i = 0; i < 5; ++i)
            {
                hub.EmitSignal("kDecideIfSpitWadIsFired");
                Seconds(1.5f);
            }
            Assert.Equal(before + 1, fired);
            // Past the lockout, which the test must leave cleared.
            Seconds(3f);
        }
        // With about half the thirty trials firing, the wide band 3 to 27 checks the rate without
        // failing on an unlucky run.
        Assert.InRange(fired, 3, 27);

        // A spitter gone within the lockout leaves it cleared for the next one.
        int total = fired;
        // A second spitter alongside the first; emitting until one fires starts a fresh lockout.
        GameObject next = new GameObject("NextSpitter");
        next.AddComponent<IAM3_DodoSpitwadBrain>();
        Frames(1);
        for (int trial = 0; trial < 30 && fired == total; ++trial)
            hub.EmitSignal("kDecideIfSpitWadIsFired");
        // Both spitters are destroyed while that lockout is still running.
        Object.Destroy(GameObject.Find("Spitter"));
        Object.Destroy(next);
        Frames(1);
        // No time passes from here, so a fire within these thirty emits can only mean the
        // destroyed spitters released the lockout.
        new GameObject("LastSpitter").AddComponent<IAM3_DodoSpitwadBrain>();
        Frames(1);
        for (int trial = 0; trial < 30 && fired == total + 1; ++trial)
            hub.EmitSignal("kDecideIfSpitWadIsFired");
        Assert.Equal(total + 2, fired);
    }

    [Fact]
    public void BittenEventMakesTheMaelCretBite()
    {
        AddSignalManager();
        GameObject sid = new GameObject("Sid");
        sid.AddComponent<IAM3_Sid_BI_Brain>();
        GameObject maelCret = new GameObject("MaelCret");
        Animator animator = maelCret.AddComponent<Animator>();
        maelCret.AddComponent<IAM3_MaelCret_BI_Brain>();
        Frames(1);

        // Sid's brain emits the bitten signal with no frame advanced, so BiteA must already be set
        // on the MaelCret's animator.
        sid.SendMessage("EmitBittenSignal", null, SendMessageOptions.DontRequireReceiver);

        Assert.True(animator.IsTriggerSet("BiteA"));
    }

    [Fact]
    public void CoaxSignalsSetTheirTriggerAloneAndSplineResetRebindsMama()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        // GetComponent finds an Animator the test never added, so the brain component must bring
        // its own.
        Animator mama = new GameObject("Mama").AddComponent<IAM3_MamaCoaxBabyTRexBrain>().GetComponent<Animator>();
        Animator sid = new GameObject("Sid").AddComponent<IAM3_SidCoaxBabyTRexBrain>().GetComponent<Animator>();
        Frames(1);
        // Triggers and signal suffixes are matched by index; only Coax differs from its signal
        // name, CoaxTRexBabies.
        string[] triggers = { "ReactSad", "Coax", "ReactHappy" };
        string[] signals = { "ReactSad", "CoaxTRexBabies", "ReactHappy" };

        // Each prefix addresses only its own brain. In the kMama pass, the check on Sid below also
        // shows that Mama's signals leave Sid untouched.
        foreach ((string prefix, Animator animator) in new[] { ("kMama", mama), ("kSid", sid) })
        {
            Assert.DoesNotContain(triggers, sid.IsTriggerSet);
            for (int i = 0; i < 3; ++i)
            {
                hub.EmitSignal(prefix + signals[i]);
                // Where lists every trigger that is set, so equality with a single element shows
                // the previous trigger was cleared when the next one was set.
                Assert.Equal(new[] { triggers[i] }, triggers.Where(animator.IsTriggerSet));
            }
        }
        // The reset must clear Mama's triggers, including ReactHappy, which was set just before.
        hub.EmitSignal("kBabyTRexSplineReset");

        Assert.DoesNotContain(triggers, mama.IsTriggerSet);
    }

    [Fact]
    public void SidOnFireMakesMannyReact()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        Animator animator = new GameObject("Manny").AddComponent<IAM3_MannyBrain>().GetComponent<Animator>();
        Frames(1);

        // Emitting twice records SidReact twice, so a repeated signal sets the trigger again
        // instead of being ignored.
        hub.EmitSignal("kMannyReactSidOnFire");
        hub.EmitSignal("kMannyReactSidOnFire");

        Assert.True(animator.IsTriggerSet("SidReact"));
        Assert.Equal(new[] { "SidReact", "SidReact" }, animator.TriggerHistory);
    }

    [Fact]
    public void OneScratFollowsTheBombUntilTheSecondSignalThenHidesAtZeroScaleAndFreesTheSlot()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        IAM3_Scrat_BombBrain scrat = new GameObject("Scrat").AddComponent<IAM3_Scrat_BombBrain>();
        GameObject other = new GameObject("OtherScrat");
        other.AddComponent<IAM3_Scrat_BombBrain>();
        GameObject bomb = new GameObject("Bomb");
        Frames(1);
        // After its first frame the Scrat is hidden until a bomb signal arrives.
        Assert.False(scrat.gameObject.activeSelf);

        // Twice: the second round shows that the first freed the slot, and it leaves the slot free.
        for (int round = 0; round < 2; ++round)
        {
            // The first signal, carrying the bomb as its payload, claims the slot for this Scrat
            // and leaves the other one hidden.
            hub.EmitSignal("kScratBombActivated", bomb);
            // Scale is reset to one every round, because the hide step below waits for zero scale.
            scrat.transform.localScale = Vector3.one;
            bomb.transform.position = new Vector3(10f, 3f, 4f);
            // After one frame with the bomb at (10, 3, 4), the Scrat is at world x 2.5, local y
            // 900 and world z 4, the bomb's z.
            Frames(1);
            Assert.False(other.activeSelf);
            Assert.Equal(2.5f, scrat.transform.position.x, 4);
            Assert.Equal(900f, scrat.transform.localPosition.y, 4);
            Assert.Equal(4f, scrat.transform.position.z, 4);

            // The second signal stops the following: moving the bomb to the origin leaves x at
            // 2.5, and the last two triggers are ScratBomb2 then ScaleDown.
            hub.EmitSignal("kScratBombActivated", bomb);
            bomb.transform.position = Vector3.zero;
            Frames(2);
            Animator animator = scrat.GetComponent<Animator>();
            Assert.Equal(new[] { "ScratBomb2", "ScaleDown" }, animator.TriggerHistory.Skip(animator.TriggerHistory.Count - 2));
            Assert.Equal(2.5f, scrat.transform.position.x, 4);
            // Zero scale marks the end of the ScaleDown animation; one frame later the Scrat hides
            // and gives up the slot.
            scrat.transform.localScale = Vector3.zero;
            Frames(1);
            Assert.False(scrat.gameObject.activeSelf);
        }

        // The Scrat that holds the slot, destroyed mid-animation, frees it for the other one.
        hub.EmitSignal("kScratBombActivated", bomb);
        // The destroy takes effect by the end of the frame, before the other Scrat is offered the
        // next signal.
        Object.Destroy(scrat.gameObject);
        Frames(1);
        hub.EmitSignal("kScratBombActivated", bomb);
        Assert.True(other.activeSelf);
    }

    [Fact]
    public void SnowballShowsOnStartAndOnHitLeavesAnEffectAndHidesAndSidCowers()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        GameObject snowball = new GameObject("Snowball");
        snowball.transform.position = new Vector3(1f, 2f, 3f);
        // Set assigns the named hit-effect prefab field on the snowball manager.
        Set(snowball.AddComponent<IAM3_SidSnowballManager>(), "m_snowballHitFxPrefab", Prefab("HitFx"));
        Animator sid = new GameObject("Sid").AddComponent<IAM3_SidSnowfallBrain>().GetComponent<Animator>();
        Frames(1);

        // A hit hides the snowball at once and spawns the effect clone where the snowball stood.
        hub.EmitSignal("kSidSnowballHit");
        GameObject fx = GameObject.Find("HitFx(Clone)");
        Assert.False(snowball.activeSelf);
        // Compared through ToString, so both sides are rounded the same way and tiny float drift
        // cannot fail the check.
        Assert.Equal(new Vector3(1f, 2f, 3f).ToString(), fx.transform.position.ToString());
        // The effect clone lasts between 3.9 and 4.1 seconds.
        Seconds(3.9f);
        Assert.True(fx != null);
        Seconds(0.2f);
        Assert.True(fx == null);
        hub.EmitSignal("kSidSnowballStart");
        Assert.True(snowball.activeSelf);

        // Each cower signal sets its own trigger, recorded in emit order.
        hub.EmitSignal("kTriggerSidCower");
        hub.EmitSignal("kTriggerSidCowerImmediate");
        Assert.Equal(new[] { "Scared", "Scared_Immediate" }, sid.TriggerHistory);
    }
}
