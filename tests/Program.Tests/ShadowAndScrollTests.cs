/*
 * TALDEVANShadowControl must copy its ShadowDistance into QualitySettings within the first frame.
 * ESPUVScroller must set the main texture offset to Time.time times each speed, wrapped with % 1.
 */
using UnityEngine;
using Xunit;

// The shadow distance and the UV scroll.
public class ShadowAndScrollTests : SceneTest
{
    [Fact]
    public void ShadowControlSetsTheShadowDistanceAtStart()
    {
        TALDEVANShadowControl control = new GameObject("Shadows").AddComponent<TALDEVANShadowControl>();
        control.ShadowDistance = 42f;

        Frames(1);

        Assert.Equal(42f, QualitySettings.shadowDistance);
    }

    [Fact]
    public void UVScrollerMovesTheMaterialOffsetWithTimeAndWraps()
    {
        GameObject water = new GameObject("Water");
        Renderer renderer = water.AddComponent<Renderer>();
        ESPUVScroller scroller = water.AddComponent<ESPUVScroller>();
        scroller.UScrollSpeed = 0.1f;
        scroller.VScrollSpeed = 0.5f;

        Seconds(3f);

        Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
        Assert.Equal(Time.time * 0.1f % 1, offset.x, 4);
        Assert.Equal(Time.time * 0.5f % 1, offset.y, 4);
        // After 3 s the v product 0.5 * Time.time is past 1, so an offset lying in 0 to 1 shows
        // the wrap.
        Assert.True(Time.time * 0.5f > 1f);
        Assert.InRange(offset.y, 0f, 1f);
    }
}
