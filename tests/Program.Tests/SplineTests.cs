/*
 * Builds TALDEVANSpline objects from points and checks editing, evaluation, trigger, branch and
 * blend nodes, and followers. Each spline gets Start and End control points one unit past its
 * first and last points, so control 1 is the first real point and Count includes both. Evaluators
 * advance tVal by Velocity over Length each second, send trigger-node commands to their own object
 * by name and report SplineEvalFinish at the end. The later tests have game brains start such
 * evaluators on signals or animation events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Spline;
using Xunit;

// Spline editing and evaluation, the spline follower and the vignette prefab loader; the melon
// drop, the piranha jump and Sid's swim.
public class SplineTests : SceneTest
{
    // Receives what splines and evaluators send by name.
    class Probe : MonoBehaviour
    {
        /// <summary>
        /// The private methods are found only by their message names. Times keeps when each Ping
        /// arrived, for the delay check.
        /// </summary>
        public List<string> Calls = new List<string>();
        public List<float> Times = new List<float>();

        void Ping(TALDEVANSplineCmd cmd) { Calls.Add("Ping" + cmd.fValue); Times.Add(Time.time); }
        void SplineEvalFinish(TALDEVANSpline spline) { Calls.Add("Finish " + spline.name); }
        void PlaySFX(string soundId) { Calls.Add("PlaySFX " + soundId); }
        void RandomJumpStart(TALDEVANSplineCmd cmd) { Calls.Add("JumpStart"); }
    }

    class Spawned : MonoBehaviour
    {
        /// <summary>
        /// Counts instances, since a prefab gets no Awake until it is copied. The count is static,
        /// so the piranha test zeroes it first.
        /// </summary>
        public static int s_count;
        void Awake() { ++s_count; }
    }

    static TALDEVANSpline MakeSpline(string name, params Vector3[] points)
    {
        TALDEVANSpline spline = new GameObject(name).AddComponent<TALDEVANSpline>();
        foreach (Vector3 point in points)
            spline.AddPoint(point);
        return spline;
    }

    /// <summary>
    /// Sets SplineGameObject directly. One later test instead gives the IAM3 follower its private
    /// m_splineGameObject.
    /// </summary>
    static T Follower<T>(string name, TALDEVANSpline spline) where T : TALDEVANSplineEval
    {
        T evaluator = new GameObject(name).AddComponent<T>();
        evaluator.SplineGameObject = spline.gameObject;
        return evaluator;
    }

    static TALDEVANSplineCmd Cmd(string method, float fValue = 0f, float delay = 0f)
    {
        return new TALDEVANSplineCmd { MethodName = method, fValue = fValue, Delay = delay };
    }

    /// <summary>
    /// The commands run in the order given here when an evaluator crosses t.
    /// </summary>
    static void Trigger(TALDEVANSpline spline, float t, params TALDEVANSplineCmd[] commands)
    {
        Set(spline.AddTriggerNode(t), "m_commands", new List<TALDEVANSplineCmd>(commands));
    }

    [Fact]
    public void EditsShapeTheSplineAndEachEmitsSplineEdited()
    {
        List<TALDEVANSpline> edited = new List<TALDEVANSpline>();
        TALDEVANSplineSignalManager.Instance.SubscribeToSignal<TALDEVANSpline>(TALDEVANSplineSignalManager.kSplineEdited, edited.Add);
        TALDEVANSpline spline = new GameObject("Path").AddComponent<TALDEVANSpline>();
        // Checks that each edit raises kSplineEdited at least once and that the latest event names
        // this spline.
        void Edit(Action edit)
        {
            int before = edited.Count;
            edit();
            Assert.True(edited.Count > before);
            Assert.Same(spline, edited[edited.Count - 1]);
        }

        // Points at x 0, 2, 4 and 6 give six control points: Start at -1 and End at 7, with a
        // length of 6 over the real points only.
        foreach (float x in new[] { 0f, 2f, 4f, 6f })
            Edit(() => spline.AddPoint(new Vector3(x, 0, 0)));
        Assert.Equal(6, spline.Count());
        Assert.Equal("Start", spline.GetControlPoint(0).name);
        Near(new Vector3(-1, 0, 0), spline.GetControlPoint(0).transform.position);
        Near(new Vector3(7, 0, 0), spline.GetControlPoint(5).transform.position);
        Assert.Equal(6f, spline.Length, 2);

        // Control 1 is the point at 0, so the new point lands between 0 and 2, near 1, at index 2.
        Edit(() => spline.InsertPointAfter(spline.GetControlPoint(1)));
        Assert.InRange(spline.GetControlPoint(2).transform.position.x, 0.5f, 1.5f);
        TALDEVANSplinePoint appended = null;
        // Index 5 is now the last real point, at 6, so the appended point takes index 6 ahead of
        // End before it is removed.
        Edit(() => appended = spline.InsertPointAfter(spline.GetControlPoint(5)));
        Assert.Same(appended, spline.GetControlPoint(6));
        Edit(() => spline.RemovePoint(appended));
        TALDEVANSplinePoint inserted = null;
        // Control 4 is the point at 4, so the new point lands near 3 and takes index 4. Removing
        // control 2, the point near 1, then leaves seven control points.
        Edit(() => inserted = spline.InsertPointBefore(spline.GetControlPoint(4)));
        Assert.Same(inserted, spline.GetControlPoint(4));
        Assert.InRange(inserted.transform.position.x, 2.5f, 3.5f);
        TALDEVANSplinePoint removed = spline.GetControlPoint(2);
        Edit(() => spline.RemovePoint(removed));
        Assert.True(removed == null);
        Assert.Equal(7, spline.Count());
        // Raising control 2 to y 1 bends the path, so the length grows past 6.
        Edit(() => spline.SetPoint(2, 2, 1, 0));
        Assert.True(spline.Length > 6.1f);
        Edit(() => spline.SetPointRotation(2, Quaternion.identity));

        // Trigger nodes are kept sorted by tVal, so 0.2, added second, ends up at index 0.
        // Removing index 1 leaves only that node.
        Edit(() => spline.AddTriggerNode(0.7f));
        Edit(() => spline.AddTriggerNode(0.2f));
        Assert.Equal(0.2f, spline.GetTriggerNode(0).tVal);
        Assert.Equal("Trigger_002", spline.GetTriggerNode(1).name);
        Edit(() => spline.RemoveTriggerNodeAt(1));
        Assert.Equal(1, spline.TriggerNodeCount());
        Edit(() => spline.AddBranchNode(0.5f));
        Edit(() => spline.AddScaleNode(0.5f));
        Edit(() => spline.AddAnchorNode(0.3f));
        TALDEVANSplineBlendNode rotationNode = null;
        // A new rotation node at 0.9 faces along the path, here +x.
        Edit(() => rotationNode = spline.AddRotationNode(0.9f));
        Near(new Vector3(1, 0, 0), rotationNode.transform.rotation * Vector3.forward, 0.05f);

        // Flattening on Y at 0 brings the raised point back to y 0.
        Edit(() => spline.MakePlanar(spline, TALDEVANSpline.Plane.Y, 0f));
        Assert.Equal(0f, spline.GetControlPoint(2).transform.position.y, 4);
        // Control 5 is the last real point. Reversing makes it control 1, maps the trigger at 0.2
        // to 0.8 and keeps the End name at index 6.
        Vector3 last = spline.GetControlPoint(5).transform.position;
        Edit(() => spline.ReverseSpline());
        Near(last, spline.GetControlPoint(1).transform.position);
        Assert.Equal(0.8f, spline.GetTriggerNode(0).tVal, 4);
        Assert.Equal("End", spline.GetControlPoint(6).name);

        // The real points span 0 to 6, so the origin moves to x 3 while the points keep their
        // world positions.
        spline.CenterOrigin();
        Near(new Vector3(3, 0, 0), spline.transform.position);
        Near(last, spline.GetControlPoint(1).transform.position);

        // Looping destroys the last real point, which leaves the list on its own.
        float openLength = spline.Length;
        // Closing the loop leaves six live control points and adds a closing segment, so the
        // length grows.
        Edit(() => spline.MakeLoop());
        Assert.True(spline.IsLooped);
        Assert.Equal(6, spline.Count());
        for (int i = 0; i < spline.Count(); ++i)
            Assert.True(spline.GetControlPoint(i) != null);
        Assert.True(spline.Length > openLength);
    }

    /// <summary>
    /// The real points are at 0, 1 and 2. The nearest to 0.4 is the one at 0, control 1, so the new
    /// point becomes control 2 and the point at 1 moves to control 3.
    /// </summary>
    [Fact]
    public void InsertPointAfterClosestGoesAfterTheNearestRealPoint()
    {
        TALDEVANSpline spline = MakeSpline("Path", new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0));
        Near(new Vector3(-1, 0, 0), spline.GetControlPoint(0).transform.position);

        TALDEVANSplinePoint point = spline.InsertPointAfterClosest(new Vector3(0.4f, 0, 0));

        Assert.Same(point, spline.GetControlPoint(2));
        Near(new Vector3(1, 0, 0), spline.GetControlPoint(3).transform.position);
    }

    /// <summary>
    /// The corner point at (4,0,0) sits between t 0.3 and 0.7 and evaluates to itself. At t 0 the
    /// path faces +x, and t 1 gives the last point, with End as control 4 one unit past it at
    /// (4,0,5).
    /// </summary>
    [Fact]
    public void EvaluationFollowsTheCurveThroughItsPoints()
    {
        TALDEVANSpline spline = MakeSpline("Path", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 4));
        Vector3 pos = Vector3.zero;
        Quaternion rot = Quaternion.identity;

        float cornerT = spline.GetControlPoint(2).tVal;
        Assert.InRange(cornerT, 0.3f, 0.7f);
        Assert.True(spline.Evaluate(cornerT, ref pos));
        Near(new Vector3(4, 0, 0), pos);
        Assert.True(spline.Evaluate(0f, ref pos, ref rot));
        Near(Vector3.zero, pos);
        Near(new Vector3(1, 0, 0), rot * Vector3.forward, 0.15f);
        Assert.True(spline.Evaluate(1f, ref pos));
        Near(new Vector3(4, 0, 4), pos);
        Near(new Vector3(4, 0, 5), spline.GetControlPoint(4).transform.position);

        int seg = 0;
        float segT = 0f;
        // t 0.9 lies past the corner in segment 2, which fits numbering each segment by its
        // starting control point. t 1.5 is out of range and returns false.
        Assert.True(spline.FindSegmentForT(0.9f, ref seg, ref segT));
        Assert.Equal(2, seg);
        Assert.False(spline.FindSegmentForT(1.5f, ref seg, ref segT));

        // An evaluator runs to the end at its velocity and reports it once.
        TALDEVANSplineEval evaluator = Follower<TALDEVANSplineEval>("Cart", spline);
        Probe probe = evaluator.gameObject.AddComponent<Probe>();
        evaluator.Velocity = spline.Length;
        Seconds(0.5f);
        Assert.Equal(0.5f, evaluator.tVal, 2);
        Assert.True(spline.Evaluate(evaluator.tVal, ref pos));
        Near(pos, evaluator.transform.position);
        Seconds(1f);
        Near(new Vector3(4, 0, 4), evaluator.transform.position);
        Near(new Vector3(0, 0, 1), evaluator.transform.forward, 0.1f);
        Assert.Equal(new[] { "Finish Path" }, probe.Calls);
    }

    /// <summary>
    /// Velocity 2 on a length of 4 gives t 0.5 after one second, at x 2.
    /// </summary>
    [Fact]
    public void AFollowerWhoseSceneNamesItsSplineObjectFollowsIt()
    {
        TALDEVANSpline spline = MakeSpline("Path", new Vector3(0, 0, 0), new Vector3(4, 0, 0));
        IAM3_SplineEval evaluator = new GameObject("Swimmer").AddComponent<IAM3_SplineEval>();
        Set(evaluator, "m_splineGameObject", spline.gameObject);
        evaluator.Velocity = 2f;

        Seconds(1f);
        Assert.Equal(0.5f, evaluator.tVal, 2);
        Near(new Vector3(2, 0, 0), evaluator.transform.position);
    }

    /// <summary>
    /// The node sits at 0.5 of a 20-long spline, so at velocity 10 it is reached at 1 s, when Ping1
    /// arrives. Ping2 has a 0.5 s delay and arrives 0.5 s later, within one frame. PlaySFX_SC goes
    /// to the IAM3_SoundScript on the same object and plays through the manager.
    /// </summary>
    [Fact]
    public void TriggerCommandsReachTheEvaluatorEitherWayAtOnceOrDelayed()
    {
        AddSignalManager();
        SVSoundManager sound = new GameObject("Sound").AddComponent<SVSoundManager>();
        TALDEVANSpline spline = MakeSpline("Path", new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 0));
        TALDEVANSplineCmd playSound = Cmd("PlaySFX_SC");
        playSound.AuxStrValue = "IAM3_SFX_Piranha_Drag_Start";
        Trigger(spline, 0.5f, Cmd("Ping", 1f), Cmd("Ping", 2f, 0.5f), playSound);
        TALDEVANSplineEval evaluator = Follower<TALDEVANSplineEval>("Cart", spline);
        Probe probe = evaluator.gameObject.AddComponent<Probe>();
        evaluator.gameObject.AddComponent<IAM3_SoundScript>();
        evaluator.Velocity = 10f;

        Seconds(1.55f);
        Assert.Equal(new[] { "Ping1", "Ping2" }, probe.Calls);
        Assert.True(sound.IAM3_IsSoundIdPlaying("IAM3_SFX_Piranha_Drag_Start"));
        Assert.Equal(1f, probe.Times[0], 1);
        Assert.InRange(probe.Times[1] - probe.Times[0], 0.5f, 0.5f + kFrame * 1.1f);

        // Back across the node; the delayed command is then dropped.
        probe.Calls.Clear();
        // At 1.55 s the cart is at 15.5, t 0.775. Moving 0.7 s at -10 takes it to 8.5 and crosses
        // the node at 10 after 0.55 s, so Ping1 fires again. Ping2 would then be due at 1.05 s,
        // but ClearDelayedCommands runs at 0.7 s, so it never comes.
        evaluator.Velocity = -10f;
        Seconds(0.7f);
        Assert.Equal(new[] { "Ping1" }, probe.Calls);
        spline.ClearDelayedCommands();
        Seconds(0.5f);
        Assert.Equal(new[] { "Ping1" }, probe.Calls);
    }

    /// <summary>
    /// A speed of 0.2 of the length per second moves t by 0.2 in one second, wrapping 0.9 to 0.1.
    /// The nodes at 0.95 and 0.05 fire in that order, and the one at 0.5 is never crossed.
    /// </summary>
    [Fact]
    public void ALoopedSplineWrapsAndRunsItsNodesOncePerLap()
    {
        TALDEVANSpline loop = MakeSpline("Loop", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(0, 0, 4), new Vector3(0, 0, 0));
        loop.MakeLoop();
        Trigger(loop, 0.95f, Cmd("Ping", 1f));
        Trigger(loop, 0.5f, Cmd("Ping", 2f));
        Trigger(loop, 0.05f, Cmd("Ping", 3f));
        TALDEVANSplineEval evaluator = Follower<TALDEVANSplineEval>("Cart", loop);
        Probe probe = evaluator.gameObject.AddComponent<Probe>();
        evaluator.tVal = 0.9f;
        evaluator.Velocity = loop.Length * 0.2f;

        Seconds(1f);

        Assert.Equal(0.1f, evaluator.tVal, 2);
        Vector3 pos = Vector3.zero;
        loop.Evaluate(0.1f, ref pos);
        Near(pos, evaluator.transform.position, 0.05f);
        Assert.Equal(new[] { "Ping1", "Ping3" }, probe.Calls);
    }

    /// <summary>
    /// The branch node sits at x 5 of the 10-long main spline and is reached at 0.5 s at velocity
    /// 10. By 0.6 s the cart follows the branch, which starts at (5,0,0) and heads +z, and 0.3 s
    /// later it is still at x 5 with z between 1 and 4. Destroying the branch removes it from
    /// node.Branches.
    /// </summary>
    [Fact]
    public void AnEvaluatorPassingABranchNodeContinuesOnABranchFromItsStart()
    {
        TALDEVANSpline main = MakeSpline("Main", new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(10, 0, 0));
        TALDEVANSplineBranchNode node = main.AddBranchNode(0.5f);
        TALDEVANSpline branch = MakeSpline("Branch", new Vector3(5, 0, 0), new Vector3(5, 0, 5), new Vector3(5, 0, 10));
        branch.transform.SetParent(node.transform);
        node.Branches.Add(branch);
        TALDEVANSplineEval evaluator = Follower<TALDEVANSplineEval>("Cart", main);
        evaluator.Velocity = 10f;

        Seconds(0.6f);
        Assert.Same(branch.gameObject, evaluator.SplineGameObject);
        Seconds(0.3f);
        Assert.Equal(5f, evaluator.transform.position.x, 2);
        Assert.InRange(evaluator.transform.position.z, 1f, 4f);

        UnityEngine.Object.DestroyImmediate(branch.gameObject);
        Assert.Empty(node.Branches);
    }

    [Fact]
    public void BlendNodesWeighRotationAndScaleFromTheirBlendInToTheirBlendOut()
    {
        TALDEVANSpline spline = MakeSpline("Path", new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 0));
        // The rotation node is set to face +z while the path faces +x. At the node the path takes
        // the node's rotation, midway from BlendInT the forward lies 45 degrees between the two,
        // and past BlendOutT it is +x again.
        TALDEVANSplineBlendNode turn = spline.AddRotationNode(0.5f);
        turn.transform.rotation = Quaternion.identity;
        // Scale 3 at the node gives 2 midway to BlendOutT and 1 at BlendInT, so the weight runs
        // linearly from 0 at the blend edges to 1 at the node.
        TALDEVANSplineBlendNode grow = spline.AddScaleNode(0.5f);
        grow.transform.localScale = new Vector3(3, 3, 3);
        Quaternion rot = Quaternion.identity;
        Vector3 scale = Vector3.zero;

        spline.GetRotation(0.5f, ref rot);
        Near(new Vector3(0, 0, 1), rot * Vector3.forward);
        spline.GetRotation((turn.BlendInT + 0.5f) / 2, ref rot);
        Near(new Vector3(0.7071f, 0, 0.7071f), rot * Vector3.forward);
        spline.GetRotation(turn.BlendOutT + 0.01f, ref rot);
        Near(new Vector3(1, 0, 0), rot * Vector3.forward);
        spline.GetScale((grow.BlendOutT + 0.5f) / 2, ref scale);
        Near(new Vector3(2, 2, 2), scale);
        spline.GetScale(grow.BlendInT, ref scale);
        Near(Vector3.one, scale);
    }

    /// <summary>
    /// The path faces +z, yaw 0, and the cart starts at yaw 350. A smoother of 0.5 covers half the
    /// 10 degree gap in one frame, reaching 355 instead of turning back through 180.
    /// </summary>
    [Fact]
    public void SmoothRotationEasesTheShortestWayRound()
    {
        TALDEVANSpline path = MakeSpline("Path", new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20));
        TALDEVANSplineEval evaluator = Follower<TALDEVANSplineEval>("Cart", path);
        Set(evaluator, "m_smoothRotation", true);
        Set(evaluator, "m_rotationSmoother", 0.5f);
        evaluator.transform.rotation = Quaternion.Euler(0, 350, 0);
        evaluator.Velocity = 1f;

        Frames(1);

        Assert.Equal(355f, evaluator.transform.rotation.eulerAngles.y, 1);
    }

    /// <summary>
    /// The cart starts inactive so its prefab and finish-trigger fields are set before its first
    /// messages. The evaluator copies the template as Track(Clone), and the trigger at 0.25 runs
    /// SetSplineY 3, lifting the copy. At velocity 10 on length 10 the cart is at (5,3,0) after 0.5
    /// s. By 1.1 s the end has set Arrive on the Receiver object and sent PlaySFX before the finish
    /// message.
    /// </summary>
    [Fact]
    public void SplineEvalFollowsItsPrefabSplineTakesSetSplineYAndTriggersTheReceiverAtTheEnd()
    {
        TALDEVANSpline template = MakeSpline("Track", new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(10, 0, 0));
        Trigger(template, 0.25f, new TALDEVANSplineCmd { MethodName = "SetSplineY", fValue = 3f });
        EngineHost.MarkPrefab(template.gameObject);
        Animator receiver = new GameObject("Receiver").AddComponent<Animator>();
        GameObject cart = new GameObject("Cart");
        cart.SetActive(false);
        IAM3_SplineEval evaluator = cart.AddComponent<IAM3_SplineEval>();
        evaluator.m_splinePrefab = template.gameObject;
        evaluator.Velocity = 10f;
        IAM3_SplineFinishAnimTrigger finish = cart.AddComponent<IAM3_SplineFinishAnimTrigger>();
        Set(finish, "m_receiverName", "Receiver");
        Set(finish, "m_triggerName", "Arrive");
        Set(finish, "m_soundId", "SFX_Arrive");
        Probe probe = cart.AddComponent<Probe>();
        cart.SetActive(true);

        Seconds(0.5f);
        GameObject track = evaluator.SplineGameObject;
        Assert.Equal(3f, track.transform.position.y);
        Near(new Vector3(5, 3, 0), cart.transform.position, 0.1f);
        Assert.False(receiver.IsTriggerSet("Arrive"));
        Seconds(0.6f);
        Assert.True(receiver.IsTriggerSet("Arrive"));
        Assert.Equal(new[] { "PlaySFX SFX_Arrive", "Finish Track(Clone)" }, probe.Calls);

        // The copied track goes with the cart within two frames.
        UnityEngine.Object.Destroy(cart);
        Frames(2);
        Assert.True(track == null);
    }

    /// <summary>
    /// The loader starts inactive so its private lists are set first. After 0.5 s a rider copy
    /// follows the wide spline's copy, 5 units along at velocity 10, and Vignette_LOADED sits under
    /// GameRoot. At 1080 by 1920 a new rider copy follows the tall spline instead, and
    /// GetListOfPrefabsUsed names each prefab once.
    /// </summary>
    [Fact]
    public void PrefabLoaderPointsItsEvaluatorsAtTheSplineThatFitsTheScreen()
    {
        GameObject wide = MakeSpline("Wide", new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 0)).gameObject;
        GameObject tall = MakeSpline("Tall", new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(0, 20, 0)).gameObject;
        EngineHost.MarkPrefab(wide);
        EngineHost.MarkPrefab(tall);
        GameObject rider = Prefab("Rider");
        rider.AddComponent<TALDEVANSplineEval>().Velocity = 10f;
        GameObject gameRoot = new GameObject("GameRoot");
        GameObject host = new GameObject("Vignette");
        host.SetActive(false);
        IAM3_VignettePrefabLoader loader = host.AddComponent<IAM3_VignettePrefabLoader>();
        IAM3_VignettePrefabLoader.SplineEntry entry = new IAM3_VignettePrefabLoader.SplineEntry { m_evaluatorPrefabs = new List<GameObject> { rider }, m_wideSplinePrefab = wide, m_tallSplinePrefab = tall };
        Set(loader, "m_genericPrefabs", new List<GameObject>());
        Set(loader, "m_splineEntries", new List<IAM3_VignettePrefabLoader.SplineEntry> { entry });
        host.SetActive(true);

        Seconds(0.5f);
        TALDEVANSplineEval evaluator = GameObject.Find("Rider(Clone)").GetComponent<TALDEVANSplineEval>();
        Assert.Same(entry.WideSplineInstance, evaluator.SplineGameObject);
        Assert.Same(gameRoot.transform, GameObject.Find("Vignette_LOADED").transform.parent);
        Assert.InRange(evaluator.transform.position.x, 2f, 8f);

        EngineHost.SetScreenSize(1080, 1920);
        Seconds(0.5f);
        evaluator = GameObject.Find("Rider(Clone)").GetComponent<TALDEVANSplineEval>();
        Assert.Same(entry.TallSplineInstance, evaluator.SplineGameObject);
        Assert.InRange(evaluator.transform.position.y, 2f, 8f);
        Assert.Equal(new HashSet<string> { "Rider", "Wide", "Tall" }, loader.GetListOfPrefabsUsed());
    }

    /// <summary>
    /// Before SpawnMelon the melon stays hidden and the dodo stays at t 0 for ten frames. After it
    /// the melon shows and the dodo moves at splineSpeed 5 on a 10-long path, reaching t 0.5 after
    /// one second.
    /// </summary>
    [Fact]
    public void MelonDropSendsTheDodoAlongItsSplineAndShowsTheMelon()
    {
        AddSignalManager();
        TALDEVANSpline path = MakeSpline("DodoPath", new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(10, 0, 0));
        IAM3_SplineEval dodo = Follower<IAM3_SplineEval>("Dodo", path);
        dodo.gameObject.AddComponent<IAM3_Dodo_Drop_Brain>().splineSpeed = 5f;
        GameObject melon = new GameObject("Melon");
        melon.AddComponent<IAM3_Dodo_Melon_Drop_Brain>();
        GameObject tree = new GameObject("Tree");
        tree.AddComponent<IAM3_MelonDrop_Brain>();

        Frames(10);
        Assert.False(melon.activeSelf);
        Assert.Equal(0f, dodo.tVal);

        tree.SendMessage("SpawnMelon", new AnimationEvent(), SendMessageOptions.DontRequireReceiver);
        Seconds(1f);

        Assert.True(melon.activeSelf);
        Assert.Equal(0.5f, dodo.tVal, 2);
        Near(new Vector3(5, 0, 0), dodo.transform.position, 0.1f);
    }

    /// <summary>
    /// t stays 0 until kStartSidSwim. After it, m_speed 4 on a 10-long path gives t 0.4 after one
    /// second.
    /// </summary>
    [Fact]
    public void StartSidSwimSetsTheEvaluatorGoingAtItsSpeed()
    {
        AddSignalManager();
        TALDEVANSpline path = MakeSpline("SwimPath", new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(10, 0, 0));
        TALDEVANSplineEval sid = Follower<TALDEVANSplineEval>("Sid", path);
        Set(sid.gameObject.AddComponent<IAM3_SidStartSwimBrain>(), "m_speed", 4f);

        Frames(10);
        Assert.Equal(0f, sid.tVal);

        FenroRiaSignalManager.Instance.EmitSignal("kStartSidSwim");
        Seconds(1f);

        Assert.Equal(0.4f, sid.tVal, 2);
        Assert.InRange(sid.transform.position.x, 2f, 6f);
    }

    /// <summary>
    /// The pond is lapped four times a second, so 22 s gives about 88 crossings of the start node,
    /// each also sent to Probe. Jump must fire on 30 to 80 percent of those crossings. Each jump
    /// spawns a splash at start and at landing, though the last landing may not be reached before
    /// velocity drops to 0; a landing without a jump spawns none. All splash copies are gone 2.1 s
    /// later.
    /// </summary>
    [Fact]
    public void PiranhaJumpsAboutFiveInNinePassesAndSplashesOnLandingOnlyAfterAJump()
    {
        Spawned.s_count = 0;
        TALDEVANSpline pond = MakeSpline("Pond", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(0, 0, 4), new Vector3(0, 0, 0));
        pond.MakeLoop();
        GameObject splash = Prefab("Splash");
        splash.AddComponent<Spawned>();
        Trigger(pond, 0.25f, new TALDEVANSplineCmd { MethodName = "RandomJumpStart", GameObj = splash });
        Trigger(pond, 0.75f, new TALDEVANSplineCmd { MethodName = "RandomJumpEnd", GameObj = splash });
        TALDEVANSplineEval piranha = Follower<TALDEVANSplineEval>("Piranha", pond);
        piranha.gameObject.AddComponent<IAM3_PiranhaBrain>();
        Probe probe = piranha.gameObject.AddComponent<Probe>();
        Animator animator = piranha.GetComponent<Animator>();
        piranha.Velocity = pond.Length * 4f;

        // Frames step until the first Jump, so the splash check comes right after a jump.
        while (animator.TriggerHistory.Count == 0)
            Frames(1);
        Assert.True(GameObject.Find("Splash(Clone)") != null);
        Seconds(22f);
        piranha.Velocity = 0f;

        int jumps = animator.TriggerHistory.Count;
        Assert.All(animator.TriggerHistory, trigger => Assert.Equal("Jump", trigger));
        Assert.True(probe.Calls.Count > 85);
        Assert.InRange(jumps, probe.Calls.Count * 0.3f, probe.Calls.Count * 0.8f);
        Assert.InRange(Spawned.s_count, 2 * jumps - 1, 2 * jumps);
        Seconds(2.1f);
        Assert.True(GameObject.Find("Splash(Clone)") == null);
    }
}
