/*
 * Drives the main menu through text commands fed to the host and checks the results in the
 * PlayerPrefs save, in which objects are active and in the shown texts. Each test starts from a
 * new Play, which wipes the save, resets the scripts' static fields and seeds the random roll. Any
 * Set call made after that constructor overrides the starting save. Purchases are tested both
 * ways. When paid, the price is subtracted and the item flag becomes 1. When a coin short, both
 * values stay as they were.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>mainMenu, adss and multyResolution in scene 0.</summary>
public class MenuTests
{
    /// <summary>
    /// Twenty keys, p0costume1 to p4costume4: five characters with four costumes each, used to
    /// check first-launch defaults or to mark every costume owned.
    /// </summary>
    static readonly string[] costumeKeys = Enumerable.Range(0, 5).SelectMany(p => Enumerable.Range(1, 4).Select(c => "p" + p + "costume" + c)).ToArray();

    [Fact]
    public void M1_first_launch_fills_the_save_once()
    {
        // With tutorialDone false, Play skips writing newGameGame, so the save holds only what the
        // first launch writes.
        new Play(tutorialDone: false);
        Assert.Equal((2, 1, 0, 0, 0, 1), (Pref("typePlayer"), Pref("player2"), Pref("money"), Pref("sound"), Pref("newGameGame"), Pref("newGame")));
        Assert.All(costumeKeys.Concat(Enumerable.Range(0, 6).Select(n => "skill" + n)), key => Assert.True(PlayerPrefs.HasKey(key) && Pref(key) == 0));
        // A second Host over an already filled save must keep the changed values rather than write
        // the defaults again.
        Set("money", 123);
        Set("typePlayer", 4);
        new Host();
        Assert.Equal((123, 4), (Pref("money"), Pref("typePlayer")));
    }

    [Fact]
    public void M2_the_carousel_shows_price_choose_or_costume_and_hides_the_arrow_at_an_end()
    {
        var play = new Play();
        // Character 3 is owned and character 2 is the default choice, so the walk expects a choose
        // button on slot 3 and the costume button on slot 2.
        Set("player3", 1);
        // Three left taps put the carousel on the first slot before the loop reads each slot in
        // turn.
        play.Do("tap leftB", "tap leftB", "tap leftB");
        var prices = new string[5];
        var shown = new string[5];
        for (int i = 0; i < 5; i++)
        {
            if (i > 0) play.Do("tap rightB");
            prices[i] = Text("textPlayerCounts");
            // Single fails the test unless exactly one of the three buttons is active on each
            // slot.
            shown[i] = new[] { "btnpricePlayer", "btnchoosePlayer", "btncostumesLike2" }.Single(Active);
        }
        Assert.Equal(new[] { "1500", "750", "750", "750", "1500" }, prices);
        Assert.Equal(new[] { "btnpricePlayer", "btnpricePlayer", "btncostumesLike2", "btnchoosePlayer", "btnpricePlayer" }, shown);
        // After the loop the carousel is on the last slot, where the right arrow br must be
        // hidden.
        Assert.False(Active("br"));
        // A right tap past the end and five left taps, one more than needed, must still land on
        // the first slot, so taps beyond an end do not move the carousel.
        play.Do("tap rightB", "tap leftB", "tap leftB", "tap leftB", "tap leftB", "tap leftB");
        Assert.Equal("1500", Text("textPlayerCounts"));
        Assert.False(Active("bl"));
        Assert.True(Active("br"));
    }

    [Fact]
    public void M3_buying_a_character_pays_its_price_and_too_few_coins_change_nothing()
    {
        var play = new Play();
        // 749 is one coin short of the 750 price, so the first buy must leave both the flag and
        // the coins unchanged.
        Set("money", 749);
        play.Do("tap rightB", "tap btn_BuyPlayer");
        Assert.Equal((0, 749), (Pref("player3"), Pref("money")));
        Set("money", 800);
        play.Do("tap btn_BuyPlayer");
        // 800 minus 750 leaves 50, and the slot then offers the choose button.
        Assert.Equal((1, 50), (Pref("player3"), Pref("money")));
        Assert.True(Active("btnchoosePlayer"));
    }

    [Fact]
    public void M4_choosing_an_owned_character_makes_it_the_chosen_one_in_costume_0()
    {
        var play = new Play();
        Set("player1", 1);
        // A non-zero costume set beforehand shows that choosing resets typeCostume to 0.
        Set("typeCostume", 3);
        play.Do("tap leftB", "tap btn_Choose");
        Assert.Equal((1, 0), (Pref("typePlayer"), Pref("typeCostume")));
        Assert.True(Active("btncostumesLike2"));
    }

    [Fact]
    public void M5_costumes_page_prices_buying_and_wearing()
    {
        var play = new Play();
        // Costume 3 of character 2, the default choice, is owned, so it shows its owned marker
        // instead of a price.
        Set("p2costume3", 1);
        play.Do("tap costume");
        Assert.True(Active("chooseC2"));
        // Costume 3 is left out because it is owned and shows no price.
        Assert.Equal(new[] { "500", "500", "700" }, new[] { 1, 2, 4 }.Select(c => Text("p2costume" + c + "priceText")));
        Assert.True(Active("p2costume3owned") && !Active("p2costume3price"));
        Set("money", 1200);
        // 1200 pays exactly for costume 1 at 500 plus costume 4 at 700, which leaves 0 coins.
        play.Do("tap buyCostumes 1", "tap buyCostumes 4");
        Assert.Equal((1, 1, 0), (Pref("p2costume1"), Pref("p2costume4"), Pref("money")));
        Assert.True(Active("btncostumes20") && !Active("btncostumes16"));
        // Wearing costume 4 moves the like marker from costume 0 to costume 4.
        play.Do("tap btn_Choose2 4");
        Assert.Equal(4, Pref("typeCostume"));
        Assert.True(Active("btncostumesLike4") && !Active("btncostumesLike0"));
    }

    [Fact]
    public void M5_a_costume_with_too_few_coins_changes_nothing()
    {
        var play = new Play();
        // 699 is one coin below costume 4's price of 700.
        Set("money", 699);
        play.Do("tap costume", "tap buyCostumes 4");
        Assert.Equal((0, 699), (Pref("p2costume4"), Pref("money")));
    }

    [Fact]
    public void M6_skills_page_counts_and_prices()
    {
        var play = new Play();
        // A saved count of 2 checks that the page shows stored counts and that buying adds to
        // them, which ends skill3 at 3.
        Set("skill3", 2);
        play.Do("tap btn_skills");
        Assert.True(Active("infoSkills"));
        Assert.Equal("x 2", Text("textSkillCount3"));
        int[] prices = { 150, 250, 100, 200, 150, 200 };
        for (int n = 0; n < 6; n++)
        {
            // Money is reset before each buy, so each price is read from the difference alone.
            Set("money", 1000);
            play.Do("tap btn_buySkills " + n);
            Assert.Equal(1000 - prices[n], Pref("money"));
            Assert.Equal("x " + Pref("skill" + n), Text("textSkillCount" + n));
        }
        Assert.Equal(new[] { 1, 1, 1, 3, 1, 1 }, Enumerable.Range(0, 6).Select(n => Pref("skill" + n)));
        // 99 is one coin below the cheapest skill, skill 2 at 100.
        Set("money", 99);
        play.Do("tap btn_buySkills 2");
        Assert.Equal((1, 99), (Pref("skill2"), Pref("money")));
    }

    [Theory]
    [InlineData(1, "skill0")]       // roll 25: a skill
    [InlineData(2, "p2costume1")]   // roll 78: character 2's costume 1
    [InlineData(10, "player3")]     // roll 96: character 3
    public void M7_a_chest_pays_500_and_grants_its_roll_a_second_later(int seed, string granted)
    {
        // The seed fixes the chest's roll, so each case maps to a single granted key.
        var play = new Play(seed);
        Set("money", 500);
        play.Do("tap btn_chest", "tap btn_BuyChest");
        Assert.True(Active("chooseChest"));
        Assert.Equal(0, Pref("money"));
        Assert.False(Active("backMenuu") || Active("btnOpenChest"));
        // Waits add up: the grant lands between 0.9 and 1.1 seconds after buying, and the buttons
        // return between 3.9 and 4.1 seconds.
        play.Do("wait 0.9");
        Assert.Equal(0, Pref(granted));
        play.Do("wait 0.2");
        Assert.Equal(1, Pref(granted));
        Assert.True(Active("chestinRandom(Clone)"));
        play.Do("wait 2.8");
        Assert.False(Active("backMenuu"));
        play.Do("wait 0.2");
        Assert.True(Active("backMenuu") && Active("btnOpenChest"));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(10)]
    public void A_chest_roll_on_an_owned_costume_or_character_gives_a_skill(int seed)
    {
        var play = new Play(seed);
        // With every costume and character owned, the rolls that would grant a costume or a
        // character must give one skill point instead.
        foreach (string key in costumeKeys.Concat(Enumerable.Range(0, 5).Select(p => "player" + p))) Set(key, 1);
        Set("money", 500);
        play.Do("tap btn_chest", "tap btn_BuyChest", "wait 1.1");
        Assert.Equal(1, Enumerable.Range(0, 6).Sum(n => Pref("skill" + n)));
    }

    [Fact]
    public void A_chest_with_too_few_coins_changes_nothing()
    {
        var play = new Play();
        // 499 is one below the 500 chest price, so no opening starts and backMenuu stays visible.
        Set("money", 499);
        play.Do("tap btn_chest", "tap btn_BuyChest", "wait 1.1");
        Assert.Equal((499, 0), (Pref("money"), Enumerable.Range(0, 6).Sum(n => Pref("skill" + n))));
        Assert.True(Active("backMenuu"));
    }

    [Fact]
    public void The_costume_tab_builds_its_page_again_after_the_donate_or_chest_tab()
    {
        // Seed 2 rolls character 2's costume 1, so the rebuilt costume page must show it owned.
        var play = new Play(2);
        Set("money", 500);
        play.Do("tap costume", "tap btn_donate", "tap costume");
        Assert.True(Active("chooseC") && !Active("chooseDonate"));
        play.Do("tap btn_chest", "tap btn_BuyChest", "wait 1.1", "tap costume");
        Assert.Equal(1, Pref("p2costume1"));
        Assert.True(Active("chooseC") && Active("p2costume1owned") && Active("btncostumes20") && !Active("btncostumes16"));
    }

    [Fact]
    public void M8_menu_pages_windows_and_tabs()
    {
        var play = new Play();
        play.Do("tap btn_donate");
        // Each page comes with its own buttonsRazdel object, and opening one page hides the other
        // page's object.
        Assert.True(Active("chooseDonate") && Active("buttonsRazdel9") && !Active("buttonsRazdel4"));
        play.Do("tap btn_players");
        Assert.True(Active("chooseP") && Active("buttonsRazdel6") && !Active("chooseDonate") && !Active("buttonsRazdel9"));
        play.Do("tap btn_donate2");
        Assert.True(Active("window1") && Active("chooseDonate"));
        // The bganim animator's last played state follows the camera: opening a window plays
        // menuCamera and going back plays menuCamera2.
        Assert.Equal("menuCamera", Get<Animator>("bganim").played);
        play.Do("tap btn_prishelecBack");
        Assert.Equal("menuCamera2", Get<Animator>("bganim").played);
        play.Do("tap btn_prishelec");
        Assert.Equal("menuCamera", Get<Animator>("bganim").played);
        // eventUp on window1 hides it and eventDown shows it again.
        play.Do("tap eventUp window1");
        Assert.False(Active("window1"));
        play.Do("tap eventDown window1");
        Assert.True(Active("window1"));
    }

    [Fact]
    public void M9_sound_is_flipped_and_each_scene_applies_the_saved_state()
    {
        var play = new Play();
        play.Do("tap btn_sound");
        // The first tap flips sound from 0 to 1 and mutes the listener.
        Assert.Equal((1, 0f), (Pref("sound"), AudioListener.volume));
        Assert.True(Active("btnsound2") && !Active("btnSounds"));
        // Volume is set back to 1, so the later check shows that entering the game applies the
        // saved mute itself.
        AudioListener.volume = 1;
        play = new Play();
        Set("sound", 1);
        play.Game();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Active("btnsound2") && Active("falling"));
        play.Do("tap btn_sound");
        Assert.Equal((0, 1f), (Pref("sound"), AudioListener.volume));
        Assert.True(Active("btnSounds"));
    }

    [Fact]
    public void M10_a_rewarded_video_pays_100_once_and_with_none_loaded_one_is_asked_for()
    {
        var play = new Play();
        // The second tap pays nothing and the third pays again, while only two shows are logged: a
        // tap with no video loaded asks for one instead of paying.
        play.Do("tap btn_showAd");
        Assert.Equal(100, Pref("money"));
        play.Do("tap btn_showAd");
        Assert.Equal(100, Pref("money"));
        play.Do("tap btn_showAd");
        Assert.Equal(200, Pref("money"));
        // Count matches whole trimmed output lines, so the logged line must be exactly this text.
        Assert.Equal(2, play.Count("rewarded video shown"));
    }

    [Fact]
    public void M11_start_game_shows_the_preload_screen_and_loads_the_game()
    {
        var play = new Play();
        // The object is fetched before the tap so the same one can be checked after the scene
        // switch.
        GameObject preload = Get("preload");
        play.Do("tap startGame");
        Assert.True(preload.activeSelf);
        Assert.True(Active("gameplay") && !Active("mainMenu"));
    }
}
