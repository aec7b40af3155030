/*
 * Checks Morse blinking on a Light: half intensity for a dot, full for a dash, zero between
 * signals and a long rest after each cycle. Objects are built inactive, so every field is set
 * before the object is activated and starts running.
 */
using UnityEngine;
using Xunit;

public class MorseCodeTests : SceneTest
{
    private static LightControl LightWith(GameObject gameObject, string code)
    {
        var light = Add<Light>(gameObject);
        // shortSleepTime is the short gap between signals; sleepTime is the rest after a full
        // cycle.
        return Add<LightControl>(gameObject, "light", light, "code", code, "shortSleepTime", 0.5f, "sleepTime", 3f);
    }

    [Fact]
    public void EmitterSendsEachCharacterToTheLightOnItsObject()
    {
        var gameObject = new GameObject("Lamp");
        gameObject.SetActive(false);
        var control = LightWith(gameObject, "");
        // With LightControl disabled, only the emitter drives the light.
        control.enabled = false;
        Add<MorseCodeEmiter>(gameObject, "code", ".-x", "shortTime", 0.2f, "longTime", 1f, "sleepTime", 3f);
        gameObject.SetActive(true);

        // Traced times: the dot shows half at 0.1 s, the dash full at 0.5 s, the light is off from
        // 2.0 s to 4.1 s, and the next cycle's dot shows at 4.4 s.
        Run(0.1f);
        Assert.Equal(control.halfSignal, control.light.intensity);
        Run(0.4f);
        Assert.Equal(control.fullSignal, control.light.intensity);
        Run(1.5f);
        Assert.Equal(0f, control.light.intensity);
        Run(2.1f);
        Assert.Equal(0f, control.light.intensity);
        Run(0.3f);
        Assert.Equal(control.halfSignal, control.light.intensity);
    }

    [Fact]
    public void LightControl_BlinksItsOwnCode_AndRestsBetweenCycles()
    {
        var gameObject = new GameObject("Lamp");
        gameObject.SetActive(false);
        var control = LightWith(gameObject, ".-");
        gameObject.SetActive(true);

        // Traced times: half at 0.7 s, full at 1.2 s, off from 1.7 s to 4.5 s, and half again at
        // 4.9 s.
        Run(0.7f);
        Assert.Equal(control.halfSignal, control.light.intensity);
        Run(0.5f);
        Assert.Equal(control.fullSignal, control.light.intensity);
        Run(0.5f);
        Assert.Equal(0f, control.light.intensity);
        Run(2.8f);
        Assert.Equal(0f, control.light.intensity);
        Run(0.4f);
        Assert.Equal(control.halfSignal, control.light.intensity);
    }
}
