/*
 * Builds a vignette scene in code, steps it for 300 frames of 1/60 s while emitting board signals
 * at fixed frames, and prints what changed. Managers, placeholder prefabs, a 3 by 3 rack and its
 * view, the characters, a spline swimmer and the title are created first. The state of every piece
 * is saved before the loop. During the loop, sound slots are checked after each step. Afterwards
 * it prints animator triggers, the sounds heard, each piece before and after, and where the
 * swimmer ended, then shuts the host down.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CoreRack;
using UnityEngine;
using VelvaLia.Extentions;
using VelvaLia.Spline;
using VelvaLia.Util.Impl;

/// <summary>
/// The start: does Unity's part for one vignette scene. It builds the scene as a Unity scene would
/// hold it, runs five seconds of frames with the board's signals emitted as the game would, prints
/// what came of it and exits.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame's time step; the loop's 300 frames make five seconds.
    /// </summary>
    private const float kFrame = 1f / 60f;

    public static int Main(string[] args)
    {
        new GameObject("SignalManager").AddComponent<FenroRiaSignalManager>();
        SVSoundManager sound = new GameObject("SoundManager").AddComponent<SVSoundManager>();
        new GameObject("PoolableManager").AddComponent<TALDEVANPoolableManager>();
        // The first command-line argument names the vignette; with none, the title start vignette
        // is loaded.
        new GameObject("MapRegionManager").AddComponent<MapRegionManager>().LoadedVignetteName = args.Length > 0 ? args[0] : "VIN_SCENE_TITLE_START";

        // The art is missing: blank placeholder prefabs stand under the paths the scripts load.
        foreach (string asset in new[] { "IAM3_pfx_Pirahna_GB_RackSplash", "IAM3_pfx_IceFrag" })
        {
            GameObject placeholder = new GameObject(asset);
            EngineHost.MarkPrefab(placeholder);
            EngineHost.AddResource("VignettePrefabs/" + asset, placeholder);
        }

        // A rack of 3 by 3: the left column frosted, the splitter on the frosted piece at (0, 2).
        Rack rack = new GameObject("Rack").AddComponent<Rack>();
        RackView view = new GameObject("RackView").AddComponent<RackView>();
        // The sound manager checks whether a sound script sits under this root to choose board or
        // scene distances.
        view._root = new GameObject("BoardRoot");
        view._splitterManager = view.gameObject.AddComponent<SplitterManager>();
        List<RackPiece> pieces = new List<RackPiece>();
        for (int y = 0; y < 3; ++y)
        {
            for (int x = 0; x < 3; ++x)
            {
                GameObject go = new GameObject("Piece " + x + "," + y);
                go.transform.SetParent(rack.transform);
                go.transform.position = new Vector3(x, y, 0f);
                GameObject fruit = new GameObject("Fruit");
                fruit.transform.SetParent(go.transform, false);
                // Only the piece at (1, 0) is a RackPieceDragger; every other piece is a plain
                // RackPiece.
                RackPiece piece = x == 1 && y == 0 ? go.AddComponent<RackPieceDragger>() : go.AddComponent<RackPiece>();
                // RackPiece exposes only getters, so its serialized fields are written through
                // reflection.
                Set(piece, "m_cell", new Vector2(x, y));
                // Column x = 0 gets two frost layers; the other columns get none.
                Set(piece, "m_frostCount", x == 0 ? 2 : 0);
                Set(piece, "m_fruit", fruit.transform);
                pieces.Add(piece);
            }
        }
        // Pieces were added row by row at index y * 3 + x, so index 6 is cell (0, 2), the frosted
        // piece on the left column.
        SplitterModifier splitter = pieces[6].gameObject.AddComponent<SplitterModifier>();
        // Registers the splitter with a view object, so removing the splitter has a view to
        // destroy.
        Set(view._splitterManager, "m_views", new List<UnityKeyValuePair<SplitterModifier, GameObject>>
        {
            new UnityKeyValuePair<SplitterModifier, GameObject>(splitter, new GameObject("SplitterView"))
        });

        // The characters.
        new GameObject("Dodo").AddComponent<IAM3_DodoSpitwadBrain>();
        Animator dodo = new GameObject("DodoReact").AddComponent<Animator>();
        dodo.gameObject.AddComponent<IAM3_DodoReactToSpitWad>();
        GameObject piranha = new GameObject("Piranha");
        piranha.AddComponent<IAM3_PiranhaDragger>();
        piranha.AddComponent<IAM3_SoundScript>();
        GameObject sid = new GameObject("Sid");
        sid.AddComponent<IAM3_SidClearRowBoost>();
        sid.AddComponent<IAM3_SoundScript>();

        TALDEVANSpline spline = new GameObject("SwimSpline").AddComponent<TALDEVANSpline>();
        // The tag matches the follower's m_splineTagName set below.
        spline.gameObject.tag = "SwimSpline";
        foreach (Vector3 point in new[] { new Vector3(0f, 0f, 0f), new Vector3(4f, 0f, 2f), new Vector3(8f, 0f, 0f), new Vector3(12f, 0f, 2f) })
            spline.AddPoint(point);
        IAM3_SplineEval follower = new GameObject("Swimmer").AddComponent<IAM3_SplineEval>();
        follower.m_splineTagName = "SwimSpline";
        follower.Velocity = 2f;

        GameObject title = new GameObject("Title");
        Set(title.AddComponent<IAM3_TitleMusicController>(), "m_titleMusicId", "IAM3_MUS_Title");
        title.AddComponent<IAM3_SoundScript>();

        // Snapshot taken before any frame runs; the printout pairs it by index with the state
        // after.
        List<string> before = pieces.ConvertAll(Describe);

        // Five seconds at 60 frames a second, the board's signals at set frames.
        List<string> sounds = new List<string>();
        HashSet<AudioClip> heard = new HashSet<AudioClip>();
        for (int frame = 1; frame <= 300; ++frame)
        {
            // Fires on frames 30, 60, 90, 120 and 150: five signals in all.
            if (frame % 30 == 0 && frame <= 150)
                FenroRiaSignalManager.Instance.EmitSignal("kDecideIfSpitWadIsFired");
            if (frame == 60)
                FenroRiaSignalManager.Instance.EmitSignal("kPiranhaDraggerActivate", new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) });
            if (frame == 90)
                FenroRiaSignalManager.Instance.EmitSignal("kRowClearBoostActivate", new Vector2(0, 2));
            EngineHost.Step(kFrame);
            // PlaySoundEvent creates a new clip for each play, so HashSet.Add lists each play
            // once, at the first frame it is seen playing, even when an id repeats.
            foreach (AudioSource source in sound.GetComponentsInChildren<AudioSource>())
            {
                if (source.isPlaying && heard.Add(source.clip))
                    sounds.Add(string.Format("{0:F2}s {1}", Time.time, source.clip.name));
            }
        }

        foreach (Animator animator in new[] { dodo, piranha.GetComponent<Animator>(), sid.GetComponent<Animator>() })
            Console.WriteLine("triggers of " + animator.name + ": " + string.Join(", ", animator.TriggerHistory));
        Console.WriteLine("sounds played: " + string.Join(", ", sounds));
        // before and pieces share their index, so each line shows one piece's start and end.
        for (int i = 0; i < pieces.Count; ++i)
            Console.WriteLine("piece " + pieces[i].Cell + ": " + before[i] + " -> " + Describe(pieces[i]));
        Console.WriteLine("swimmer at t " + follower.tVal.ToString("F2") + ", position " + follower.transform.position);

        EngineHost.Quit();
        EngineHost.Reset();
        return 0;
    }

    private static string Describe(RackPiece piece)
    {
        // Reports whether a SplitterModifier component is still on the piece.
        return "frost " + piece.FrostCount + ", splitter " + (piece.GetSplitter() != null ? "yes" : "no");
    }

    // Sets a serialized field, as the scene file does.
    private static void Set(object target, string field, object value)
    {
        // GetField with NonPublic does not return private fields declared on a base class. Setting
        // m_cell on a RackPieceDragger therefore needs the climb to RackPiece. A field that is not
        // found anywhere changes nothing.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo info = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
    }
}
