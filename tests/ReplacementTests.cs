/*
 * Checks the shop tab tint animation and profile persistence across runs, both through the player.
 * Tints samples a tab's material colour frame by frame and reduces it to the sequence of target
 * colours it passes through, so tests assert order without depending on exact frame timing. The
 * persistence test writes all three profiles, quits, and restarts over the same prefs file before
 * reading them back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ReplacementTests
{
    /// <summary>
    /// Colours match when the summed absolute difference of their four channels is under 0.001.
    /// </summary>
    static bool Near(Color a, Color b) => Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) + Mathf.Abs(a.a - b.a) < 1e-3f;

    /// <summary>The colours a tab's tint reaches, in order, over the given seconds.</summary>
    static List<Color> Tints(ButtonTint tab, float seconds, params Color[] ends)
    {
        var seen = new List<Color>();
        // Runs seconds / Engine.Step frames and records an end colour only when it differs from
        // the last one recorded. So frames near selected, selected, faded, selected give
        // [selected, faded, selected].
        for (int i = 0; i < seconds / Engine.Step; i++)
        {
            Engine.Frame();
            var c = tab.renderer.material.color;
            var end = ends.FirstOrDefault(e => Near(e, c));
            if (ends.Any(e => Near(e, c)) && (seen.Count == 0 || !Near(seen[seen.Count - 1], end))) seen.Add(end);
        }
        return seen;
    }

    [Fact]
    public void ButtonTint_loops_between_its_tints_and_follows_the_focused_tab()
    {
        Play.Start();
        Play.Do("wait 3", "tap Start", "tap Profile1", "wait 1", "tap GUIEpisode1", "wait 1", "key Space", "wait 1.5");
        var ship = GameObject.Find("btnShip").GetComponent<ButtonTint>();
        var weapons = GameObject.Find("btnWeapons").GetComponent<ButtonTint>();
        // The focused Ship tab loops selected → faded → selected. After btnWeapons is tapped,
        // Weapons takes the selected pair and Ship switches to its inactive pair.
        Assert.Equal(new[] { ship.selected, ship.fadedSelected, ship.selected }, Tints(ship, 1.6f, ship.selected, ship.fadedSelected).Take(3));
        Play.Do("tap btnWeapons");
        Assert.Contains(weapons.fadedSelected, Tints(weapons, 1.6f, weapons.selected, weapons.fadedSelected));
        var after = Tints(ship, 1.6f, ship.inactive, ship.fadedInactive);
        Assert.Contains(ship.inactive, after);
        Assert.Contains(ship.fadedInactive, after);
    }

    [Fact]
    public void Three_profiles_unlocked_lists_and_racks_survive_SaveProfiles_then_LoadProfiles()
    {
        Play.Start();
        Play.Do("wait 3");
        for (int p = 0; p < 3; p++)
        {
            CatProfiles.profiles[p].name = "P" + p;
            CatProfiles.profiles[p].unlockedLevels = new[] { "0-" + p };
            CatProfiles.profiles[p].unlockedWeapons = new[] { "0-0", "1-" + p };
            // p % 2 gives profile 0 the ship list 0,0, so a repeated entry must survive the round
            // trip too.
            CatProfiles.profiles[p].unlockedShips = new[] { "0", "" + (p % 2) };
            CatProfiles.profiles[p].weaponRack = new[] { "0-0", "1-" + p };
            CatProfiles.profiles[p].creds = 1000 + p;
        }
        CatProfiles.SaveProfiles();
        // Quit then Restart reuses the same prefs file, so the values read back come from what
        // SaveProfiles wrote.
        Play.Do("quit");
        Play.Restart();
        Play.Do("wait 3");
        for (int p = 0; p < 3; p++)
        {
            var pr = CatProfiles.profiles[p];
            Assert.Equal("P" + p, pr.name);
            Assert.Equal("0-" + p, pr.unlockedLevels.Join(","));
            Assert.Equal("0-0,1-" + p, pr.unlockedWeapons.Join(","));
            Assert.Equal("0," + (p % 2), pr.unlockedShips.Join(","));
            Assert.Equal(new[] { "0-0", "1-" + p }, pr.weaponRack);
            Assert.Equal(1000 + p, pr.creds);
        }
    }
}
