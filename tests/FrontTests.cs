/*
 * Drives the game's front end through scripted steps (waits, taps, keys, touches, pad axes and
 * buttons, quits and restarts) and checks which scene is loaded, the texts shown, the profile
 * values and the saved preferences. Each test begins with Play.Start, which some tests give
 * tab-separated saved entries. Where a test quits and calls Play.Restart, it then checks that
 * values saved before the quit come back. Tests also call CatProfiles directly, either to set up a
 * profile or to check its rules.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FrontTests
{
    [Fact]
    public void Start_waits_in_INTRO_then_MENU_shows_new_profiles_and_a_later_run_reads_the_saved_names()
    {
        Play.Start();
        Play.Do("wait 1.5");
        Assert.Equal("INTRO", Application.loadedLevelName);
        // Three seconds in all leave INTRO. Tapping Start stays in MENU and shows the three
        // profile slots, which read NEW PROFILE 0 to 2 when no names are saved.
        Play.Do("wait 1.5", "tap Start");
        Assert.Equal("MENU", Application.loadedLevelName);
        Assert.Equal(new[] { "NEW PROFILE 0", "NEW PROFILE 1", "NEW PROFILE 2" }, Engine.Active<TextMesh>().Select(t => t.text));
        // Renaming slot 1 and saving it must survive a quit and restart, where the name shows as
        // the Caption2 text.
        CatProfiles.profiles[1].name = "ACE";
        CatProfiles.SaveProfiles();
        Play.Do("quit");
        Play.Restart();
        Play.Do("wait 3", "tap Start");
        Assert.Equal("ACE", Play.Text("Caption2"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void A_new_profile_goes_to_EPISODE_SELECT_and_one_with_a_chapter_resumes_it_in_SHOP()
    {
        Play.Start();
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1");
        Assert.Equal("EPISODE_SELECT", Application.loadedLevelName);
        Play.Do("tap btnBack", "wait 1", "tap Start");
        // Slot 2, tapped as Profile3, gets chapter 0 and stage 1. It is then expected to resume in
        // SHOP with that stage and that chapter's level tree loaded, rather than going to
        // EPISODE_SELECT.
        CatProfiles.profiles[2].currentChapter = 0;
        CatProfiles.profiles[2].currentStage = 1;
        Play.Do("tap Profile3", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
        Assert.Equal(1, CatLevels.currStage);
        Assert.Same(Catalogs.Chapters.chapters[0].levelTree, CatLevels.levelTree);
        // A saved slot with no unlocked ships stored loads too.
        Play.Start("s\tNAME-PR0\tACE", "s\tNAME-PR1\tB", "s\tNAME-PR2\tC", "i\tCC-PR0\t0");
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
    }

    [Fact]
    public void Options_toggle_music_and_effects_cycle_schemes_move_sensitivity_and_go_back()
    {
        Play.Start();
        Play.Do("wait 3", "tap Options", "wait 1");
        // The music player is taken before the toggles, so the same instance is checked while
        // MUSIC turns it off and on again.
        var music = GameObject.FindWithTag("music").GetComponent<MusicManager>();
        Assert.True(Camera.main.GetComponent<FastBloom>().enabled);
        Play.Do("tap MUSIC");
        Assert.Equal("MUSIC OFF", Play.Text("lblMusic"));
        Assert.False(music.player.isPlaying);
        Play.Do("tap MUSIC");
        Assert.True(music.player.isPlaying);
        Play.Do("tap EFFECTS");
        Assert.Equal("SCREEN FX OFF", Play.Text("lblScreenFX"));
        Assert.False(Camera.main.GetComponent<FastBloom>().enabled);
        Assert.Equal("FALSE", PlayerPrefs.GetString("FX"));
        Assert.Equal("OnScreen Joystick", Play.Text("lblControlMode"));
        Assert.False(Play.Shown("sensitivityWindow"));
        Play.Do("tap CONTROL", "wait 0.1");
        Assert.Equal("Relative Drag", Play.Text("lblControlMode"));
        var bar = GameObject.Find("sensitivityBar").transform;
        Play.Do("tap btnPlus", "tap btnPlus", "tap btnPlus", "tap btnPlus", "tap btnPlus", "tap btnPlus", "tap btnPlus", "tap btnPlus", "tap btnPlus");
        Assert.Equal(2f, CatProfiles.sensitivity);
        // The bar's x scale maps sensitivity 0.5..2 onto 0..4 as 4*(s-0.5)/1.5. At 2 this is 4,
        // and after one minus tap to 1.9 it is 4*1.4/1.5, about 3.733.
        Assert.Equal(4f, bar.localScale.x, 3);
        Play.Do("tap btnMinus");
        Assert.Equal(4f * (1.9f - 0.5f) / 1.5f, bar.localScale.x, 3);
        // A pad name of more than 40 characters is expected to be cut to its first 40, ending in a
        // space. With a pad attached, the next CONTROL tap picks the controller scheme for every
        // profile and hides the sensitivity window.
        Input.SetJoysticks("A very long gamepad name that goes past forty characters");
        Play.Do("tap CONTROL", "wait 0.1");
        Assert.Equal("External Controller (BETA)", Play.Text("lblControlMode"));
        Assert.False(Play.Shown("sensitivityWindow"));
        Assert.Equal("CONTROLLER CONNECTED", Play.Text("controllerString"));
        Assert.Equal("A very long gamepad name that goes past ", Play.Text("controllerName"));
        Assert.All(CatProfiles.profiles, p => Assert.Equal(CONTROL_MODE.CONTROLLER, p.controlMode));
        Play.Do("tap BACK", "wait 1");
        Assert.Equal("MENU", Application.loadedLevelName);
        Play.Do("tap Options", "wait 1");
        // Screen FX stays off after leaving and reopening Options. After the restart MUSIC is back
        // to TRUE, because it was toggled twice.
        Assert.False(Camera.main.GetComponent<FastBloom>().enabled);
        Play.Do("quit");
        Play.Restart();
        Assert.Equal("FALSE", PlayerPrefs.GetString("FX"));
        Assert.Equal("TRUE", PlayerPrefs.GetString("MUSIC"));
    }

    [Fact]
    public void Rate_shows_after_ten_minutes_of_play_opens_the_store_and_hides_once_used()
    {
        Play.Start();
        Play.Do("wait 3");
        Assert.False(Play.Shown("Rate"));
        // A fresh start without a saved PT hides Rate. Starting again with PT at 700 shows it, and
        // tapping it stores RATED as 1, which keeps it hidden when the menu comes back.
        Play.Start("f\tPT\t700");
        Play.Do("wait 3", "tap Rate");
        Assert.Equal(1, PlayerPrefs.GetInt("RATED"));
        Play.Do("tap Options", "wait 1", "tap BACK", "wait 1");
        Assert.False(Play.Shown("Rate"));
    }

    [Fact]
    public void Episode_one_types_its_intro_then_goes_to_SHOP_on_a_key_a_touch_or_the_timeout()
    {
        Play.Start();
        // The last wait 3 lets the episode text finish before it is compared. Newlines are turned
        // back into spaces, so the shown text may differ from the chapter's text only by wrapping
        // at spaces.
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1", "tap GUIEpisode1", "wait 1", "wait 3");
        Assert.Equal("EPISODE_BEGIN", Application.loadedLevelName);
        Assert.Equal(0, CatChapters.currChapter);
        Assert.Equal("EPISODE 1", Play.Text("episodeTitle"));
        Assert.Equal("THE FRONTIER", Play.Text("episodeSubtitle"));
        Assert.Equal(Catalogs.Chapters.chapters[0].episodeBegin, Play.Text("episodeDescription").Replace("\n", " "));
        Play.Do("key Space", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
        // Reloading EPISODE_BEGIN checks the other two ways out: a touch, and 12 seconds with no
        // input.
        foreach (var leave in new[] { "touch 10 10 Began", "wait 12" })
        {
            Application.LoadLevel((int)SCENES.EPISODE_BEGIN);
            Play.Do("wait 0.1", leave, "wait 1");
            Assert.Equal("SHOP", Application.loadedLevelName);
        }
    }

    [Fact]
    public void Episode_end_types_the_same_chapter_number_name_and_end_text_then_goes_to_SHOP()
    {
        Play.Start();
        Play.Do("wait 3");
        // Setting currChapter and loading EPISODE_END directly skips the menus. The title and
        // subtitle match those shown at episode one's start.
        CatChapters.currChapter = 0;
        Application.LoadLevel((int)SCENES.EPISODE_END);
        Play.Do("wait 5");
        Assert.Equal("EPISODE 1", Play.Text("episodeTitle"));
        Assert.Equal("THE FRONTIER", Play.Text("episodeSubtitle"));
        Assert.Equal(Catalogs.Chapters.chapters[0].episodeEnd, Play.Text("episodeDescription").Replace("\n", " "));
        Play.Do("key Return", "wait 1");
        Assert.Equal("SHOP", Application.loadedLevelName);
    }

    [Fact]
    public void The_pad_moves_between_active_menu_buttons_and_presses_one_on_Fire1()
    {
        Play.Start();
        // One downward pad press is expected to put the pointer on Options, 0.5 nearer on z than
        // the button.
        Play.Do("wait 3", "axis Vertical -1", "button Vertical");
        Assert.Equal(GameObject.Find("Options").transform.position + new Vector3(0, 0, -0.5f), GameObject.Find("pointer").transform.position);
        // Up and Fire1 press Start. Right, down and Fire1 then open a profile, and the test
        // expects it to be the one with index 1.
        Play.Do("axis Vertical 1", "button Vertical", "button Fire1", "axis Horizontal 1", "button Horizontal", "axis Vertical -1", "button Vertical", "button Fire1", "wait 1");
        Assert.Equal("EPISODE_SELECT", Application.loadedLevelName);
        Assert.Equal(1, CatProfiles.currProfile);
    }

    [Fact]
    public void Profile_rules_clamp_score_money_and_sensitivity_and_name_the_schemes()
    {
        Play.Start();
        Play.Do("wait 3", "tap Start", "tap Profile1");
        // Scores never drop below 0 and keep only the whole part: from 0, -50.7 leaves 0 and 123.9
        // adds 123.
        CatProfiles.AddScore(-50.7f);
        Assert.Equal(0, CatProfiles.profiles[0].mainScore);
        CatProfiles.AddScore(123.9f);
        Assert.Equal(123, CatProfiles.profiles[0].mainScore);
        // Money is capped at 9,999,999. Buy fails when the price exceeds the credits and succeeds
        // at exactly that amount, which leaves 0.
        CatProfiles.AddMoney(99999999);
        Assert.Equal(9999999, CatProfiles.profiles[0].creds);
        Assert.False(CatProfiles.Buy(10000000));
        Assert.True(CatProfiles.Buy(9999999));
        Assert.Equal(0, CatProfiles.profiles[0].creds);
        // Sensitivity does not go below 0.5, so one minus step from 0.55 stops at 0.5. An
        // undefined control mode has no scheme name.
        CatProfiles.sensitivity = 0.55f;
        CatProfiles.MinusSensitivity();
        Assert.Equal(0.5f, CatProfiles.sensitivity);
        Assert.Null(CatProfiles.GetControlSchemeName((CONTROL_MODE)7));
        bool music = CatProfiles.musicStatus;
        CatProfiles.ChangeMusicStatus();
        Assert.Equal(music ? "FALSE" : "TRUE", PlayerPrefs.GetString("MUSIC"));
    }
}
