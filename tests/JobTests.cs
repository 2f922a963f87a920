/*
 * Drives the game only through the typed commands of Play and checks what the scenes show
 * afterwards: one test per numbered job, then tests for the branches those jobs depend on. Each
 * test starts from a fresh host with its own prefs file and cleared public statics. A Restart
 * partway through a test therefore separates what must survive (prefs) from what must not (statics
 * and scene objects). Most tests begin with PlayLevel, so later waits count from the moment the
 * level is live. Timed rules are checked from both sides of the mark, for example 3.9 s and then
 * 0.1 s more.
 */
using System.Linq;
using RPGCharacterAnims;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, numbered as there, then the branches those jobs rest on.
/// </summary>
public class JobTests : Play
{
    /// <summary>
    /// Job09 checks this text twice, once when the level starts and once after the panel is
    /// re-enabled, so both checks share one value.
    /// </summary>
    const string Objective = "Complete your task and reach the destination";

    [Fact]
    public void Job01_splash_opens_the_start_menu_after_four_seconds()
    {
        // Waiting 3.9 s and then 0.1 s brackets the four-second mark: the splash must still exist
        // just before it and be gone exactly at it.
        Run("wait 3.9");
        Assert.NotNull(Find("Splash"));
        Run("wait 0.1");
        Assert.Null(Find("Splash"));
        Assert.NotNull(Find("Menu"));
    }

    [Fact]
    public void Job02_one_music_object_lives_on_below_index_four_and_is_gone_from_index_four()
    {
        Run("wait 4.1");
        // Assert.Single rather than a null check also fails when a second Music object appears, so
        // the count is checked again after the change to the shop.
        Assert.Single(Engine.objects, o => o.name == "Music");
        Run("press Menu gotoLevel shop");
        Assert.Single(Engine.objects, o => o.name == "Music");
        Run("press Shop gotoLevel Game", "wait 0.1");
        Assert.Null(Find("Music"));
    }

