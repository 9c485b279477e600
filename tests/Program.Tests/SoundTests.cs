/*
 * Runs IAM3_SoundScript against a live SVSoundManager. It covers start and destroy sounds;
 * cooldown, cycle, unique, one-time and repeating limits; stopping and kSoundSceneReset; the
 * fallback to an AudioSource on the object; and the title stinger, title music and sing trigger.
 * The constructor subscribes to kSoundStopped so each announced stop is stored in m_stopped as
 * id@slot, which the asserts compare against.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VelvaLia.Spline;
using Xunit;

// The sound script, the win dialog, the receive target's sound and the title.
public class SoundTests : SceneTest
{
    private const string kDrag = "IAM3_SFX_Piranha_Drag_Start";
    private const string kSplitter = "IAM3_SFX_Splitter_Activate_Normal";
    private const string kSloth = "IAM3_SFX_Splitter_Activate_Minisloth";
    private const string kSurf = "IAM3_SFX_POWERUP_SidSurfing";
    private const string kVO = "IAM3_VO_Sid_POWERUP_0";
    private const string kTitle = "IAM3_MUS_Title";

    private readonly List<string> m_stopped = new List<string>();
    private readonly SVSoundManager m_manager;

    public SoundTests()
    {
        AddSignalManager().SubscribeToSignal<string, int>("kSoundStopped", (id, slot) => m_stopped.Add(id + "@" + slot));
        m_manager = new GameObject("SoundManager").AddComponent<SVSoundManager>();
    }

    private static IAM3_SoundScript Script(params IAM3_SoundScript.SoundEntry[] startSounds)
    {
        IAM3_SoundScript script = new GameObject("Sound").AddComponent<IAM3_SoundScript>();
        script.StartSounds = startSounds.ToList();
        return script;
    }

    private static IAM3_SoundScript.SoundEntry Entry(string id, float delay = 0f)
    {
        return new IAM3_SoundScript.SoundEntry { m_soundId = id, m_delay = delay };
    }

    private static void Emit(string signal)
    {
        FenroRiaSignalManager.Instance.EmitSignal(signal);
    }

    private bool Playing(string id)
    {
        return m_manager.IAM3_IsSoundIdPlaying(id);
    }

    /// <summary>
    /// Ranged plays of kVO + "9" come out as the variants ending 1 to 7, so this checks all seven.
    /// </summary>
    private bool VOPlaying()
    {
        return Enumerable.Range(1, 7).Any(i => Playing(kVO + i));
    }

    /// <summary>
    /// Single throws unless exactly one playing source has this clip, so the lookup also asserts
    /// that.
    /// </summary>
    private AudioSource Source(string id)
    {
        return m_manager.GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying && s.clip.name == id);
    }

    /// <summary>
    /// StopMatchingOnStart "IAM3" stops the kSloth played earlier, announced at slot 0, while the
    /// title music is still expected to play. Undelayed start sounds play within the first frame
    /// and the 0.5 s splitter by 0.55 s. Destroying the script stops its sounds and plays only the
    /// undelayed destroy sound: kSurf plays and the 0.1 s kSloth does not.
    /// </summary>
    [Fact]
    public void StartSoundsPlayAtOnceOrAfterTheirDelayAndOnDestroyOnlyUndelayedDestroySoundsPlay()
    {
        Script().PlaySFX(kSloth);
        m_manager.PlayMusic(kTitle, 0f, false);
        IAM3_SoundScript.SoundEntry voEntry = Entry(kVO + "9");
        voEntry.m_isRandomVariant = voEntry.m_playOneTime = voEntry.m_is3d = true;
        IAM3_SoundScript script = Script(Entry(kDrag), Entry(kSplitter, 0.5f), voEntry);
        script.StopMatchingOnStart = "IAM3";
        script.DestroySounds = new List<IAM3_SoundScript.SoundEntry> { Entry(kSurf), Entry(kSloth, 0.1f) };

        Frames(1);
        Assert.Equal(new[] { kSloth + "@0" }, m_stopped);
        Assert.True(Playing(kTitle));
        Assert.True(Playing(kDrag));
        Assert.True(VOPlaying());
        Assert.False(Playing(kSplitter));
        Seconds(0.55f);
        Assert.True(Playing(kSplitter));

        UnityEngine.Object.Destroy(script.gameObject);
        Frames(1);
        Assert.False(Playing(kDrag) || Playing(kSplitter) || VOPlaying());
        Assert.True(Playing(kSurf));
        Assert.False(Playing(kSloth));
    }

    /// <summary>
    /// A RackView whose _root is an ancestor marks the board, so the script under it plays with
    /// distances 10 to 60. The scene script's source gets 1400 to 60000 along with its
    /// SpatialBlend, its DopplerLevel and an x of 5. An unknown id returns null.
    /// </summary>
    [Fact]
    public void PlaySFXBySendMessageTakesTheScriptSettingsWithBoardOrSceneDistances()
    {
        GameObject root = new GameObject("Root");
        new GameObject("Board").AddComponent<CoreRack.RackView>()._root = root;
        IAM3_SoundScript scene = Script();
        scene.transform.position = new Vector3(5f, 0f, 0f);
        scene.SpatialBlend = 0.5f;
        scene.DopplerLevel = 0.25f;
        IAM3_SoundScript board = Script();
        board.transform.SetParent(root.transform);
        Frames(1);

        scene.gameObject.SendMessage("PlaySFX", kDrag, SendMessageOptions.DontRequireReceiver);
        board.gameObject.SendMessage("PlaySFX", kSplitter, SendMessageOptions.DontRequireReceiver);

        AudioSource source = Source(kDrag);
        Assert.Equal(new[] { 0.5f, 0.25f, 1400f, 60000f, 5f }, new[] { source.spatialBlend, source.dopplerLevel, source.minDistance, source.maxDistance, source.transform.position.x });
        source = Source(kSplitter);
        Assert.Equal(new[] { 10f, 60f }, new[] { source.minDistance, source.maxDistance });
        Assert.Null(scene.PlaySFX("IAM3_SFX_Unknown"));
    }

    /// <summary>
    /// The _SC form reads its id from AuxStrValue and starts a 5 s cooldown, so the plain Cooldown5
    /// call is refused. At 5.1 s a Cooldown60 call plays, and 5.1 s later another plays too, so the
    /// first interval is kept. Cycle2_Cooldown30 plays twice and then refuses. It still refuses 20
    /// s later and plays again 34 s after its second play.
    /// </summary>
    [Fact]
    public void CooldownKeepsItsFirstIntervalAndCycle2PlaysTwiceUntil30SecondsIdle()
    {
        IAM3_SoundScript script = Script();
        Frames(1);

        Assert.NotNull(script.PlaySFX_Cooldown5_SC(new TALDEVANSplineCmd { AuxStrValue = kSloth }));
        Assert.Null(script.PlaySFX_Cooldown5(kSloth));
        Seconds(5.1f);
        Assert.NotNull(script.PlaySFX_Cooldown60(kSloth));
        Seconds(5.1f);
        Assert.NotNull(script.PlaySFX_Cooldown60(kSloth));

        Assert.NotNull(script.PlaySFX_Cycle2_Cooldown30(kDrag));
        Assert.NotNull(script.PlaySFX_Cycle2_Cooldown30(kDrag));
        Assert.Null(script.PlaySFX_Cycle2_Cooldown30(kDrag));
        Seconds(20f);
        Assert.Null(script.PlaySFX_Cycle2_Cooldown30(kDrag));
        Seconds(14f);
        Assert.NotNull(script.PlaySFX_Cycle2_Cooldown30(kDrag));
    }

    /// <summary>
    /// PlayUniqueSFX refuses while a's kDrag plays, and b succeeds once that sound has ended by 2.1
    /// s. Seven ranged plays give each variant 1 to 7 exactly once. b's unique ranged play of "7"
    /// is then refused, and an unknown ranged id returns null.
    /// </summary>
    [Fact]
    public void UniqueWaitsForTheSoundAndRandomRangeDealsEachAvailableVariant()
    {
        IAM3_SoundScript a = Script();
        IAM3_SoundScript b = Script();
        Frames(1);

        Assert.NotNull(a.PlayUniqueSFX(kDrag));
        Assert.Null(b.PlayUniqueSFX(kDrag));
        Seconds(2.1f);
        Assert.NotNull(b.PlayUniqueSFX(kDrag));

        List<string> ids = Enumerable.Range(0, 7).Select(i => a.PlayRandomRangeSFX(kVO + "9").m_soundId).ToList();
        Assert.Equal(Enumerable.Range(1, 7).Select(i => kVO + i), ids.OrderBy(id => id));
        Assert.Null(b.PlayUniqueRandomRangeSFX(kVO + "7"));
        Assert.Null(a.PlayRandomRangeSFX("IAM3_SFX_Unknown_03"));
    }

    /// <summary>
    /// PlayOneTimeSFX allows one play. The _SC form sets a repeat limit of 2 from iValue, and that
    /// limit holds: one more PlayRepeatingSFX with 5 plays and the next is refused. Both limits
    /// still hold at 50 s and are lifted by 65 s.
    /// </summary>
    [Fact]
    public void OneTimeAndRepeatingLimitsHoldUntilAMinuteIdle()
    {
        IAM3_SoundScript script = Script();
        Frames(1);

        Assert.NotNull(script.PlayOneTimeSFX(kSloth));
        Assert.Null(script.PlayOneTimeSFX(kSloth));
        Assert.NotNull(script.PlayRepeatingSFX_SC(new TALDEVANSplineCmd { AuxStrValue = kDrag, iValue = 2 }));
        Assert.NotNull(script.PlayRepeatingSFX(kDrag, 5));
        Assert.Null(script.PlayRepeatingSFX(kDrag, 5));
        Seconds(50f);
        Assert.Null(script.PlayOneTimeSFX(kSloth));
        Seconds(15f);
        Assert.NotNull(script.PlayOneTimeSFX(kSloth));
        Assert.NotNull(script.PlayRepeatingSFX(kDrag, 5));
    }

    [Fact]
    public void StopSFXAnnouncesTheStopWhichForgetsTheScriptsEntry()
    {
        IAM3_SoundScript a = Script();
        IAM3_SoundScript b = Script();
        Frames(1);

        // The first play ends and the second takes its slot before the script's Update: two
        // entries for one slot, which the stop is announced after.
        a.PlaySFX(kDrag);
        // Stopping the source directly ends the first play without going through the script.
        Source(kDrag).Stop();
        a.PlaySFX(kDrag);
        // StopSFX ends the second play at once, and the single stop for slot 0 is announced after
        // the next frame.
        a.StopSFX(kDrag);
        Assert.False(Playing(kDrag));
        Frames(1);
        Assert.Equal(new[] { kDrag + "@0" }, m_stopped);

        // b's play reuses slot 0. Since a forgot its entry, a's StopSFX and StopAllSFX leave b's
        // sound playing.
        Assert.Equal(0, b.PlaySFX(kDrag).m_slot);
        a.StopSFX(kDrag);
        a.StopAllSFX();
        Assert.True(Playing(kDrag));
    }

    /// <summary>
    /// The start sound with m_playOneTime used up the one-time allowance for kSurf, so the direct
    /// call is refused. kSoundSceneReset stops kSurf, announced at slot 0, and replays it in the
    /// same call.
    /// </summary>
    [Fact]
    public void SceneResetStopsRestoresLimitsAndReplaysStartSounds()
    {
        IAM3_SoundScript.SoundEntry entry = Entry(kSurf);
        entry.m_playOneTime = true;
        IAM3_SoundScript script = Script(entry);
        Frames(1);
        Assert.Null(script.PlayOneTimeSFX(kSurf));

        Emit("kSoundSceneReset");

        Assert.Equal(new[] { kSurf + "@0" }, m_stopped);
        Assert.True(Playing(kSurf));
    }

    [Fact]
    public void WithoutAManagerOrAfterDisable3DSFXAnAudioSourceOnTheObjectPlaysUntilDone()
    {
        // Registering a clip under the id lets the object's own AudioSource load it. Ids with no
        // registered clip cannot use that path.
        EngineHost.AddResource(kDrag, AudioClip.Create(kDrag, 44100, 1, 44100, false));
        IAM3_SoundScript script = Script();
        script.SpatialBlend = 0.5f;
        Frames(1);
        // After kDisable3DSFX, PlaySFX3D returns null and plays through an AudioSource added to
        // the script object, not through the manager. That source carries the script's
        // SpatialBlend and a min distance of 1400, while a plain PlaySFX still goes to the
        // manager. The one-second clip ends by 1.1 s and the source is removed.
        Emit("kDisable3DSFX");

        Assert.Null(script.PlaySFX3D(kDrag));
        AudioSource source = script.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal(new[] { 0.5f, 1400f }, new[] { source.spatialBlend, source.minDistance });
        Assert.False(Playing(kDrag));
        Assert.NotNull(script.PlaySFX(kSplitter));
        Assert.Null(script.PlaySFX3D(kSplitter));
        Seconds(1.1f);
        Assert.True(script.GetComponent<AudioSource>() == null);

        // Without a manager, PlaySFX adds an object source only for kDrag, whose clip is
        // registered.
        UnityEngine.Object.DestroyImmediate(m_manager.gameObject);
        IAM3_SoundScript alone = Script();
        Frames(1);
        alone.PlaySFX(kSplitter);
        Assert.True(alone.GetComponent<AudioSource>() == null);
        alone.PlaySFX(kDrag);
        Assert.True(alone.GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>
    /// PlayTitleStinger plays only while LoadedVignetteName is VIN_SCENE_TITLE_START.
    /// floatParameter 5 acts as a cooldown: the stinger is refused at 2 s and played again after
    /// 5.1 s.
    /// </summary>
    [Fact]
    public void TitleStingerPlaysOnlyOnTheTitleVignetteWithItsCooldown()
    {
        MapRegionManager map = new GameObject("Map").AddComponent<MapRegionManager>();
        map.LoadedVignetteName = "VIN_SCENE_SWAMP";
        IAM3_SoundScript script = Script();
        Frames(1);
        AnimationEvent stinger = new AnimationEvent { stringParameter = kSplitter, floatParameter = 5f };

        script.gameObject.SendMessage("PlayTitleStinger", stinger, SendMessageOptions.DontRequireReceiver);
        Assert.False(Playing(kSplitter));
        map.LoadedVignetteName = "VIN_SCENE_TITLE_START";
        script.gameObject.SendMessage("PlayTitleStinger", stinger, SendMessageOptions.DontRequireReceiver);
        Assert.True(Playing(kSplitter));
        Seconds(2f);
        script.gameObject.SendMessage("PlayTitleStinger", stinger, SendMessageOptions.DontRequireReceiver);
        Assert.False(Playing(kSplitter));
        Seconds(3.1f);
        script.gameObject.SendMessage("PlayTitleStinger", stinger, SendMessageOptions.DontRequireReceiver);
        Assert.True(Playing(kSplitter));
    }

    /// <summary>
    /// kOnWinDialog hides a GenericScratBrain object only if it also carries an IAM3_SoundScript.
    /// </summary>
    [Fact]
    public void WinDialogHidesScratOnlyWhenItCarriesASoundScript()
    {
        GameObject scrat = new GameObject("Scrat");
        scrat.AddComponent<IAM3_GenericScratBrain>();
        scrat.AddComponent<IAM3_SoundScript>();
        GameObject plain = new GameObject("Plain");
        plain.AddComponent<IAM3_GenericScratBrain>();
        Frames(1);

        Emit("kOnWinDialog");

        Assert.False(scrat.activeSelf);
        Assert.True(plain.activeSelf);
    }

    /// <summary>
    /// A fixed id plays as given, a ranged id plays one of its variants, and a missing id plays
    /// either generic collect sound. The last call, made after the manager is destroyed, only has
    /// to not throw.
    /// </summary>
    [Fact]
    public void ReceiveTargetPlaysItsSoundOrItsVariantElseAGenericCollectSound()
    {
        GameObject[] receivers = new[] { kSplitter, kVO + "7", null }.Select(id =>
        {
            GameObject receiver = Script().gameObject;
            IAM3_ReceiveTargetBrain brain = receiver.AddComponent<IAM3_ReceiveTargetBrain>();
            Set(brain, "m_soundId", id);
            Set(brain, "m_soundIsRanged", id != kSplitter);
            return receiver;
        }).ToArray();
        Frames(1);

        foreach (GameObject receiver in receivers)
            receiver.SendMessage("ReceiveTarget", null, SendMessageOptions.DontRequireReceiver);

        Assert.True(Playing(kSplitter));
        Assert.True(VOPlaying());
        Assert.True(Playing("IAM3_SFX_Collect_Generic_01") || Playing("IAM3_SFX_Collect_Generic_02"));
        UnityEngine.Object.DestroyImmediate(m_manager.gameObject);
        receivers[2].SendMessage("ReceiveTarget", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// On a non-title vignette the controller plays nothing. On the title the music fades in from
    /// near 0 to 1 within 0.5 s, and a second PlayMusic of the same id leaves the volume at 1.
    /// kFadeMusicOut takes it to 0 over 0.5 s, about halfway at 0.25 s, while the source keeps
    /// playing.
    /// </summary>
    [Fact]
    public void TitleMusicPlaysOnlyOnTheTitleFadesOutAndRestartsAndTheSingerSings()
    {
        MapRegionManager map = new GameObject("Map").AddComponent<MapRegionManager>();
        map.LoadedVignetteName = "VIN_SCENE_SWAMP";
        GameObject swampMusic = new GameObject("SwampMusic");
        Set(swampMusic.AddComponent<IAM3_TitleMusicController>(), "m_titleMusicId", kTitle);
        Frames(1);
        Assert.False(Playing(kTitle));
        UnityEngine.Object.DestroyImmediate(swampMusic);

        map.LoadedVignetteName = "VIN_SCENE_TITLE_START";
        GameObject title = new GameObject("TitleMusic");
        Set(title.AddComponent<IAM3_TitleMusicController>(), "m_titleMusicId", kTitle);
        Animator singer = new GameObject("Sid").AddComponent<Animator>();
        Set(singer.gameObject.AddComponent<IAM3_TitleSingManager>(), "m_singSignalName", "kTitleSidSing");
        Frames(1);
        AudioSource music = Source(kTitle);
        Assert.InRange(music.volume, 0f, 0.1f);
        Seconds(0.5f);
        Assert.Equal(1f, music.volume);
        m_manager.PlayMusic(kTitle, 0.5f, false);
        Assert.Equal(1f, music.volume);

        Emit("kFadeMusicOut");
        Seconds(0.25f);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Seconds(0.3f);
        Assert.Equal(0f, music.volume);
        Assert.True(music.isPlaying);

        // The title entered again: the music keeps its place and fades back in.
        AudioClip clip = music.clip;
        UnityEngine.Object.DestroyImmediate(title);
        Set(new GameObject("TitleMusic").AddComponent<IAM3_TitleMusicController>(), "m_titleMusicId", kTitle);
        Seconds(0.55f);
        Assert.Equal(1f, music.volume);
        Assert.Same(clip, music.clip);
        // m_stopped staying empty shows the music was never stopped and restarted.
        Assert.Empty(m_stopped);
        Emit("kFadeMusicOut");
        Seconds(0.55f);

        // kFadeMusicIn after a full fade-out stops the title at slot 0 and restarts it at volume
        // 0, reaching 1 within 0.5 s.
        Emit("kFadeMusicIn");
        Assert.Equal(new[] { kTitle + "@0" }, m_stopped);
        Assert.Equal(0f, Source(kTitle).volume);
        Seconds(0.5f);
        Assert.Equal(1f, Source(kTitle).volume);

        // The sing manager turns its signal into a TitleSing trigger on the Animator of its
        // object.
        Emit("kTitleSidSing");
        Assert.Equal(new[] { "TitleSing" }, singer.TriggerHistory);
    }
}
