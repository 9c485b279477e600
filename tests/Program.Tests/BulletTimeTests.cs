/*
 * Checks that TALDEVANBulletTime eases Time.timeScale toward a target and back, reporting each
 * finished blend through the signals it is given. The class is static and driven from outside, so
 * BulletFrames calls its Update before each frame. The finally block deactivates it so the global
 * time scale does not carry into other tests.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Signals.Impl;
using VelvaLia.Util.Impl;
using Xunit;

public class BulletTimeTests : SceneTest
{
    // The game's part: TALDEVANBulletTime.Update once a frame.
    static void BulletFrames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            TALDEVANBulletTime.Update();
            Frames(1);
        }
    }

    [Fact]
    public void TimeScaleEasesExactlyToTheTargetAndBackFiringBothBlendSignals()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        List<(string, float)> heard = new List<(string, float)>();
        hub.AddSignal("kBlendIn", new Signal());
        hub.AddSignal("kBlendOut", new Signal());
        hub.SubscribeToSignal("kBlendIn", () => heard.Add(("in", Time.timeScale)));
        hub.SubscribeToSignal("kBlendOut", () => heard.Add(("out", Time.timeScale)));
        // The signals must be registered on the hub before their names are handed to the bullet
        // time.
        TALDEVANBulletTime.SetBlendCompleteSignals(hub, "kBlendIn", "kBlendOut");
        try
        {
            // After one frame the scale has only eased part way, to about 0.85, and fixedDeltaTime
            // follows it as 1/60 of a second times the scale.
            TALDEVANBulletTime.ActivateWithDuration(0.5f, 0.25f, 0.2f, 0.2f, 0.001f);
            BulletFrames(1);
            Assert.InRange(Time.timeScale, 0.84f, 0.86f);
            Assert.Equal(1f / 60f * Time.timeScale, Time.fixedDeltaTime, 6);
            // Forty more frames reach the hold. kBlendIn has fired once, and at that moment the
            // scale was exactly 0.25, not just near it.
            BulletFrames(40);
            Assert.Equal(TALDEVANBulletTime.BulletTimeMode.eBulletTimeOn, TALDEVANBulletTime.Mode);
            Assert.Equal(new[] { ("in", 0.25f) }, heard);
            BulletFrames(30);
            Assert.NotEqual(TALDEVANBulletTime.BulletTimeMode.eBulletTimeOn, TALDEVANBulletTime.Mode);
            // The blend out ends at exactly 1, fires kBlendOut, and clears Active.
            BulletFrames(40);
            Assert.False(TALDEVANBulletTime.Active);
            Assert.Equal(new[] { ("in", 0.25f), ("out", 1f) }, heard);

            // ActivateIn sets no duration, so the scale holds at 0.5 through 200 frames until
            // ActivateOut starts the way back.
            TALDEVANBulletTime.ActivateIn(0.5f, 0.2f, 0.001f);
            BulletFrames(200);
            Assert.Equal(0.5f, Time.timeScale);
            TALDEVANBulletTime.ActivateOut(0.2f, 0.001f);
            BulletFrames(40);
            Assert.False(TALDEVANBulletTime.Active);
            Assert.Equal(new[] { ("in", 0.25f), ("out", 1f), ("in", 0.5f), ("out", 1f) }, heard);
        }
        finally
        {
            TALDEVANBulletTime.Deactivate();
        }
    }
}