    [Fact]
    public void Job03_main_menu_restarts_time_opens_a_link_saves_the_name_and_quits()
    {
        Run("wait 4");
        // Time is frozen first, so the check below passes only if returning to startMenu sets
        // timeScale back to 1.
        Time.timeScale = 0;
        Run("press Menu gotoLevel startMenu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        // Output captures what these commands print, so the link and the quit are checked by their
        // console lines. The typed name reaches the prefs file only through getUserName.
        var said = Output("press Menu openThisLink https://example.org", "type NameField Ada Lovelace", "press Menu getUserName", "press Menu quitGame");
        Assert.Contains("OpenURL: https://example.org", said);
        Assert.Contains("Application.Quit", said);
        // Prefs reads this test's own file, so the saved name cannot come from another test.
        Assert.Contains("playerName=Ada Lovelace", Prefs);
    }

    [Fact]
    public void Job04_level_loader_stops_the_music_and_its_bar_and_text_follow_the_progress()
    {
        Run("wait 4", "press Menu gotoLevel Loading", "wait 0.3");
        Assert.Null(Find("Music"));
        // The bar is sampled mid-load and must lie between 0.1 and 0.9. The text must be that same
        // value times 100 plus a percent sign, so 0.5 gives "50%".
        float bar = Get<Slider>("LoadingBar").value;
        Assert.InRange(bar, 0.1f, 0.9f);
        Assert.Equal(bar * 100f + "%", TextOf("Progress"));
        Run("wait 1");
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void Job05_loading_manager_stops_the_music_shows_almost_ready_and_activates_the_level()
    {
        // 0.86 s after choosing LoadingLevel the text must already read Almost Ready, and 0.2 s
        // later the level's Player must exist.
        Run("wait 4", "press Menu gotoLevel LoadingLevel", "wait 0.86");
        Assert.Null(Find("Music"));
        Assert.Equal("Almost Ready", TextOf("LoadingText"));
        Run("wait 0.2");
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void Job06_shop_sells_an_item_for_ad_cash_and_keeps_it_after_a_restart()
    {
        Run("wait 4", "press Menu gotoLevel shop");
        // A new prefs file means zero cash. Item 1 starts owned, with Play shown and no Buy, while
        // item 2 is offered for sale with its price.
        Assert.Equal("0", TextOf("Cash"));
        Assert.True(Shown("Play1") && !Shown("Buy1"));
        Assert.True(Shown("Buy2") && Shown("Price2") && !Shown("Play2"));
        Run("press Shop getcash");
        Assert.Equal("2000", TextOf("Cash"));
        // Buying item two prints an interstitial line and leaves 500 of the 2000, so it costs
        // 1500.
        Assert.Contains("interstitial", Output("press Shop BuyObjectTwo"));
        Assert.Equal("500", TextOf("Cash"));
        Assert.True(Shown("Play2") && !Shown("Buy2") && !Shown("Price2"));
        // Restart clears statics but keeps the prefs file, so the 500 cash and the owned item must
        // both come back from prefs.
        Restart();
        Run("wait 4", "press Menu gotoLevel shop");
        Assert.Equal("500", TextOf("Cash"));
        Assert.True(Shown("Play2"));
    }

    [Fact]
    public void Job06_too_little_cash_shows_the_out_of_cash_panel_and_back_returns_to_the_items()
    {
        // With 0 cash the purchase spends nothing. It swaps the item list and fuzi for the
        // out-of-cash panel, and backToSelection restores them with item 3 still for sale.
        Run("wait 4", "press Menu gotoLevel shop", "press Shop BuyObjectThree");
        Assert.True(Shown("OutOfCash") && !Shown("Objects") && !Shown("fuzi"));
        Assert.Equal("0", TextOf("Cash"));
        Run("press Shop backToSelection");
        Assert.True(!Shown("OutOfCash") && Shown("Objects") && Shown("fuzi") && Shown("Buy3"));
    }

    [Fact]
    public void Job07_level_setup_keeps_the_chosen_level_and_moves_the_player_behind_a_cover()
    {
        // The level is set and Game opened directly, without the shop, to check that the choice
        // survives the scene change; only Level3 may exist.
        Run("wait 4", "press Menu setLevel 3", "press Menu gotoLevel Game", "wait 0.1");
        Assert.True(Shown("Cover") && Shown("Level3"));
        Assert.Null(Find("Level2"));
        // The Player starts at x 0 behind the shown Cover. After 0.12 s the cover is hidden and
        // the Player stands at x 300.
        Assert.Equal(0, Find("Player").transform.position.x);
        Run("wait 0.12");
        Assert.False(Shown("Cover"));
        Assert.Equal(300, Find("Player").transform.position.x);
        Assert.False(Shown("Start2"));
    }

    [Fact]
    public void Job08_mission_panels_follow_the_level()
    {
        PlayLevel(1);
        Assert.True(Shown("TreeCounterPanel") && Shown("StoneCounterPanel") && !Shown("EnemyCounterPanel") && !Shown("Camp"));
        // Restart between the levels, so level 2 starts with cleared counters and panels.
        Restart();
        PlayLevel(2);
        Assert.True(Shown("EnemyCounterPanel") && Shown("Camp") && !Shown("TreeCounterPanel"));
    }

    [Fact]
    public void Job09_the_objective_panel_shows_its_objective_each_time_it_is_enabled()
    {
        PlayLevel(1);
        Assert.Equal(Objective, TextOf("ObjectiveText"));
        // Clearing the text and toggling the panel off and on checks that the text is written
        // again on every enable, not only at start.
        Get<Text>("ObjectiveText").text = "";
        Find("ObjectivePanel").SetActive(false);
        Find("ObjectivePanel").SetActive(true);
        Assert.Equal(Objective, TextOf("ObjectiveText"));
    }

    [Fact]
    public void Job10_weapons_start_by_level_pass_over_locked_ones_and_the_knife_is_picked_up()
    {
        PlayLevel(1);
        Assert.Equal(9, Get<RPGCharacterController>("Player").weapon);
        // From weapon 9 one press lands on 0 and the next returns to 9, passing over any locked
        // weapons.
        Run("press Player MiddlePressed");
        Assert.Equal(0, Get<RPGCharacterController>("Player").weapon);
        Run("press Player MiddlePressed");
        Assert.Equal(9, Get<RPGCharacterController>("Player").weapon);
        Restart();
        // At level 0 the player starts with weapon 0, and the objective panel stays hidden until
        // the knife is picked up.
        PlayLevel(0);
        Assert.Equal(0, Get<RPGCharacterController>("Player").weapon);
        Assert.False(Shown("ObjectivePanel"));
        Run("touch Player pickupKnife");
        Assert.Equal(9, Get<RPGCharacterController>("Player").weapon);
        Assert.True(Shown("PickupKnife"));
        Assert.Null(Find("pickupKnife"));
        // The objective panel appears between 1.9 s and 2.1 s after the pickup.
        Run("wait 1.9");
        Assert.False(Shown("ObjectivePanel"));
        Run("wait 0.2");
        Assert.True(Shown("ObjectivePanel"));
    }

    [Fact]
    public void Job11_swings_fell_a_tree_that_is_counted_and_removed_and_a_spent_swing_does_nothing()
    {
        PlayLevel(0);
        // The first touch comes before any swing, and the swing is then spent on Destination
        // before Tree1 is touched again; neither touch may lower its health of 5.
        Run("touch Sword Tree1", "swing", "touch Sword Destination", "touch Sword Tree1");
        Assert.Equal(5, Get<TreeManager>("Tree1").treeHealth);
        Swing("Tree1", 1);
        Assert.True(Shown("TreeHit1") && Shown("TreeHealth1"));
        // One hit shows the hit effect and the health bar: 5 - 1 = 4.
        Assert.Equal(4, Get<Slider>("TreeHealth1").value);
        Swing("Tree1", 4);
        // Four more hits bring health to 0. The tree falls with z velocity 0.1, the count reads
        // 1/2 and the bar hides.
        Assert.Equal(0.1f, Get<Rigidbody>("Tree1").velocity.z, 3);
        Assert.Equal("1/2", TextOf("TreeCount"));
        Assert.False(Shown("TreeHealth1"));
        // The fallen tree is removed between 9.9 s and 10.1 s.
        Run("wait 9.9");
        Assert.NotNull(Find("Tree1"));
        Run("wait 0.2");
        Assert.Null(Find("Tree1"));
    }

    [Fact]
    public void Job12_stones_crack_at_two_and_break_into_pieces_at_zero()
    {
        PlayLevel(1);
        // Three hits switch the texture to brokenStone. Two more remove the stone, leave
        // StonePieces at the expected position and count it.
        Swing("Stone1", 3);
        Assert.Equal("brokenStone", Get<Renderer>("Stone1").material.mainTexture.name);
        Swing("Stone1", 2);
        Assert.Null(Find("Stone1"));
        Assert.Equal("(105, 0, 3)", Find("StonePieces(Clone)").transform.position.ToString());
        Assert.Equal("1/2", TextOf("StoneCount"));
    }

    [Fact]
    public void Job13_swings_hurt_an_enemy_until_it_dies_and_it_is_counted_three_seconds_later()
    {
        PlayLevel(2);
        Swing("Enemy1", 1);
        Assert.Equal(70, Get<CharacterStats>("Enemy1").currentHealth);
        // The fill is health over 100, so 70 gives 0.7.
        Assert.Equal(0.7f, Get<Image>("EnemyHealth1").fillAmount, 3);
        Assert.Contains("isHit", Get<Animator>("Enemy1").triggers);
        Swing("Enemy1", 3);
        Assert.True(Get<EnemyAiController>("Enemy1").isdead);
        // After death a sword touch is refused, which the host reports as "cannot touch".
        Assert.Contains("cannot touch", Output("swing", "touch Sword Enemy1"));
        // The kill is counted only between 2.9 s and 3.1 s after death, and the enemy is removed
        // by then.
        Run("wait 2.9");
        Assert.Equal("0/1", TextOf("EnemyCount"));
        Run("wait 0.2");
        Assert.Equal("1/1", TextOf("EnemyCount"));
        Assert.Null(Find("Enemy1"));
    }

    [Fact]
    public void Job14_enemies_chase_attack_within_reach_hurt_once_a_swing_and_stop_when_dead()
    {
        PlayLevel(3);
        var enemy = Get<EnemyAiController>("Enemy1");
        var player = Get<RPGCharacterController>("Player");
        // Before the enemy has closed in, a spear touch does no harm.
        Run("touch Spear1 Player");
        Assert.False(enemy.isattacking);
        Assert.Equal(100, player.health);
        Run("wait 2");
        Assert.True(enemy.isattacking);
        Assert.Contains("attack", Get<Animator>("Enemy1").triggers);
        // Two touches within one attack hurt only once: 100 - 10 = 90. After another second a new
        // attack lands, giving 80.
        Run("touch Spear1 Player", "touch Spear1 Player");
        Assert.Equal(90, player.health);
        Run("wait 1", "touch Spear1 Player");
        Assert.Equal(80, player.health);
        // Four hits kill the enemy; it stops attacking and later spear touches leave health at 80.
        Swing("Enemy1", 4);
        Run("wait 1", "touch Spear1 Player");
        Assert.False(enemy.isattacking);
        Assert.Equal(80, player.health);
    }

    [Fact]
    public void Job15_counters_show_progress_against_the_targets_and_complete_the_task()
    {
        // At level 4 the task counts as complete as soon as the level starts.
        PlayLevel(4);
        Assert.True(CounterManager.counterCompleted);
        Restart();
        PlayLevel(1);
        Assert.Equal("0/2", TextOf("StoneCount"));
        Swing("Tree1", 5);
        Swing("Tree2", 5);
        Swing("Stone1", 5);
        Assert.Equal("2/2", TextOf("TreeCount"));
        // Three of the four targets are done, so completion still waits for the second stone.
        Assert.False(CounterManager.counterCompleted);
        Swing("Stone2", 5);
        Assert.Equal("2/2", TextOf("StoneCount"));
        Assert.True(CounterManager.counterCompleted);
    }

    [Fact]
    public void Job16_destinations_show_the_next_marker_and_finish_and_found_wait_for_the_task()
    {
        PlayLevel(0);
        Assert.True(Shown("Marker1") && !Shown("Marker2"));
        // Before Destination is reached, Finish and Found must neither advance the markers nor
        // remove Finish.
        Run("touch Player Finish", "touch Player Found");
        Assert.False(Shown("Marker2"));
        Assert.NotNull(Find("Finish"));
        Run("touch Player Destination");
        Assert.True(Shown("Marker2"));
        Swing("Tree1", 5);
        Swing("Tree2", 5);
        // Finish advances to Marker3 only once both trees are felled. Found then shows Marker4 and
        // the transmission pickup.
        Run("touch Player Finish");
        Assert.True(Shown("Marker3"));
        Run("touch Player Found");
        Assert.True(Shown("Marker4") && Shown("PickupTransmission"));
    }

    [Fact]
    public void Job17_climb_spots_hand_over_to_the_climbing_objects_at_their_positions()
    {
        PlayLevel(0);
        // At level 0 ClimbUp leaves the Player in place, while ClimbDown hands over to the down
        // object at y -10 and removes its spot.
        Run("touch Player ClimbUp");
        Assert.True(Shown("Player") && !Shown("ClimbingObject"));
        Run("touch Player ClimbDown");
        Assert.True(Shown("ClimbingDownObject") && !Shown("Player"));
        Assert.Null(Find("ClimbDown"));
        Assert.Equal(-10, Find("ClimbingDownObject").transform.position.y);
        Restart();
        PlayLevel(4);
        // At level 4 ClimbUp hands over at y 10 and shows Marker2.
        Run("touch Player ClimbUp");
        Assert.True(Shown("ClimbingObject") && !Shown("Player") && Shown("Marker2"));
        Assert.Equal(10, Find("ClimbingObject").transform.position.y);
    }

    [Fact]
    public void Job18_the_new_destination_asks_for_an_unfinished_task_and_completes_a_finished_one()
    {
        PlayLevel(0);
        Run("touch Player NewDest");
        Assert.True(Shown("MissionText"));
        Assert.Equal("please complete your task to survive", TextOf("MissionText"));
        // The message shows only while the player is inside the trigger.
        Run("leave Player NewDest");
        Assert.False(Shown("MissionText"));
        Swing("Tree1", 5);
        Swing("Tree2", 5);
        // With the task done, the panel appears between 2.9 s and 3.1 s and the game pauses with
        // timeScale 0.
        Run("touch Player NewDest", "wait 2.9");
        Assert.False(Shown("LevelCompletePanel") || Shown("MissionText"));
        Run("wait 0.2");
        Assert.True(Shown("LevelCompletePanel"));
        Assert.Equal(0, Time.timeScale);
        Restart();
        PlayLevel(4);
        Run("touch Player NewDest", "wait 3.1");
        Assert.True(Shown("Camp") && Shown("LevelCompletePanel"));
    }

    [Fact]
    public void Job18_a_collide_object_at_the_level_complete_trigger_completes_the_level()
    {
        PlayLevel(0);
        // A car, not the player, reaching LevelEnd also completes the level after about 3 s.
        Run("touch Car LevelEnd", "wait 3.1");
        Assert.True(Shown("LevelCompletePanel"));
    }

    [Fact]
    public void Job19_the_turret_faces_its_target_fires_once_a_second_and_stops_when_cleared()
    {
        PlayLevel(0);
        // Shots counts projectile clones in the scene. Over 2.5 s, firing once a second yields 2
        // or 3 shots depending on phase.
        int Shots() => Engine.objects.Count(o => o.name == "Projectile(Clone)");
        int before = Shots();
        Run("wait 2.5");
        Assert.InRange(Shots() - before, 2, 3);
        // A forward z of 1 means the turret faces along +z toward its target.
        Assert.Equal(1, Find("Turret").transform.forward.z, 3);
        // After the target is cleared, no new shots appear within 3 s.
        Run("press Turret setTarget");
        int after = Shots();
        Run("wait 3");
        Assert.Equal(after, Shots());
    }

    [Fact]
    public void Job20_the_suspension_body_follows_its_wheel()
    {
        PlayLevel(0);
        Find("Wheel").transform.localPosition = new Vector3(0, 1, 0);
        Run("wait 0.02");
        // After one 0.02 s step with the wheel at y 1, the body sits at 1.32, which is 0.32 above
        // the wheel.
        Assert.Equal(1.32f, Find("Body").transform.localPosition.y, 3);
    }

    [Fact]
    public void Job21_a_stat_gives_the_value_set_on_it()
    {
        PlayLevel(0);
        // Only the first printed line, trimmed, is compared, so any later output does not matter.
        Assert.Equal("10", Output("press Stat GetValue").Split('\n')[0].Trim());
    }
}
