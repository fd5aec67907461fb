/*
 * Each test drives the game scene through a fresh Play, issuing text commands (tap, swipe, touch
 * and wait, with a target name and an optional repeat count) through Do. It then checks the
 * outcome through saved prefs, on-screen texts, which objects are active, Time.timeScale and the
 * static fields of the game scripts. Set, Pref, Text, Active and Get come from the static import
 * of Play. Tests that need a running game start from Play().Game(), and several set static state
 * such as playerAll.hp directly before acting.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

/// <summary>The game scene: gameplay, blocks, blocksStand, parallax, skills, the bosses and testLevel1.</summary>
public class GameTests
{
    /// <summary>
    /// Reads the last animation the named DragonBones armature played; the tests use it to tell
    /// costumes apart (the _br_ suffix carries typeCostume) and to see the life bar stage on "hp".
    /// </summary>
    static string played(string name) => Get<UnityArmatureComponent>(name).animation.lastAnimationName;

    [Fact]
    public void G1_the_scene_starts_a_run_with_the_chosen_character_and_a_block()
    {
        var play = new Play();
        Set("typePlayer", 3);
        Set("typeCostume", 2);
        Set("score", 7);
        // A time scale of 0.5 left over from before must be reset to 1 by starting the run.
        Time.timeScale = 0.5f;
        play.Do("tap startGame", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((0, "0"), (Pref("score"), Text("textScore")));
        // typePlayer 3 means only the fourth of the five characters, player3, is shown.
        Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => Active("player" + i)));
        Assert.Equal("stand_br_2", played("player3"));
        Assert.False(Active("pauseBtn"));
        // The pause button is still hidden 1 s after the tap and must appear by 1.4 s.
        play.Do("wait 0.4");
        Assert.True(Active("pauseBtn"));
        // Exactly one of the four block kinds is spawned as a clone.
        Assert.Single(new[] { "block", "block2", "block3", "block4" }, b => Active(b + "(Clone)"));
        Animator slide = Get<Animator>("falling");
        Assert.StartsWith("blockGenerate", slide.played);
        play.Do("wait 1");
        Assert.StartsWith("blockMove", slide.played);
    }

    [Fact]
    public void G2_the_tutorial_stops_time_twice_on_the_first_run_only()
    {
        var play = new Play(tutorialDone: false);
        // At 3.3 s into the first run the tutorial freezes time and shows its first page.
        play.Do("tap startGame", "wait 3.3");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("steps") && Active("text1"));
        play.Do("tap btn_steps");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("text1") || Active("steps"));
        // The second stop comes 1.8 s after the first page is dismissed.
        play.Do("wait 1.8");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("text2"));
        play.Do("tap btn_steps");
        // newGameGame reaching 2 marks the tutorial as done.
        Assert.Equal((2, 1f), (Pref("newGameGame"), Time.timeScale));
        // A second run lasting 6 s must never freeze time or show the steps.
        play.Do("tap btn_exit", "wait 0.1", "tap startGame", "wait 6");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("steps"));
    }

    [Fact]
    public void G3_five_swipes_pay_10_coins_and_drop_the_block()
    {
        var play = new Play().Game();
        // Four swipes leave the counter at 1 and pay nothing; the fifth pays 10 coins.
        play.Do("swipe target 4");
        Assert.Equal(("1", 0), (Get<TextMesh>("text").text, Pref("money")));
        Rigidbody2D body = Get<Rigidbody2D>("falling");
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        play.Do("swipe target");
        Assert.Equal(10, Pref("money"));
        // The block switches from kinematic to a dynamic body of mass 90 and its animator is
        // turned off, so it falls freely.
        Assert.Equal((RigidbodyType2D.Dynamic, 90f), (body.bodyType, body.mass));
        Assert.False(Get<Animator>("falling").enabled);
        // The swipe target is gone 0.3 s after the drop.
        play.Do("wait 0.3");
        Assert.False(Active("target"));
    }

    [Fact]
    public void G4_a_level_landing_scores_and_the_player_jumps_on_with_the_camera_following()
    {
        var play = new Play().Game();
        Set("typeCostume", 1);
        // Five swipes and 0.5 s of falling bring the block down to the base.
        play.Do("swipe target 5", "wait 0.5");
        GameObject body = Get("falling");
        play.Do("touch falling base");
        Assert.Equal(1, Pref("score"));
        Assert.True(Get<AudioSource>("sound5").isPlaying && Active("effect(Clone)"));
        Assert.Equal("BlockStand", body.tag);
        play.Do("wait 0.2");
        // typeCostume 1 set above shows up as the _1 suffix on the jump and stand animations.
        Assert.Equal("jump_br_1", played("player2"));
        play.Do("wait 2.3");
        Assert.Equal("stand_br_1", played("player2"));
        // After landing, the player is held to the stacked block by the joint and has risen to
        // about 3.5–3.8 with the camera following to 5–6.4.
        Assert.Same(body.GetComponent<Rigidbody2D>(), Get<FixedJoint2D>("Player").connectedBody);
        Assert.InRange(Get("Player").transform.position.y, 3.5f, 3.8f);
        Assert.InRange(Get("MainCamera").transform.position.y, 5f, 6.4f);
        // A new falling block has replaced the landed one and its target is shown again.
        Assert.NotSame(body, Get("falling"));
        Assert.True(Active("target"));
    }

    [Fact]
    public void A_block_off_level_by_more_than_2_degrees_gives_no_jump()
    {
        var play = new Play().Game();
        play.Do("swipe target 5", "wait 0.5");
        // Tilting the block 3 degrees, past the 2-degree limit, still scores the landing but
        // leaves the player at -2.57, the camera at 0 and the joint unconnected.
        Get("falling").transform.rotation = Quaternion.Euler(0, 0, 3);
        play.Do("touch falling base", "wait 2");
        Assert.Equal(1, Pref("score"));
        Assert.Equal(-2.57f, Get("Player").transform.position.y, 3);
        Assert.Equal(0f, Get("MainCamera").transform.position.y);
        Assert.Null(Get<FixedJoint2D>("Player").connectedBody);
    }

    [Fact]
    public void Cold_stops_at_3_and_then_a_landing_freezes_a_stacked_block()
    {
        var play = new Play().Game();
        play.Land();
        GameObject first = Engine.Objects.First(o => o.name == "falling" && o.tag == "BlockStand");
        play.Land();
        // Two landings bring cold to 3; a third leaves it at 3.
        Assert.Equal(3, blocksStand.cold);
        GameObject second = Engine.Objects.Last(o => o.name == "falling" && o.tag == "BlockStand");
        play.Land();
        Assert.Equal(3, blocksStand.cold);
        // The third landing freezes the first stacked block into a static body while the second
        // block, stacked later, stays dynamic.
        Assert.Equal(RigidbodyType2D.Static, first.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(RigidbodyType2D.Dynamic, second.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void G5_a_block_aims_and_fires_and_a_swipe_destroys_its_projectile()
    {
        var play = new Play().Game();
        string shot = play.Shot();
        Assert.NotNull(shot);
        // The firing block's piece18 faces straight down (forward.y below -0.99) when it shoots.
        Assert.True(Get("piece18").transform.forward.y < -0.99f);
        play.Do("swipe " + shot);
        Assert.False(Active(shot));
        // Destroying the projectile by swipe spawns the two debris clones piece19 and piece20.
        Assert.True(Active("piece19(Clone)") && Active("piece20(Clone)"));
    }

    /// <summary>
    /// A swipe destroys the projectile with no life lost (hp stays 3); touching the player costs
    /// one life (hp 2). Both must still work after a new block has landed and 1.1 s have passed.
    /// </summary>
    [Theory]
    [InlineData("swipe {0}", 3)]
    [InlineData("touch {0} Player", 2)]
    public void A_projectile_of_a_fallen_block_is_handled_by_the_next_block_before_it_fires(string command, int hp)
    {
        var play = new Play().Game();
        string shot = play.Shot();
        play.Do("swipe target 5", "wait 0.5", "touch falling base", "wait 1.1", string.Format(command, shot));
        Assert.False(Active(shot));
        Assert.Equal(hp, playerAll.hp);
    }

    [Fact]
    public void G6_a_projectile_on_the_player_shows_its_effect_and_costs_a_life_without_ending_the_run()
    {
        var play = new Play().Game();
        // The index of the projectile kind in this array, plus one, names its hit effect: a
        // "c(Clone)" hit shows "SH2(Clone)".
        string[] kinds = { "b(Clone)", "c(Clone)", "bb(Clone)", "e(Clone)" };
        string shot = play.Shot();
        play.Do("touch " + shot + " Player");
        Assert.Equal((2, "1hp"), (playerAll.hp, played("hp")));
        Assert.False(Active(shot));
        Assert.True(Active("SH" + (System.Array.IndexOf(kinds, shot) + 1) + "(Clone)"));
        // A second hit takes hp from 2 to 1 with the "2hp" animation, but the run goes on.
        play.Do("touch " + play.Shot() + " Player", "wait 1.1");
        Assert.Equal((1, "2hp"), (playerAll.hp, played("hp")));
        Assert.False(Active("lose"));
    }

    [Fact]
    public void G7_the_last_life_ends_the_run_with_one_interstitial_ad()
    {
        var play = new Play().Game();
        // Starting from one life, the next hit plays "3hp" and shows the lose screen between 0.9 s
        // and 1.1 s later, with time stopped.
        playerAll.hp = 1;
        play.Do("touch " + play.Shot() + " Player", "wait 0.9");
        Assert.Equal("3hp", played("hp"));
        Assert.False(Active("lose"));
        play.Do("wait 0.2");
        Assert.True(Active("lose"));
        Assert.Equal(0f, Time.timeScale);
        play.Do("wait 1");
        // One more second must show the interstitial ad exactly once.
        Assert.Equal(1, play.Count("interstitial ad shown"));
    }

    [Fact]
    public void G8_a_skill_spends_one_and_is_on_for_10_seconds_and_with_none_left_nothing_happens()
    {
        var play = new Play().Game();
        Set("skill2", 1);
        // btn_skill 2 spends the only skill2 charge and turns on skills.three; btn_skill 1, with
        // no skill1 set here, leaves skills.two off.
        play.Do("tap btn_skill 2", "tap btn_skill 1");
        Assert.Equal((0, true, false), (Pref("skill2"), skills.three, skills.two));
        // While skills.three is on, the falling block's animator runs at 0.3 speed and no
        // projectile appears in the first 3 s.
        Assert.Equal(0.3f, Get<Animator>("falling").speed);
        play.Do("wait 3");
        Assert.DoesNotContain(new[] { "b(Clone)", "c(Clone)", "bb(Clone)", "e(Clone)" }, Active);
        // At 9.8 s skills.three is still on; at 10.1 s it is off and the animator speed is back to
        // 1.
        play.Do("wait 6.8");
        Assert.True(skills.three);
        play.Do("wait 0.3");
        Assert.False(skills.three);
        Assert.Equal(1f, Get<Animator>("falling").speed);
    }

    [Fact]
    public void G8_the_helper_heals_shoots_projectiles_down_and_leaves()
    {
        var play = new Play().Game();
        Set("skill5", 1);
        // Losing a life first makes the heal visible: hp goes 3, 2, then back to 3 with "1hp_heal"
        // 7.1 s after the skill.
        play.Do("touch " + play.Shot() + " Player", "tap btn_skill 5");
        Assert.True(blocks.six && Active("supEO"));
        play.Do("wait 7.1");
        Assert.Equal((3, "1hp_heal"), (playerAll.hp, played("hp")));
        Assert.True(Active("b08"));
        string shot = play.Shot();
        // Touching the helper's range with a projectile sends out sup_07 within 0.2 s; its touch
        // destroys the projectile and leaves one of the sad effects.
        play.Do("touch range " + shot, "wait 0.2");
        Assert.True(Active("sup_07(Clone)"));
        play.Do("touch sup_07(Clone) " + shot);
        Assert.False(Active(shot));
        Assert.Contains(new[] { "sad", "sad2", "sad3", "sad4" }, effect => Active(effect + "(Clone)"));
        play.Do("wait 3");
        // blocks.six ends about 10 s after the skill while supEO stays on screen; it is gone 5 s
        // later.
        Assert.False(blocks.six);
        Assert.True(Active("supEO"));
        play.Do("wait 5");
        Assert.False(Active("supEO"));
    }

    [Fact]
    public void The_helper_heals_a_life_that_a_boss_took()
    {
        var play = new Play().Game();
        Set("skill5", 1);
        // The life is lost to the pig boss's svin projectile, 2.1 s after the boss trigger.
        play.Do("touch Player svinTrigger", "wait 2.1", "touch svin(Clone) Player", "tap btn_skill 5", "wait 7.1");
        Assert.Equal((3, "1hp_heal"), (playerAll.hp, played("hp")));
    }

    [Fact]
    public void Skill_five_keeps_the_life_and_skill_one_counts_a_swipe_double_up_to_the_fifth_hit()
    {
        var play = new Play().Game();
        Set("skill0", 1);
        Set("skill4", 1);
        // Skill 4 turns on before the hit, so hp stays 3.
        play.Do("tap btn_skill 4", "touch " + play.Shot() + " Player");
        Assert.Equal(3, playerAll.hp);
        // With skill 0 on, one swipe counts twice: 5 - 2 leaves "3" on the counter.
        play.Do("tap btn_skill 0", "swipe target");
        Assert.Equal("3", Get<TextMesh>("text").text);
        Rigidbody2D body = Get<Rigidbody2D>("falling");
        // Two more double swipes pass five hits, paying 10 coins once and dropping the block; a
        // further swipe pays nothing more.
        play.Do("swipe target 2");
        Assert.Equal((10, RigidbodyType2D.Dynamic), (Pref("money"), body.bodyType));
        play.Do("swipe target");
        Assert.Equal(10, Pref("money"));
    }

    [Fact]
    public void G9_a_mini_boss_comes_once_shoots_and_falls_after_50_swipes()
    {
        var play = new Play().Game();
        // Touching the trigger twice still gives only one mini boss, either kind, attached to the
        // camera.
        play.Do("touch Player miniBossTrigger", "touch Player miniBossTrigger");
        string boss = new[] { "miniBoss1(Clone)", "miniBoss2(Clone)" }.Single(Active);
        Assert.Equal(1, Engine.Objects.Count(o => o.name.StartsWith("miniBoss") && o.name.EndsWith("(Clone)")));
        Assert.True(Get<AudioSource>("sound11").isPlaying);
        Assert.Same(Get("MainCamera").transform, Get(boss).transform.parent);
        Assert.False(Get<Button>("b1").interactable);
        play.Do("wait 2.6");
        // The mini boss's projectile is named after the boss with "miniBoss" replaced by "mb".
        play.Do("touch " + boss.Replace("miniBoss", "mb") + " Player");
        Assert.Equal((2, "1hp"), (playerAll.hp, played("hp")));
        play.Do("swipe " + boss + " 25");
        // Halfway through the 50 swipes, after 25, the hp bar width is 5.
        Assert.Equal(5f, Get<SpriteRenderer>("miniHpbar").size.x, 3);
        play.Do("swipe " + boss + " 24");
        Assert.True(Active(boss));
        play.Do("swipe " + boss);
        Assert.False(Active(boss));
        // The kill pays 100 coins and 20 score, and b1 unlocks within 1.1 s while b2 stays hidden.
        Assert.Equal((100, 20), (Pref("money"), Pref("score")));
        play.Do("wait 1.1");
        Assert.True(Get<Button>("b1").interactable);
        Assert.False(Active("b2"));
    }

    [Fact]
    public void G10_the_pig_boss_shoots_and_falls_after_100_swipes()
    {
        var play = new Play().Game();
        play.Do("touch Player svinTrigger");
        Assert.True(SvinBoss.isBoss && Active("svinHpbar") && Active("b2"));
        Assert.False(Get<Button>("b1").interactable);
        play.Do("wait 2.1", "touch svin(Clone) Player");
        Assert.Equal((2, "1hp"), (playerAll.hp, played("hp")));
        // The svin projectile disappears after hitting the player.
        Assert.False(Active("svin(Clone)"));
        play.Do("wait 4");
        // A swipe also destroys a svin projectile.
        play.Do("swipe svin(Clone)");
        Assert.False(Active("svin(Clone)"));
        play.Do("swipe SvinBoss(Clone) 99");
        // After 99 of the 100 swipes the bar fill is 0.01.
        Assert.Equal(0.01f, Get<Image>("svinHpbar").fillAmount, 3);
        play.Do("swipe SvinBoss(Clone)");
        Assert.False(Active("SvinBoss(Clone)"));
        play.Do("wait 1.1");
        Assert.False(SvinBoss.isBoss);
        Assert.True(Get<Button>("b1").interactable);
        Assert.False(Active("b2"));
    }

    [Fact]
    public void The_pig_boss_leaves_b1_locked_while_a_mini_boss_is_up()
    {
        var play = new Play().Game();
        // The pig boss falls while the mini boss is still up, so b1 stays locked and b2 stays
        // shown.
        play.Do("touch Player miniBossTrigger", "touch Player svinTrigger", "swipe SvinBoss(Clone) 100", "wait 1.1");
        Assert.False(SvinBoss.isBoss);
        Assert.False(Get<Button>("b1").interactable);
        Assert.True(Active("b2"));
    }

    [Fact]
    public void G11_the_end_boss_at_2000_greys_the_screen_locks_the_skills_and_ends_the_run_5_seconds_later()
    {
        var play = new Play().Game();
        // The end boss has 3000 swipes of life: after 1999, the fill is 1001/3000 and the screen
        // is not yet grey.
        play.Do("touch Player endTrigger", "swipe EndBoss(Clone) 1999");
        Assert.False(Get<Grayscale>("MainCamera").enabled);
        Assert.Equal(1001f / 3000, Get<Image>("endHpbar").fillAmount, 4);
        play.Do("swipe EndBoss(Clone)");
        Assert.True(Get<Grayscale>("MainCamera").enabled);
        Assert.False(Get<Button>("bSkills0").interactable);
        Assert.True(Active("bSkills6") && Active("oneShot"));
        // The run ends 5 s after the 2000th swipe: not yet at 4.9 s, ended by 5.1 s.
        play.Do("wait 4.9");
        Assert.False(Active("lose"));
        play.Do("wait 0.2");
        Assert.True(Active("lose"));
    }

    [Fact]
    public void G11_the_end_boss_falling_at_3000_first_gives_b1_back()
    {
        var play = new Play().Game();
        // Killing the boss at 3000 during a pause, then resuming, unlocks b1 and cancels the
        // pending loss at 2000, so no lose screen after 5 s.
        play.Do("touch Player endTrigger", "swipe EndBoss(Clone) 2000", "tap btn_pause", "wait 1", "swipe EndBoss(Clone) 1000");
        Assert.False(Active("EndBoss(Clone)"));
        play.Do("tap btn_notpause", "wait 1.1");
        Assert.False(EndBoss.isBoss);
        Assert.True(Get<Button>("b1").interactable);
        play.Do("wait 5");
        Assert.False(Active("lose"));
    }

    [Fact]
    public void G12_pause_resume_replay_and_exit()
    {
        var play = new Play().Game();
        // Pausing takes effect after a delay, between 0.4 s and 0.6 s.
        play.Do("tap btn_pause", "wait 0.4");
        Assert.Equal(1f, Time.timeScale);
        play.Do("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("pauseImage"));
        play.Do("tap btn_notpause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("pauseImage"));
        // Resuming straight after pausing cancels the pending pause, so time still runs 0.6 s
        // later.
        play.Do("tap btn_pause", "tap btn_notpause", "wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Set("skill0", 1);
        play.Do("tap btn_skill 0").Land();
        playerAll.hp = 1;
        GameObject before = Get("gameplay");
        // Replay rebuilds the gameplay object and resets hp, the skill flags, countBlocks, cold,
        // isCamera and the score.
        play.Do("tap btn_replay", "wait 0.1");
        Assert.Equal((3, false, 0, 1, false), (playerAll.hp, skills.one, gameplay.countBlocks, blocksStand.cold, blocks.isCamera));
        Assert.NotSame(before, Get("gameplay"));
        Assert.Equal(0, Pref("score"));
        Set("skill4", 1);
        // Exiting from pause with skill five on must clear it for the next run, so the next hit
        // costs a life again.
        play.Do("touch " + play.Shot() + " Player", "tap btn_skill 4", "tap btn_pause", "tap btn_exit", "wait 0.1");
        Assert.True(Active("mainMenu") && !Active("gameplay"));
        play.Do("tap startGame", "wait 2");
        Assert.Equal((3, false), (playerAll.hp, skills.five));
        play.Do("touch " + play.Shot() + " Player");
        Assert.Equal((2, "1hp"), (playerAll.hp, played("hp")));
    }
}
