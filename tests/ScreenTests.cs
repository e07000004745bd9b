/*
 * Drives level_failed_complete through the "level_failed_complete" pref. A test sets it to
 * "complete" or "failed", advances frames, then checks saved progress, the music, which canvas
 * shows, the time scale and which ad networks were asked to show an ad. Screens builds both
 * canvases hidden with the music playing and runs one frame, so the component has started before
 * the result flag is set.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ScreenTests : SceneTest
{
    level_failed_complete Screens(int level)
    {
        PlayerPrefs.SetInt("level_num", level);
        var screens = Add<level_failed_complete>("screens");
        screens.failed_canvas = new GameObject("failed canvas");
        screens.complete_canvas = new GameObject("complete canvas");
        screens.failed_canvas.SetActive(false);
        screens.complete_canvas.SetActive(false);
        screens.touch_canvas = Add<Canvas>("touch canvas").gameObject;
        screens.music = Add<AudioSource>("music");
        screens.music.Play();
        Engine.Frame(0.25f);
        return screens;
    }

    [Fact]
    public void Level_complete_raises_progress_then_shows_the_screen_and_banner()
    {
        PlayerPrefs.SetInt("level_complete", 3);
        var screens = Screens(5);
        PlayerPrefs.SetString("level_failed_complete", "complete");
        // One frame handles the result at once: progress is saved under both keys, the music stops
        // and the flag is reset to "null", but the screen is not shown yet.
        Engine.Frame(0.25f);
        Assert.Equal(5, PlayerPrefs.GetInt("level_complete"));
        Assert.Equal(5, PlayerPrefs.GetInt("level_complete1"));
        Assert.False(screens.music.isPlaying);
        Assert.Equal("null", PlayerPrefs.GetString("level_failed_complete"));
        Assert.False(screens.complete_canvas.activeSelf);

        // After four more frames the complete screen is up, touch input is hidden, time is paused
        // near zero and an AdMob banner exists.
        Run(1);
        Assert.True(screens.complete_canvas.activeSelf);
        Assert.False(screens.touch_canvas.GetComponent<Canvas>().enabled);
        Assert.True(Time.timeScale < 0.001f);
        Assert.NotNull(admob.Admob.Instance().banner);
    }

    [Fact]
    public void Replaying_an_earlier_level_never_lowers_progress()
    {
        PlayerPrefs.SetInt("level_complete", 7);
        Screens(5);
        PlayerPrefs.SetString("level_failed_complete", "complete");
        Engine.Frame(0.25f);
        // Progress keeps the higher value, so finishing level 5 leaves a stored 7.
        Assert.Equal(7, PlayerPrefs.GetInt("level_complete"));
    }

    [Fact]
    public void Level_failed_stores_zero_under_the_level_and_shows_the_failed_screen()
    {
        PlayerPrefs.SetInt("5", 3);
        var screens = Screens(5);
        PlayerPrefs.SetString("level_failed_complete", "failed");
        Engine.Frame(0.25f);
        // A failure writes 0 under the level number used as a string key, here "5".
        Assert.Equal(0, PlayerPrefs.GetInt("5"));
        Run(1);
        Assert.True(screens.failed_canvas.activeSelf);
    }

    /// <summary>
    /// The order depends on the result: after a failure Heyzap, then Unity, then AdMob; after a
    /// completion Unity, then Heyzap, then AdMob.
    /// </summary>
    [Theory]
    [InlineData("failed", true, true, true, "Heyzap")]
    [InlineData("failed", false, true, true, "Unity")]
    [InlineData("failed", false, false, true, "AdMob")]
    [InlineData("complete", true, true, true, "Unity")]
    [InlineData("complete", true, false, true, "Heyzap")]
    [InlineData("complete", false, false, true, "AdMob")]
    public void One_interstitial_a_scene_from_the_first_ready_network_in_order(string result, bool heyzap, bool unity, bool admobReady, string expected)
    {
        if (heyzap) Heyzap.HZInterstitialAd.fetch();
        if (unity) Advertisement.Initialize("game");
        if (admobReady) admob.Admob.Instance().loadInterstitial();
        Screens(5);
        PlayerPrefs.SetString("level_failed_complete", result);
        Run(1.25f);
        // The result is replayed with time restored, yet the counts still total one, so a second
        // result in the same scene shows no second interstitial.
        Time.timeScale = 1;
        PlayerPrefs.SetString("level_failed_complete", result);
        Run(1.25f);

        Assert.Equal(expected == "Heyzap" ? 1 : 0, Heyzap.HZInterstitialAd.shown);
        Assert.Equal(expected == "Unity" ? 1 : 0, Advertisement.shown);
        Assert.Equal(expected == "AdMob" ? 1 : 0, admob.Admob.Instance().shown);
    }

    [Fact]
    public void Paid_ad_removal_shows_no_banner_and_no_interstitial()
    {
        // With ADSUNLOCK at 1, no banner is made and the loaded AdMob interstitial is never shown.
        PlayerPrefs.SetInt("ADSUNLOCK", 1);
        admob.Admob.Instance().loadInterstitial();
        Screens(5);
        PlayerPrefs.SetString("level_failed_complete", "failed");
        Run(1.25f);
        Assert.Null(admob.Admob.Instance().banner);
        Assert.Equal(0, admob.Admob.Instance().shown);
    }
}
