/*
 * Checks PlaySound and the ad gate through the Play log, where a sound line carries the clip name
 * and volume and a loop line names the source and what happened to it.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void sound_player_starts_loops_after_a_tenth_and_plays_effects_only_when_on()
    {
        Play.start("Menu", () => MyAudioSettings.soundEffects = 0);
        var sound = PlaySound.instance;
        // Loops start between 0.06 and 0.12 s; with effects off, only the background loop starts
        // and effects stay silent.
        Play.wait(0.06f);
        Assert.DoesNotContain("loop:", Play.log);
        Play.wait(0.06f);
        Assert.Equal(1, Play.count("loop: awakeAudioSources[0] started"));
        Assert.Equal(0, Play.count("loop: PlaneAudioSources[0] started"));
        sound.PlayCrashSound();
        Assert.DoesNotContain("sound:", Play.log);

        MyAudioSettings.soundEffects = 1;
        sound.PlayCrashSound();
        sound.PlayBrakeSound();
        sound.play_Typing_Sound1();
        Assert.Equal(1, Play.count("sound: explosionSound 1"));
        Assert.Equal(1, Play.count("sound: brake 0.7"));
        // The typing volume is random in 0.2 to 0.3, so its third field is parsed with the
        // invariant culture.
        var typing = Play.log.Split('\n').Single(l => l.StartsWith("sound: typing_Sound")).Split(' ')[2];
        Assert.InRange(float.Parse(typing, CultureInfo.InvariantCulture), 0.2f, 0.3f);

        sound.PlaneSoundCheck();
        sound.flySoundCheck();
        sound.flySound_Pause();
        sound.PauseBgMusic();
        Assert.Equal(1, Play.count("loop: PlaneAudioSources[0] paused"));
        Assert.Equal(1, Play.count("loop: FlyAudioSources[0] paused"));
        Assert.Equal(1, Play.count("loop: awakeAudioSources[0] paused"));

        // Reloading prefs takes SFX 0 into soundEffects and leaves background at 1.
        PlayerPrefs.SetInt("SFX", 0);
        sound.UpdateValuesFromPrefs();
        Assert.Equal(0, MyAudioSettings.soundEffects);
        Assert.Equal(1, MyAudioSettings.background);
    }

    [Fact]
    public void play_effect_plays_the_loop_or_the_given_clip_or_the_source_clip_only_with_effects_on()
    {
        Play.start("Menu");
        var sound = PlaySound.instance;
        var source = sound.awakeAudioSources[0];
        // Expected order: the given clip at 0.5; nothing with no clip; the source's clip at 1; a
        // loop of the source's clip, not the given one; nothing for a null clip; the point clip at
        // 0.3; nothing once effects are off.
        PlaySound.PlayEffect(source, sound.collectSound, 0.5f);
        PlaySound.PlayEffect(source);
        source.clip = sound.splashSound;
        PlaySound.PlayEffect(source);
        PlaySound.PlayEffect(source, sound.collectSound, 1, true);
        sound.PlayClipAtPoint(null, new Vector3());
        sound.PlayClipAtPoint(sound.collectSound, new Vector3(), 0.3f);
        MyAudioSettings.soundEffects = 0;
        PlaySound.PlayEffect(source, sound.collectSound);
        sound.PlayClipAtPoint(sound.collectSound, new Vector3());
        Assert.Equal(new[] { "sound: collectSound 0.5", "sound: splashSound 1", "loop: splashSound started", "sound: collectSound 0.3" },
            Play.log.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("sound:") || l.StartsWith("loop:")));
    }

    [Fact]
    public void ads_show_only_while_ad_status_is_true_and_the_menu_hides_the_banner_anyway()
    {
        // With AdStatus false no ad shows from the menu or the pause, and a direct ShowBanner is
        // hidden again within 0.1 s.
        Play.start("Menu", () => PlayerPrefs.SetString("AdStatus", "false"));
        var menu = Play.script<Menu_Manager>();
        menu.play();
        menu.setting();
        Assert.DoesNotContain("ad:", Play.log);
        AdsManager.SharedObject().ShowBanner();
        Play.wait(0.1f);
        Assert.Equal(1, Play.count("ad: banner hidden"));

        Play.start("Level2", () => PlayerPrefs.SetString("AdStatus", "false"));
        Play.script<Game_Manager>().onPauseClick();
        Assert.DoesNotContain("ad:", Play.log);
    }
}
