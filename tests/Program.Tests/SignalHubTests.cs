/*
 * Drives FenroRiaSignalManager with handlers of zero, one and two arguments. The first test makes
 * two hubs and expects the first to be Instance after a frame and the second to have destroyed
 * itself. The second test checks which handlers an emit reaches when a handler unsubscribes during
 * it, when the argument count differs and when the name is unknown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The signal hub.
public class SignalHubTests : SceneTest
{
    [Fact]
    public void HubRegistersItsSignalsPassesArgumentsAndASecondHubRemovesItself()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        FenroRiaSignalManager second = AddSignalManager();
        List<string> heard = new List<string>();
        Action test = () => heard.Add("test");
        Action<Vector2> cell = v => heard.Add("cell " + v.x + "," + v.y);
        Action<string, int> stopped = (id, channel) => heard.Add(id + " " + channel);
        hub.SubscribeToSignal("kTest", test);
        hub.SubscribeToSignal<Vector2>("KShovelBoostActivate", cell);
        hub.SubscribeToSignal<string, int>("kSoundStopped", stopped);

        // The frame runs before anything is emitted through Instance. The second hub reads as
        // destroyed through Unity's null comparison.
        Frames(1);
        FenroRiaSignalManager.Instance.EmitSignal("kTest");
        FenroRiaSignalManager.Instance.EmitSignal("KShovelBoostActivate", new Vector2(3f, 4f));
        FenroRiaSignalManager.Instance.EmitSignal("kSoundStopped", "Boom", 2);
        hub.UnsubscribeToSignal("kTest", test);
        hub.UnsubscribeToSignal<Vector2>("KShovelBoostActivate", cell);
        hub.UnsubscribeToSignal<string, int>("kSoundStopped", stopped);
        hub.EmitSignal("kTest");
        hub.EmitSignal("KShovelBoostActivate", new Vector2(1f, 1f));
        hub.EmitSignal("kSoundStopped", "Boom", 3);

        Assert.Same(hub, FenroRiaSignalManager.Instance);
        Assert.True(second == null);
        Assert.Equal(new[] { "test", "cell 3,4", "Boom 2" }, heard);
    }

    [Fact]
    public void EmitCallsEveryHandlerSubscribedAtThatMomentAndIgnoresUnknownNamesAndArities()
    {
        FenroRiaSignalManager hub = AddSignalManager();
        GameObject manny = new GameObject("Manny");
        // IAM3_MannyBrain comes with an Animator, and after the frame it answers
        // kMannyReactSidOnFire with one SidReact trigger.
        Animator animator = manny.AddComponent<IAM3_MannyBrain>().GetComponent<Animator>();
        Frames(1);
        List<string> heard = new List<string>();
        Action last = () => heard.Add("last");
        Action leaver = null;
        // On the first emit, leaver unsubscribes itself and last and destroys manny, yet last
        // still runs, so an emit calls the handlers subscribed when it began. The second emit
        // reaches nobody, and neither the int handler nor the kNotRegistered handler is ever
        // called.
        leaver = () =>
        {
            heard.Add("leaver");
            hub.UnsubscribeToSignal("kMannyReactSidOnFire", leaver);
            hub.UnsubscribeToSignal("kMannyReactSidOnFire", last);
            UnityEngine.Object.DestroyImmediate(manny);
        };
        hub.SubscribeToSignal("kMannyReactSidOnFire", leaver);
        hub.SubscribeToSignal("kMannyReactSidOnFire", last);
        hub.SubscribeToSignal<int>("kMannyReactSidOnFire", n => heard.Add("wrong arity"));
        hub.SubscribeToSignal("kNotRegistered", () => heard.Add("unknown"));

        hub.EmitSignal("kMannyReactSidOnFire");
        hub.EmitSignal("kMannyReactSidOnFire");
        hub.EmitSignal("kMannyReactSidOnFire", 1);
        hub.EmitSignal("kNotRegistered");

        Assert.Equal(new[] { "SidReact" }, animator.TriggerHistory);
        Assert.Equal(new[] { "leaver", "last" }, heard);
    }
}
