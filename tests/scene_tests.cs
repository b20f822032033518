/*
 * Loads the example scene with chosen saved values, drives the store through SendMessage, and
 * checks PlayerPrefs, Time.timeScale, Text values and active flags through Program.scene. Each
 * test begins with Program.load, which resets all engine state, so no test depends on another's
 * leftovers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class scene_tests
{
    /// <summary>
    /// text throws if the named object has no Text component.
    /// </summary>
    static bool active(string name) => Program.scene[name].activeSelf;
    static string text(string name) => Program.scene[name].GetComponent<Text>().text;
    static bool[] tabs() => Enumerable.Range(0, 4).Select(i => active("tab_" + i)).ToArray();

    /// <summary>
    /// "first launch" has no '=', so nothing is saved; the expected values match unlocked levels
    /// out of 30 with at least one, 1/30 and "1", while 3 saved gives 3/30 = 0.1 and "3", compared
    /// to four decimals.
    /// </summary>
    [Theory]
    [InlineData("first launch", 1 / 30f, "1")]
    [InlineData("levels_unlocked=3", 0.1f, "3")]
    public void header_bar_fills_with_the_unlocked_levels_of_30(string saved, float fill, string level)
    {
        Program.load(saved);
        Assert.Equal(fill, Program.scene["header"].GetComponent<Image>().fillAmount, 4);
        Assert.Equal(level, text("header"));
    }

    [Fact]
    public void store_opens_with_its_tabs_hidden_and_the_saved_counts_shown()
    {
        // Without the gameplay argument the time scale stays at 1.
        Program.load("total_coins=40", "grenade_count=2");
        Assert.Equal(new[] { false, false, false, false }, tabs());
        Assert.Equal("40", text("total_coins"));
        Assert.Equal("2", text("grenade_count"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void store_in_a_level_pauses_time_and_shows_the_item_buttons_that_have_a_count()
    {
        // A level pauses time, and only grenade_count is above 0, so the grenade button shows and
        // the medic button stays hidden.
        Program.load("gameplay", "grenade_count=2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(active("grenade_in_game"));
        Assert.False(active("medic_in_game"));
    }

    [Theory]
    [InlineData("buy_medic_pack", "medic_button", "medic_pack_count", 50, 1)]
    [InlineData("buy_air_strike_pack", "air_strike_button", "air_strike_count", 100, 1)]
    [InlineData("buy_grenade_pack", "grenade_button", "grenade_count", 30, 3)]
    public void buying_a_pack_takes_its_price_or_opens_the_coins_panel(string method, string button, string count, int price, int number)
    {
        // Coins exactly equal to the price: the first purchase leaves 0 coins and, for grenades, 1
        // + 3 = 4; the second cannot be paid, so the coins panel opens instead and the counts stay
        // the same.
        Program.load("total_coins=" + price, count + "=1");
        GameObject store = Program.scene["store"];
        store.SendMessage(method, Program.scene[button]);
        Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(1 + number, PlayerPrefs.GetInt(count));
        Assert.Equal("0", text("total_coins"));
        Assert.Equal((1 + number).ToString(), text(count));

        store.SendMessage(method, Program.scene[button]);
        Assert.True(active("coins_panel"));
        Assert.False(active("store"));
        Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(1 + number, PlayerPrefs.GetInt(count));
        Program.scene["coins_panel"].SendMessage("back_pressed");
        Assert.True(active("store"));
        Assert.False(active("coins_panel"));
    }

    [Fact]
    public void a_tab_button_shows_its_tab_alone()
    {
        Program.load();
        // The later click wins, leaving only tab 1 shown, and each click plays the camera's click
        // sound.
        Program.scene["store"].SendMessage("button_panel_clicked", 2);
        Program.scene["store"].SendMessage("button_panel_clicked", 1);
        Assert.Equal(new[] { false, true, false, false }, tabs());
        Assert.True(Program.scene["camera"].GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void open_store_panel_no_shows_that_tab_alone()
    {
        Program.load();
        Program.scene["store"].SendMessage("button_panel_clicked", 1);
        // open_store_panel_no replaces the tab chosen by a button click.
        Program.scene["store"].SendMessage("open_store_panel_no", 2);
        Assert.Equal(new[] { false, false, true, false }, tabs());
    }

    [Fact]
    public void close_panels_hides_every_tab()
    {
        Program.load();
        Program.scene["store"].SendMessage("button_panel_clicked", 1);
        Program.scene["store"].SendMessage("close_panels");
        Assert.Equal(new[] { false, false, false, false }, tabs());
    }

    [Fact]
    public void back_in_a_level_closes_the_store_and_gives_the_level_back()
    {
        // Back in a level hides the store, restores time to 1, shows the crosshair and controls,
        // and hides the banner.
        Program.load("gameplay");
        Program.scene["store"].SendMessage("back_pressed");
        Assert.False(active("store"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(active("cross_hair"));
        Assert.True(active("controls"));
        Assert.False(active("banner"));
    }

    [Fact]
    public void back_outside_a_level_returns_only_to_a_recorded_panel()
    {
        Program.load();
        GameObject store = Program.scene["store"];
        // With no previous panel recorded, back leaves the store open; after set_prev_panel, back
        // moves to main_menu.
        store.SendMessage("back_pressed");
        Assert.True(active("store"));
        store.SendMessage("set_prev_panel", Program.scene["main_menu"]);
        store.SendMessage("back_pressed");
        Assert.False(active("store"));
        Assert.True(active("main_menu"));
    }
}
