/*
 * Drives four board boosts through the signal manager and checks what they leave behind: frost
 * counts, highlights, fruit scale, spawned effects, removed splitters, end poses, active state and
 * animator triggers. Each test builds pieces under the rack with Piece, registers effect prefabs
 * as resources with Asset, adds the boost and runs one frame, then calls Emit and steps time with
 * Frames or Seconds before asserting. The view's _root is where the piranha splash, the ice
 * fragment and the splitter-complete effect are expected to land. Spawned clones are looked up by
 * their "(Clone)" name.
 */
using System.Collections.Generic;
using CoreRack;
using UnityEngine;
using VelvaLia.Extentions;
using Xunit;

// The board boosts: the piranha dragger, the shovel boost, the row clear and the sloth splitter.
public class BoardBoostTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for every Fact, so each test gets its own rack, view and pieces;
    /// pieces hang under m_rack's transform.
    /// </summary>
    private readonly Rack m_rack;
    private readonly RackView m_view;

    public BoardBoostTests()
    {
        // The signal manager is added first, because Emit reaches it through
        // FenroRiaSignalManager.Instance.
        AddSignalManager();
        m_rack = new GameObject("Rack").AddComponent<Rack>();
        m_view = new GameObject("RackView").AddComponent<RackView>();
        m_view._root = new GameObject("Root");
    }

    // A piece at its cell under the rack, its fruit one unit in front of it.
    private RackPiece Piece<T>(float x, float y, int frost = 0, int food = 0) where T : RackPiece
    {
        GameObject go = new GameObject("Piece");
        go.transform.parent = m_rack.transform;
        go.transform.position = new Vector3(x, y, 0f);
        GameObject fruit = new GameObject("Fruit");
        fruit.transform.parent = go.transform;
        fruit.transform.localPosition = new Vector3(0f, 0f, -1f);
        T piece = go.AddComponent<T>();
        // Set is handed the field names as strings, so they must match RackPiece's private fields.
        // The cell takes the same x and y as the world position, and the rack stays at the origin,
        // so a piece at cell (1, 1) has its fruit at world (1, 1, -1).
        Set(piece, "m_cell", new Vector2(x, y));
        Set(piece, "m_frostCount", frost);
        Set(piece, "m_foodIndex", food);
        Set(piece, "m_fruit", fruit.transform);
        return piece;
    }

    private static GameObject Asset(string name)
    {
        GameObject prefab = Prefab(name);
        // The prefab is stored under "VignettePrefabs/" plus its name, and a spawned copy is then
        // found as that name with "(Clone)" appended.
        EngineHost.AddResource("VignettePrefabs/" + name, prefab);
        return prefab;
    }

    private static void Emit<T>(string signal, T arg)
    {
        // Some tests assert straight after an Emit with no frame stepped, such as the sloth's
        // trigger and the ice fragment, so they rely on the handler running inside EmitSignal.
        FenroRiaSignalManager.Instance.EmitSignal(signal, arg);
    }

    [Fact]
    public void PiranhaSwimsThePathBreakingOneFrostLayerPerFrostedCellThenSplashesAndHides()
    {
        Asset("IAM3_pfx_Pirahna_GB_RackSplash");
        Asset("IAM3_pfx_IceFrag");
        RackPiece dragger = Piece<RackPieceDragger>(0, 0, frost: 2);
        RackPiece plain = Piece<RackPiece>(1, 0);
        RackPiece frosted = Piece<RackPiece>(1, 1, frost: 1);
        GameObject[] highlights = { new GameObject("H0"), new GameObject("H1"), new GameObject("H2") };
        Set(m_view.SelectionHighlight, "m_highlights", new List<UnityKeyValuePair<Transform, GameObject>>
        {
            new UnityKeyValuePair<Transform, GameObject>(dragger.fruit, highlights[0]),
            new UnityKeyValuePair<Transform, GameObject>(plain.fruit, highlights[1]),
            new UnityKeyValuePair<Transform, GameObject>(frosted.fruit, highlights[2]),
        });
        GameObject piranha = new GameObject("Piranha");
        piranha.AddComponent<IAM3_PiranhaDragger>();
        // One frame lets the component start, and the piranha is expected to hide itself until it
        // is activated.
        Frames(1);
        Assert.False(piranha.activeSelf);

        Emit("kPiranhaDraggerActivate", new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) });
        Frames(2);
        Assert.True(piranha.activeSelf);
        // Activation takes one frost layer from the start cell at once (2 to 1), removes its
        // highlight and shrinks its fruit to zero scale.
        Assert.Equal(1, dragger.FrostCount);
        Assert.True(highlights[0] == null);
        Near(Vector3.zero, dragger.fruit.localScale);

        // 12 ticks stretched by 2.5 give half a second per cell: the third cell is reached at 1 s.
        Seconds(0.85f);
        // At 0.85 s the frosted cell (1, 1) still has its layer; 0.15 s more reaches it and breaks
        // it.
        Assert.Equal(1, frosted.FrostCount);
        Seconds(0.15f);
        Assert.Equal(0, frosted.FrostCount);
        // A cell loses at most one layer, so the start cell stays at 1 even though it began with
        // 2.
        Assert.Equal(1, dragger.FrostCount);
        Assert.True(highlights[2] == null);
        // The plain cell (1, 0) on the path keeps its highlight and a full-size fruit, because
        // only frosted cells are touched.
        Assert.True(highlights[1] != null);
        Near(Vector3.one, plain.fruit.localScale);

        Seconds(0.55f);
        GameObject splash = GameObject.Find("IAM3_pfx_Pirahna_GB_RackSplash(Clone)");
        Assert.Equal(m_view._root.transform, splash.transform.parent);
        // The splash appears at the last cell of the path, (1, 1), with z set to -5 in the root's
        // space.
        Near(new Vector3(1, 1, -5), splash.transform.localPosition);
        Assert.True(piranha.activeSelf);
        // The piranha stays visible through the splash and hides only after another half second.
        Seconds(0.5f);
        Assert.False(piranha.activeSelf);

        // The freeze effect is a signal of its own, apart from any path: cell (2, 3) holds no
        // piece, yet the ice fragment still appears at (2, 3, -5) under the root.
        Emit("kPiranhaDraggerFreezeEffect", new Vector2(2, 3));
        GameObject ice = GameObject.Find("IAM3_pfx_IceFrag(Clone)");
        Assert.Equal(m_view._root.transform, ice.transform.parent);
        Near(new Vector3(2, 3, -5), ice.transform.localPosition);
    }

    [Fact]
    public void ShovelPlacesTheParticlesOfTheSelectedFoodSoTheyReachItsFruitThenHides()
    {
        Piece<RackPiece>(3, 2, food: 1);
        Piece<RackPiece>(4, 2, food: 3);
        GameObject scrat = new GameObject("Scrat");
        IAM3_ScratShovelBoost shovel = scrat.AddComponent<IAM3_ScratShovelBoost>();
        // GetComponent finds an animator that comes with the boost, since the test adds none
        // itself. Its single clip is 1 s long, and the scrat is expected to be hidden 1.1 s after
        // activation.
        scrat.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { length = 1f } } };
        shovel.BlueChipParticle = Particles("BlueChip");
        shovel.BlueParticle = Particles("BlueSmash");
        shovel.DefaultChipParticle = Particles("DefaultChip");
        Frames(1);

        // The rack's selection holds the cell as well as the signal that carries it.
        m_rack.Selection.Points.Add(new Vector2(3, 2));
        Emit("KShovelBoostActivate", new Vector2(3, 2));
        // The swing and smash steps are triggered by hand with SendMessage rather than by playing
        // the clip.
        scrat.SendMessage("DoPickSwingParticle", null, SendMessageOptions.DontRequireReceiver);
        scrat.SendMessage("DoPickSmashParticle", null, SendMessageOptions.DontRequireReceiver);
        // Food index 1 gives the blue chip and blue smash effects; the food 3 piece below falls
        // back to the default chip.
        foreach (string name in new[] { "BlueChip(Clone)", "BlueSmash(Clone)" })
        {
            // The child system sends particles farthest (4 units) along the effect's forward, +x.
            GameObject effect = GameObject.Find(name);
            Assert.Equal(m_rack.transform, effect.transform.parent);
            // The fruit at (3, 2, -1), moved back 4 units along +x, gives (-1, 2, -1).
            Near(new Vector3(-1, 2, -1), effect.transform.position);
            Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
        }
        Assert.True(scrat.activeSelf);
        Seconds(1.1f);
        Assert.False(scrat.activeSelf);

        // Before the second activation, the selected point is replaced so that it matches the
        // signal's cell (4, 2).
        m_rack.Selection.Points[0] = new Vector2(4, 2);
        Emit("KShovelBoostActivate", new Vector2(4, 2));
        scrat.SendMessage("DoPickSwingParticle", null, SendMessageOptions.DontRequireReceiver);
        // The fruit at (4, 2, -1), moved back 4 units along +x, gives (0, 2, -1).
        Near(new Vector3(0, 2, -1), GameObject.Find("DefaultChip(Clone)").transform.position);
    }

    private static GameObject Particles(string name)
    {
        GameObject prefab = Prefab(name);
        // Turning the prefab 90 degrees about y points its forward along +x, the axis the expected
        // positions are offset along.
        prefab.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        ParticleSystem system = prefab.AddComponent<ParticleSystem>();
        system.startSpeed = 2f;
        system.startLifetime = 1.5f;
        // The child reaches 4 units (speed 4 times lifetime 1), farther than the parent's 3 (2
        // times 1.5), and the expected positions use the farther reach.
        GameObject child = new GameObject("Sparks");
        child.transform.parent = prefab.transform;
        system = child.AddComponent<ParticleSystem>();
        system.startSpeed = 4f;
        system.startLifetime = 1f;
        return prefab;
    }

    [Fact]
    public void SidSurfsTheRowAndRemovesTheStartSplitterOnlyWhenThePieceHadFrost()
    {
        SplitterManager splitters = m_view.gameObject.AddComponent<SplitterManager>();
        m_view._splitterManager = splitters;
        RackPiece frosted = Piece<RackPiece>(2, 1, frost: 1);
        RackPiece bare = Piece<RackPiece>(5, 1);
        GameObject frostedView = new GameObject("FrostedSplitterView");
        GameObject bareView = new GameObject("BareSplitterView");
        // The manager's map from modifier to view object lets the test check that removing a
        // splitter also destroys its view.
        Set(splitters, "m_views", new List<UnityKeyValuePair<SplitterModifier, GameObject>>
        {
            new UnityKeyValuePair<SplitterModifier, GameObject>(frosted.gameObject.AddComponent<SplitterModifier>(), frostedView),
            new UnityKeyValuePair<SplitterModifier, GameObject>(bare.gameObject.AddComponent<SplitterModifier>(), bareView),
        });
        GameObject sid = new GameObject("Sid");
        sid.AddComponent<IAM3_SidClearRowBoost>();
        Animator animator = sid.GetComponent<Animator>();
        Frames(1);

        Emit("kRowClearBoostActivate", new Vector2(2, 1));
        // The frosted start piece keeps its splitter at 0.55 s and loses it, view included, by
        // 0.65 s.
        Seconds(0.55f);
        Assert.NotNull(frosted.GetSplitter());
        Seconds(0.1f);
        Assert.Null(frosted.GetSplitter());
        Assert.True(frostedView == null);
        Seconds(2.5f);
        Assert.True(sid.activeSelf);
        // The ride lasts between 3.15 s and 3.35 s. Starting at column 2 ends it at local x 15,
        // while the start at column 5 below ends at x -8.
        Seconds(0.2f);
        Assert.False(sid.activeSelf);
        Near(new Vector3(15, 1, -10), sid.transform.localPosition);

        Emit("kRowClearBoostActivate", new Vector2(5, 1));
        Seconds(3.4f);
        Assert.False(sid.activeSelf);
        Near(new Vector3(-8, 1, -10), sid.transform.localPosition);
        // The bare start piece had no frost, so its splitter and view stay.
        Assert.NotNull(bare.GetSplitter());
        Assert.True(bareView != null);
        // The two rides leave one trigger each, in emit order.
        Assert.Equal(new[] { "LeftSurf", "RightSurf" }, animator.TriggerHistory);

        // A frosted start piece cleared before the frost callback leaves the ride to end.
        RackPiece cleared = Piece<RackPiece>(3, 1, frost: 1);
        Emit("kRowClearBoostActivate", new Vector2(3, 1));
        // The piece is destroyed right after the emit, before any frame runs.
        Object.Destroy(cleared.gameObject);
        Seconds(3.4f);
        // The sloth still ends up hidden, which shows the missing piece does not stall the ride.
        Assert.False(sid.activeSelf);
    }

    [Fact]
    public void SlothPicksTheTriggerBySplitterDirectionAndIgnoresSignalsWhileBusy()
    {
        Asset("IAM3_Splitter_Complete");
        Piece<RackPiece>(1, 1).gameObject.AddComponent<SplitterModifier>();
        // The first splitter keeps its default direction, which the trigger below shows as
        // LineSplitVertical; this one is set to Horizontal.
        Set(Piece<RackPiece>(2, 1).gameObject.AddComponent<SplitterModifier>(), "m_direction", RackConstants.VerticalDirection.Horizontal);
        GameObject sloth = new GameObject("Sloth");
        sloth.AddComponent<IAM3_SlothSplitter>();
        Animator animator = sloth.GetComponent<Animator>();
        Frames(1);

        Emit("kSlothSplitterActivate", new Vector2(1, 1));
        Emit("kSlothSplitterActivate", new Vector2(2, 1));
        // The second emit arrives while the sloth is busy and is dropped, so only one trigger is
        // recorded.
        Assert.Equal(new[] { "LineSplitVertical" }, animator.TriggerHistory);
        // The sloth stands half a unit below its cell (1, 1), at z -5.
        Near(new Vector3(1, 0.5f, -5), sloth.transform.localPosition);

        sloth.SendMessage("SlothSplitterStartShrink", null, SendMessageOptions.DontRequireReceiver);
        GameObject complete = GameObject.Find("IAM3_Splitter_Complete(Clone)");
        Assert.Equal(m_view._root.transform, complete.transform.parent);
        // The shrink step places the complete effect at the splitter's cell, (1, 1, -5), under the
        // root.
        Near(new Vector3(1, 1, -5), complete.transform.localPosition);

        Seconds(2.15f);
        // By 2.15 s the sloth is parked off the board at x 100 with zero scale, and it takes the
        // next activation again.
        Near(new Vector3(100, 0, -5), sloth.transform.localPosition);
        Near(Vector3.zero, sloth.transform.localScale);
        Emit("kSlothSplitterActivate", new Vector2(2, 1));
        Assert.Equal(new[] { "LineSplitVertical", "LineSplitHorizontal" }, animator.TriggerHistory);
    }

    [Fact]
    public void SlothDroppingAnActivationOnACellWithoutASplitterStaysFree()
    {
        Asset("IAM3_Splitter_Complete");
        Piece<RackPiece>(0, 1);
        Piece<RackPiece>(1, 1).gameObject.AddComponent<SplitterModifier>();
        GameObject sloth = new GameObject("Sloth");
        sloth.AddComponent<IAM3_SlothSplitter>();
        Frames(1);

        // Neither a piece without a splitter nor a cell without a piece leaves the sloth busy, so
        // the third activation still plays LineSplitVertical.
        Emit("kSlothSplitterActivate", new Vector2(0, 1));
        Emit("kSlothSplitterActivate", new Vector2(5, 5));
        Emit("kSlothSplitterActivate", new Vector2(1, 1));
        Assert.Equal(new[] { "LineSplitVertical" }, sloth.GetComponent<Animator>().TriggerHistory);
    }
}
