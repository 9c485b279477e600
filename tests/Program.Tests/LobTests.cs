/*
 * Covers the lob brains, which carry a named prop from a start locator along an arc to one of
 * several end locators, and the receive-target brain that reacts when something reaches it.
 * Objects are built inactive so that Set can fill private fields before the components wake. The
 * snow-branch test links a receiver to Sid through the signal hub and checks that a cower still in
 * progress blocks another.
 */
using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Spline;
using Xunit;

// The lob and the receive target.
public class LobTests : SceneTest
{
    // Hears the sound a receiver asks for.
    class SoundProbe : MonoBehaviour
    {
        public List<string> Sounds = new List<string>();

        /// <summary>
        /// SendMessage finds this method by the name PlaySFX; each id is recorded in call order.
        /// </summary>
        void PlaySFX(string soundId) { Sounds.Add(soundId); }
    }

    /// <summary>
    /// Builds an end locator with a receive brain; the returned Animator's trigger history shows
    /// whether this catcher got the prop.
    /// </summary>
    static Animator Catcher(string name, Vector3 position)
    {
        GameObject catcher = new GameObject(name);
        catcher.transform.position = position;
        catcher.SetActive(false);
        IAM3_ReceiveTargetBrain brain = catcher.AddComponent<IAM3_ReceiveTargetBrain>();
        Set(brain, "m_animTrigger", "Catch");
        Set(brain, "m_soundId", "SFX_Catch");
        catcher.SetActive(true);
        return catcher.AddComponent<Animator>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GrabThenLobFliesThePropInAnArcToAnEndLocatorThatReceivesIt(bool vignette)
    {
        GameObject hand = new GameObject("Hand");
        hand.transform.position = new Vector3(0, 1, 0);
        Animator[] catchers = { Catcher("CatcherA", new Vector3(10, 0, 0)), Catcher("CatcherB", new Vector3(-10, 0, 0)) };
        GameObject prop = new GameObject("Snowball");
        prop.AddComponent<TALDEVANSplineLobGenerator>();
        GameObject thrower = new GameObject("Thrower");
        thrower.SetActive(false);
        MonoBehaviour brain = vignette ? thrower.AddComponent<IAM3_LobBrainVignette>() : thrower.AddComponent<IAM3_LobBrain>();
        Set(brain, "m_propName", "Snowball");
        Set(brain, "m_startLocatorName", "Hand");
        // "Missing" names no object. The test does not fix which catcher is chosen; it reads the
        // landing side from the prop's x instead.
        Set(brain, "m_endLocatorNames", new List<string> { "CatcherA", "Missing", "CatcherB" });
        thrower.SetActive(true);
        Frames(1);

        // Grab places the prop at the hand within a frame.
        thrower.SendMessage("Grab", null, SendMessageOptions.DontRequireReceiver);
        Frames(1);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), prop.transform.position) < 0.01f);

        thrower.SendMessage("Lob", null, SendMessageOptions.DontRequireReceiver);
        // Half a second in, the prop is high (y 4 to 7) and part way across (|x| 3 to 7), and no
        // catcher has been triggered yet.
        Seconds(0.5f);
        Assert.InRange(prop.transform.position.y, 4f, 7f);
        Assert.InRange(System.Math.Abs(prop.transform.position.x), 3f, 7f);
        Assert.Empty(catchers[0].TriggerHistory);
        Assert.Empty(catchers[1].TriggerHistory);

        // By 1.1 s the prop rests on the catcher on its side. That catcher has exactly one Catch,
        // and the other has none.
        Seconds(0.6f);
        Animator caught = prop.transform.position.x > 0 ? catchers[0] : catchers[1];
        Assert.True(Vector3.Distance(caught.transform.position, prop.transform.position) < 0.01f);
        Assert.Equal(new[] { "Catch" }, caught.TriggerHistory);
        Assert.Empty((caught == catchers[0] ? catchers[1] : catchers[0]).TriggerHistory);
    }

    [Fact]
    public void ReceiverPlaysItsEffectTriggerAndSound()
    {
        GameObject effect = Prefab("Poof");
        effect.AddComponent<ParticleSystem>().duration = 0.5f;
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(3, 2, 1);
        target.SetActive(false);
        Set(target.AddComponent<IAM3_ReceiveTargetBrain>(), "m_pfxPrefab", effect);
        Set(target.GetComponent<IAM3_ReceiveTargetBrain>(), "m_animTrigger", "Hit");
        Set(target.GetComponent<IAM3_ReceiveTargetBrain>(), "m_soundId", "SFX_Hit");
        Animator animator = target.AddComponent<Animator>();
        SoundProbe sounds = target.AddComponent<SoundProbe>();
        target.SetActive(true);

        // One call plays all three reactions: the trigger, the sound request and the effect at the
        // target's position.
        target.SendMessage("ReceiveTarget", null, SendMessageOptions.DontRequireReceiver);

        Assert.True(animator.IsTriggerSet("Hit"));
        Assert.Equal(new[] { "SFX_Hit" }, sounds.Sounds);
        Assert.True(Vector3.Distance(new Vector3(3, 2, 1), GameObject.Find("Poof(Clone)").transform.position) < 0.01f);
        // The effect copy disappears between 0.95 and 1.05 seconds.
        Seconds(0.95f);
        Assert.True(GameObject.Find("Poof(Clone)") != null);
        Seconds(0.1f);
        Assert.True(GameObject.Find("Poof(Clone)") == null);
    }

    [Fact]
    public void SnowBranchHitMakesSidCowerAQuarterSecondLaterUnlessHeStillCowers()
    {
        AddSignalManager();
        Animator sid = new GameObject("Sid").AddComponent<IAM3_SidSnowfallBrain>().GetComponent<Animator>();
        IAM3_LodgePoleSnowBranch branch = new GameObject("Branch").AddComponent<IAM3_LodgePoleSnowBranch>();
        Frames(1);
        void Hit()
        {
            branch.SendMessage("ReceiveTarget", null, SendMessageOptions.DontRequireReceiver);
        }

        Hit();
        // The branch animates at once, but Sid's reaction waits.
        Assert.True(branch.GetComponent<Animator>().IsTriggerSet("Branch_Hit"));
        // Sid's Scared_Immediate arrives between 0.2 and 0.3 seconds after the hit.
        Seconds(0.2f);
        Assert.Empty(sid.TriggerHistory);
        Seconds(0.1f);
        Assert.Equal(new[] { "Scared_Immediate" }, sid.TriggerHistory);

        // While Sid is still cowering, a second hit adds nothing.
        Hit();
        Seconds(0.5f);
        Assert.Single(sid.TriggerHistory);

        // kSidCowerComplete ends the cower, so the next hit makes Sid cower again.
        FenroRiaSignalManager.Instance.EmitSignal("kSidCowerComplete");
        Hit();
        Seconds(0.5f);
        Assert.Equal(2, sid.TriggerHistory.Count);
    }
}
