/*
 * Tests for three extension helpers: RectTransform.BounceOnce, string Translate against
 * LocalizationManager texts, and BigValueToString on doubles. Each test calls the helper once and
 * checks its effect step by step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ExtensionMethodsTests
{
    public ExtensionMethodsTests()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void BounceOnceMovesLocallyByTheBounceAfterTheDelayAndBack()
    {
        var parent = new GameObject("Panel").transform;
        // The parent is placed at x = 100 so the test can show that the bounce works in local
        // coordinates.
        parent.position = new Vector3(100f, 0f, 0f);
        var rt = new GameObject("Button").AddComponent<RectTransform>();
        rt.SetParent(parent);
        rt.localPosition = new Vector3(10f, 0f, 0f);
        bool done = false;

        // With a 0.25 s delay and a duration of 1, the button is unchanged at 0.25 s, at full
        // offset (10, 6, 0) at 0.75 s, and back with the callback run at 1.25 s.
        rt.BounceOnce(new Vector3(0f, 6f, 0f), 1f, 0.25f, () => done = true);
        UnityHost.Step(0.25f);
        Assert.Equal(new Vector3(10f, 0f, 0f), rt.localPosition);
        UnityHost.Step(0.25f);
        UnityHost.Step(0.25f);
        Assert.Equal(new Vector3(10f, 6f, 0f), rt.localPosition);
        Assert.False(done);
        UnityHost.Step(0.25f);
        UnityHost.Step(0.25f);
        Assert.Equal(new Vector3(10f, 0f, 0f), rt.localPosition);
        Assert.True(done);
    }

    [Fact]
    public void TranslateFillsTheKeysTextAndFallsBackToTheKey()
    {
        var localization = new GameObject("Localization").AddComponent<LocalizationManager>();
        // The text has five placeholders, {0} to {4}, and Translate fills them in order from its
        // extra arguments.
        UnityHost.SetField(localization, "texts", new List<LocalizationManager.KeyText>
        {
            new LocalizationManager.KeyText { key = "win", text = "{0} won {1} coins in {2}{3}{4}" },
        });

        Assert.Equal("Bob won 50 coins in 3 s!", "".Translate("win", "Bob", "50", "3", " s", "!"));
        // A key with no entry returns the key itself, and the extra argument is ignored.
        Assert.Equal("lose", "".Translate("lose", "Bob"));
    }

    [Fact]
    public void BigValueToStringShortensMillionsAndUp()
    {
        // Values below a million are unchanged, while 2,500,000 becomes "2.5m".
        Assert.Equal("999", 999d.BigValueToString());
        Assert.Equal("2.5m", 2500000d.BigValueToString());
    }
}
