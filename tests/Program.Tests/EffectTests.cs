/*
 * Checks the lightning effect and IAM3_PFX_Helper, both called through SendMessage. Spawned copies
 * are found by their "(Clone)" names, and their placement is compared with Near. Their lifetime is
 * measured with Seconds just before and just after the expected end.
 */
using UnityEngine;
using Xunit;

// The lightning flash and sparks, and the PFX helper.
public class EffectTests : SceneTest
{
    /// <summary>
    /// Builds a prefab with a ParticleSystem of the given duration; the helper's one-shot copies of
    /// it are gone once that time passes.
    /// </summary>
    private static GameObject Effect(string name, float duration)
    {
        GameObject prefab = Prefab(name);
        prefab.AddComponent<ParticleSystem>().duration = duration;
        return prefab;
    }

    [Fact]
    public void LightningSpawnsFlashAndSparksThatAreGoneAfterHalfASecond()
    {
        GameObject lightning = new GameObject("Lightning");
        lightning.transform.position = new Vector3(1, 2, 3);
        lightning.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
        IAM3_LightningParticles particles = lightning.AddComponent<IAM3_LightningParticles>();
        particles.FlashEffect = Prefab("Flash");
        particles.Sparks = Prefab("Sparks");
        // The sparks get their own rotation, unlike the lightning's, so the checks can tell that
        // the flash copies the lightning's rotation while the sparks keep their prefab's.
        particles.Sparks.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

        lightning.SendMessage("playLightningFlash", null, SendMessageOptions.DontRequireReceiver);
        lightning.SendMessage("playSparks", null, SendMessageOptions.DontRequireReceiver);
        GameObject flash = GameObject.Find("Flash(Clone)");
        GameObject sparks = GameObject.Find("Sparks(Clone)");
        Near(new Vector3(1, 2, 3), flash.transform.position);
        Near(new Vector3(0, 0, 30), flash.transform.rotation.eulerAngles);
        Near(new Vector3(1, 2, 3), sparks.transform.position);
        Near(new Vector3(90, 0, 0), sparks.transform.rotation.eulerAngles);

        // Both copies are destroyed between 0.45 and 0.55 seconds after spawning.
        Seconds(0.45f);
        Assert.True(flash != null && sparks != null);
        Seconds(0.1f);
        Assert.True(flash == null && sparks == null);
    }

    [Fact]
    public void PfxHelperPlaysOneShotsAndStartsThenStopsTheContinuousEffectForEventsNamingIt()
    {
        GameObject helper = new GameObject("Helper");
        helper.transform.position = new Vector3(1, 2, 3);
        helper.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        helper.AddComponent<IAM3_PFX_Helper>();
        GameObject burst = Effect("Burst", 1f);
        GameObject glow = Effect("Glow", 0.5f);
        // Sends an AnimationEvent whose string names the target object and whose object reference
        // is the effect prefab.
        void Event(string method, string name, GameObject effect)
        {
            helper.SendMessage(method, new AnimationEvent { stringParameter = name, objectReferenceParameter = effect }, SendMessageOptions.DontRequireReceiver);
        }

        // The helper acts only when the event names its own GameObject, so "Other" spawns nothing.
        Event("PlayOneShotPFX_Helper", "Other", burst);
        Assert.Null(GameObject.Find("Burst(Clone)"));
        Event("PlayOneShotPFX_Helper", "Helper", burst);
        GameObject loose = GameObject.Find("Burst(Clone)");
        // Renamed so that the next Find returns only the parented copy.
        loose.name = "Loose";
        Event("PlayOneShotPFX_HelperParent", "Helper", burst);
        GameObject held = GameObject.Find("Burst(Clone)");
        Assert.Null(loose.transform.parent);
        Assert.Equal(helper.transform, held.transform.parent);
        foreach (GameObject shot in new[] { loose, held })
        {
            Near(new Vector3(1, 2, 3), shot.transform.position);
            Near(new Vector3(0, 90, 0), shot.transform.rotation.eulerAngles);
            Assert.True(shot.GetComponent<ParticleSystem>().isPlaying);
        }

        // The continuous effect is parented like the held one. Unlike the one-shots, it outlives
        // its 0.5 s duration until it is stopped.
        Event("StartContinousPFX_Helper", "Helper", glow);
        GameObject continuous = GameObject.Find("Glow(Clone)");
        Assert.Equal(helper.transform, continuous.transform.parent);
        Near(new Vector3(1, 2, 3), continuous.transform.position);
        Seconds(0.95f);
        Assert.True(loose != null && held != null);
        Seconds(0.1f);
        Assert.True(loose == null && held == null);

        // A stop naming another object leaves the effect running; the stop naming this helper
        // destroys it within a frame.
        Event("StopContinousPFX_Helper", "Other", glow);
        Frames(1);
        Assert.True(continuous != null);
        Event("StopContinousPFX_Helper", "Helper", glow);
        Frames(1);
        Assert.True(continuous == null);
    }
}
