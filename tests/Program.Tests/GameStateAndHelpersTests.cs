/*
 * Runs one test over the game-state lifecycle, the curve container's duration, the delayed and
 * immediate destroy helpers, and the unscaled wait.
 */
using System.Collections;
using UnityEngine;
using VelvaLia.Spline;
using VelvaLia.State.Api;
using VelvaLia.State.Impl;
using VelvaLia.Util.Impl;
using Xunit;

// The game state, coroutines, the curve container and the object helpers.
public class GameStateAndHelpersTests : SceneTest
{
    /// <summary>
    /// Empty subclass; the state's name is read from this type's name.
    /// </summary>
    class Playing : TALDEVANGameState
    {
    }

    [Fact]
    public void StateLifecycleUnscaledWaitCurveDurationAndDestroyHelpers()
    {
        IESPGameState state = new Playing();
        state.Initialize();
        Assert.Equal("Playing", state.StateName);
        state.OnEnter();
        Assert.True(state.Active);
        state.OnExit();
        Assert.False(state.Active);

        GameObject host = new GameObject("Host");
        TALDEVANAnimationCurveContainer container = host.AddComponent<TALDEVANAnimationCurveContainer>();
        container.AnimCurve = new AnimationCurve(new Keyframe(0.5f, 0f), new Keyframe(1f, 1f), new Keyframe(2.5f, 0f));
        // Duration runs from the first key to the last: 2.5 - 0.5 = 2.
        Assert.Equal(2f, container.Duration);

        GameObject later = new GameObject("Later");
        TALDEVANGameObject.Exterminate(later, 0.5f);
        // The immediate destroy removes the object within the same frame.
        TALDEVANGameObject.ExterminateImmediate(new GameObject("Now"));
        Assert.Null(GameObject.Find("Now"));
        Seconds(0.4f);
        Assert.True(later != null);
        Seconds(0.2f);
        Assert.True(later == null);

        bool waited = false;
        IEnumerator Wait()
        {
            yield return TALDEVANCoroutines.WaitForUnscaledSeconds(1f);
            waited = true;
        }
        // At time scale 0.25, the one-second wait still ends after more than 58 frames and by 62,
        // so it does not stretch with the scale.
        Time.timeScale = 0.25f;
        container.StartCoroutine(Wait());
        Frames(58);
        Assert.False(waited);
        Frames(4);
        Assert.True(waited);
    }
}
