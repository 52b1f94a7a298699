// One test for each job of JOBS.md, played through the example's scenes and commands.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Plays each job through the game from a fresh start. Every test first calls Play.Start, which
/// gives it a new temp data folder and points web requests at an unused local port. The test then
/// types commands such as click, press, drag, release and wait, and reads the results back. It
/// checks the scene name, the engine log, the board's moved path, the printed screen rows and
/// objects found by name. Tests that need a reward video wrap their clicks in Answering, so a local
/// HTTP listener replies to the connection check until it is disposed.
/// </summary>
public class JobTests
{
    [Fact]
    public void Splash_plays_the_intro_then_loads_the_menu_after_the_clip()
    {
        Start();
        // Start has already passed the splash, so the engine is reset and scene 0 is loaded again.
        // This puts the clock at the start of the intro, so the clip's length can be timed.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(0);
        // At 0.2 seconds before the clip ends the splash must still show; 0.4 seconds later the
        // clip is over and the menu must be up.
        Engine.Run(Scenes.IntroSeconds - 0.2f);
        Assert.Equal("Splash", Engine.SceneName);
        Assert.True(Logged("[video] intro"));
        Engine.Run(0.4f);
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void Menu_lists_one_button_per_level()
    {
        Start();
        // The screen prints one "button" line per level, in the order of the level list.
        Assert.Contains("button Easy\nbutton Medium\nbutton Advance\nbutton Expert\nbutton Hard\n", Host.Screen());
        // Waiting alone never leaves the menu.
        Do("wait", "wait soon");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void Clicking_a_level_lists_its_stages_first_open()
    {
        Start();
        Do("click Easy");
        Assert.True(Open("StagePanel"));
        // In a fresh data folder only the first stage of a level is open.
        Assert.Contains("button 1 open\nbutton 2 locked\nbutton 3 locked\n", Host.Screen());
    }

    [Fact]
    public void An_open_stage_starts_the_game_a_locked_one_only_logs()
    {
        Start();
        // Stage 2 is locked, so clicking it only logs and the menu stays; stage 1 then loads Game.
        Do("click Medium", "click 2");
        Assert.True(Logged("stage is locked"));
        Assert.Equal("Menu", Engine.SceneName);
        Do("click 1");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal("Medium", State.currentLevelName);
        // currentStage counts from zero, so button 1 is stage 0.
        Assert.Equal(0, State.currentStage);
    }

    [Fact]
    public void The_board_is_built_from_the_stage_data()
    {
        Start();
        Stage("Medium");
        Assert.Equal("Levels 1", Board.levelNumText.text);
        Assert.Equal("100", Board.cheeseScoreText.text);
        Assert.Equal("Medium", Board.levelNameImage.sprite.name);
        // Medium's first stage is a 4 by 4 board whose first cell is not playable, so it prints
        // blank. A blank line separates the rows. The mouse M starts at node 13 and the cheese C
        // at node 14, the first two cells of the bottom row.
        Assert.Equal("   . .\n\n . . . .\n\n . . . .\n\n M C . .", Rows.TrimEnd());
        // Node 1, the gap in the first row, has its child at index 4 inactive.
        Assert.False(Cell(1).transform.GetChild(4).gameObject.activeSelf);
        Assert.Equal(Cell(13).transform, Board.mouseMainObject.transform.parent);
        Assert.Equal(Cell(14).transform, State.cheeseObject.transform.parent);
        // The mouse colour is one of mouseColors.
        Assert.Contains(Board.mouseMainObject.transform.GetChild(0).GetComponent<Image>().color, Board.mouseColors);
        // The grid scale follows the stage loaded: 1 for Medium's first stage, 0.7 for Hard's.
        Assert.Equal(1f, Board.grid.localScale.x);
        Do("click Home");
        Stage("Hard");
        Assert.Equal(0.7f, Board.grid.localScale.x);
    }

    [Fact]
    public void Dragging_draws_the_path_with_the_head_in_front()
    {
        Start();
        Stage("Easy");
        // Easy is 3 by 3, numbered 1 to 3 on the top row. The mouse starts in the centre at 5 and
        // the cheese at 7. Dragging over 8 and 9 extends the path in order.
        Do("press 5", "drag 8 9");
        Assert.Equal("5,8,9", Moved);
        // Body cells print as "#", with "|" and "-" linking cells along the path; the head M moves
        // to node 9.
        Assert.Equal(" . . .\n\n . # .\n   |\n C #-M", Rows.TrimEnd());
        var head = State.mouseMouthObject.transform;
        Assert.Equal(Cell(9).transform, head.parent);
        // The head is reparented to the last cell and turned 90 degrees for the move from 8 to 9.
        Assert.Equal(90f, head.eulerAngles.z);
        // Body cells take the mouse colour chosen by the index saved in PlayerPrefs.
        Assert.Equal(Board.mouseColors[PlayerPrefs.GetInt("index")], Cell(8).transform.GetChild(8).GetComponent<Image>().color);
    }

    [Fact]
    public void A_path_over_every_cell_to_the_cheese_wins_and_opens_the_next_stage()
    {
        Start();
        Stage("Easy");
        // The path 5,8,9,6,3,2,1,4,7 visits all nine cells once and ends on the cheese at 7, which
        // is what wins.
        Do("press 5", "drag 8 9 6 3 2 1 4 7", "release");
        Assert.True(Board.isWin);
        Assert.True(Open("LevelCompletePopup"));
        Assert.True(Logged("[sound] gameWin"));
        Assert.False(State.cheeseObject.activeSelf);
        // Once the stage is won, new presses and drags no longer change the path.
        Do("press 5", "drag 4", "release");
        Assert.Equal("5,8,9,6,3,2,1,4,7", Moved);
        // Winning writes Data.txt into the data folder. Restart reuses that folder, so the opened
        // stage 2 survives the restart.
        Assert.True(File.Exists(Path.Combine(Data, "Data.txt")));
        Restart();
        Do("click Easy");
        Assert.Contains("button 1 open\nbutton 2 open\nbutton 3 locked\n", Host.Screen());
    }

    [Fact]
    public void A_hint_spends_a_tip_and_draws_the_next_steps()
    {
        Start();
        Stage("Easy");
        // A fresh game has four tips. One hint spends one and adds the answer's next three cells
        // after the mouse.
        Do("click Hint", "wait 1");
        Assert.Equal(3, State.tipRemain);
        Assert.Equal("5,8,9,6", Moved);
        // Level text is [[rows, cols]], one playable flag per cell, then the answer path. Here a 2
        // by 2 board takes the whole four-cell answer from one hint.
        PlayLevel("[[[2,2]],[1,1,1,1],[1,2,4,3]]", "click Hint", "wait 1");
        Assert.Equal("1,2,4,3", Moved);
        // On a 1 by 3 board, going to 2 and back to 1 leaves the path at 1, and a hint then yields
        // only 1,2.
        PlayLevel("[[[1,3]],[1,1,1],[1,2,3]]", "press 1", "drag 2 1", "release", "click Hint", "wait 1");
        Assert.Equal("1,2", Moved);
    }

    [Fact]
    public void Retry_undoes_the_path_and_brings_the_cheese_back()
    {
        Start();
        Stage("Easy");
        Do("press 5", "drag 4 7", "release");
        Assert.False(State.cheeseObject.activeSelf);
        // Retry clears the path, shows the cheese again and returns the head to node 5, so the
        // board prints as it did at the start.
        Do("click Retry", "wait 1");
        Assert.Equal("", Moved);
        Assert.True(State.cheeseObject.activeSelf);
        Assert.Equal(Cell(5).transform, State.mouseMouthObject.transform.parent);
        Assert.Equal(" . . .\n\n . M .\n\n C . .", Rows.TrimEnd());
    }

    [Fact]
    public void The_bonus_offer_blocks_the_board_and_its_video_gives_the_cheese()
    {
        Start();
        Stage("Easy");
        Do("click Bonus");
        Assert.True(Open("BonusPanel"));
        // The offer text must be "X " plus one of 20 to 40 in steps of five; the number is kept to
        // check the reward.
        int bonus = int.Parse(Regex.Match(Board.bonusText.text, @"^X (20|25|30|35|40)$").Groups[1].Value);
        // While the offer panel is open, board input is ignored.
        Do("press 5", "drag 8", "release");
        Assert.Equal("", Moved);
        // The Watch video only pays when the connection check is answered. It closes the panel and
        // adds the offered number to the starting 100 cheese.
        using (Answering()) Do("click Watch", "wait 1");
        Assert.False(Open("BonusPanel"));
        Assert.Equal((100 + bonus).ToString(), Board.cheeseScoreText.text);
        Do("press 5", "drag 8", "release");
        Assert.Equal("5,8", Moved);
    }

    [Fact]
    public void Reward_videos_give_a_hint_the_wheel_and_a_new_spin()
    {
        Start();
        Stage("Easy");
        using (Answering())
        {
            // The hint video draws the same three steps as a paid hint but leaves all four tips in
            // place.
            Do("click HintVideo", "wait 1");
            Assert.Equal(4, State.tipRemain);
            Assert.Equal("5,8,9,6", Moved);
            Do("click CheeseVideo", "wait 1");
            Assert.True(Open("BonusWheelPanel"));
            // Twelve seconds lets each spin finish, so each spin logs one "Prize: " line, two in
            // all.
            Do("wait 12", "click SpinAgain", "wait 12");
        }
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("Prize: ")));
        Assert.True(Logged("[ad] rewarded video shown (stand-in: no ad served), watched to the end"));
    }

    [Fact]
    public void The_bonus_wheel_flies_one_cheese_per_prize_point_to_the_counter()
    {
        Start();
        Stage("Easy");
        // All eight slices are set to 3, so the prize is 3 wherever the wheel stops.
        Board.WheelObj.GetComponent<SpinWheel>().prize = Enumerable.Repeat(3, 8).ToList();
        using (Answering()) Do("click CheeseVideo");
        while (!Logged("Prize: 3")) Engine.Frame();
        // One cheese particle is spawned per prize point.
        Assert.Equal(3, Engine.All().Count(g => g.name == "cheeseParticle(Clone)"));
        Do("wait 2");
        // Two seconds later every particle has reached the counter and been destroyed. The score
        // is 100 + 3 and the wheel's own counter shows the same number.
        Assert.Equal("103", Board.cheeseScoreText.text);
        Assert.Equal("103", Named("WheelCheese").GetComponent<Text>().text);
        Assert.Equal(0, Engine.All().Count(g => g.name == "cheeseParticle(Clone)"));
        Do("click NoThanks");
        Assert.False(Open("BonusWheelPanel"));
    }

    [Fact]
    public void The_fortune_wheel_counts_its_prize_up_in_fruit_coins()
    {
        Start();
        // All slices are set to 3, so the fortune wheel always pays 3.
        Named("FortuneWheel").GetComponent<SpinManagerScript>().prize = Enumerable.Repeat(3, 8).ToList();
        Do("click Draw");
        Assert.True(Open("SpinPanel"));
        Do("click Spin", "wait 6");
        Assert.True(Logged("[trigger] IsGo on Glow"));
        // When the glow fires, the saved FruitCoin count is still counting up and has not reached
        // 3.
        Assert.True(PlayerPrefs.GetInt("FruitCoin") < 3);
        Do("wait 1");
        Assert.Equal("3", Named("FruitCoins").GetComponent<Text>().text);
        // A prize of 3 goes to fruit coins, and the Tips counter stays 0.
        Assert.Equal("0", Named("Tips").GetComponent<Text>().text);
        Do("click Close");
        Assert.False(Open("SpinPanel"));
    }

    [Fact]
    public void Sound_off_is_kept_and_silences_the_moves()
    {
        Start();
        // Sound off is saved, so it is still off after Restart.
        Do("click Sound");
        Restart();
        Assert.False(AudioManager.Instance.IsSound);
        Stage("Easy");
        Do("press 5", "drag 8", "release");
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[sound]"));
        Do("click Home", "click Sound");
        // Returning to the menu and switching sound on still leaves exactly one AudioManager.
        Assert.Single(Engine.All(), g => g.GetComponent<AudioManager>() != null);
        Stage("Easy");
        Do("press 5", "drag 8", "release");
        Assert.True(Logged("[sound] mouseMove"));
    }

    [Fact]
    public void Home_goes_back_to_the_menu()
    {
        Start();
        Stage("Easy");
        Do("click Home");
        Assert.Equal("Menu", Engine.SceneName);
        // Unity's bool test on an object is false once it is destroyed, so the board must be gone.
        Assert.False(Board);
        Assert.True(Logged("[sound] tap"));
    }

    [Fact]
    public void The_mouse_blinks_and_the_ux_object_turns()
    {
        Start();
        Stage("Easy");
        var eye = Board.mouseMainObject.GetComponentInChildren<MouthObject>().rightEye.transform;
        float closedAt = -1, openedAt = -1, start = Time.time;
        // Frames run for up to three seconds, noting when the right eye's x scale first drops to 0
        // and when it is back at 1.
        while (Time.time - start < 3 && openedAt < 0)
        {
            Engine.Frame();
            if (eye.localScale.x == 0 && closedAt < 0) closedAt = Time.time - start;
            if (closedAt >= 0 && eye.localScale.x == 1) openedAt = Time.time - start;
        }
        // The eye must close about two seconds in and reopen within 0.3 seconds.
        Assert.InRange(closedAt, 1.9f, 2.3f);
        Assert.InRange(openedAt, closedAt, closedAt + 0.3f);
        float turn = Named("Ux").transform.eulerAngles.z;
        Do("wait 1");
        // Over one second the Ux object turns about 90 degrees.
        Assert.InRange(Named("Ux").transform.eulerAngles.z - turn, 85f, 95f);
    }

    [Fact]
    public void The_finger_trail_follows_the_pointer()
    {
        Start();
        Do("load Links", "press 10,10", "drag 300,10 300,300");
        var line = SwipeTrail.instance.line;
        // The trail's last two points are the last two pointer positions, in order.
        Assert.Equal(new Vector3(300, 300, 0), line.GetPosition(line.positionCount - 1));
        Assert.Equal(new Vector3(300, 10, 0), line.GetPosition(line.positionCount - 2));
    }

    [Fact]
    public void Dragging_on_the_mouse_sets_the_swipe_direction()
    {
        Start();
        Stage("Easy");
        // Each drag on the mouse sets its direction again, so the second drag replaces Right with
        // Up.
        Do("press mouse", "drag 300,-100");
        Assert.Equal(DirectionManager.Direction.Right, MouseObject.instance.dir);
        Do("drag 103,200");
        Assert.Equal(DirectionManager.Direction.Up, MouseObject.instance.dir);
    }

    [Fact]
    public void The_link_board_draws_from_a_node_to_the_pointer_until_a_link_fails()
    {
        Start();
        Do("load Links");
        // The link scene has nine nodes.
        Assert.Equal(9, Named("LinkNodes").transform.childCount);
        Do("press dot", "drag 1100,-50");
        var line = State.initLevel.line;
        Assert.True(line.gameObject.activeSelf);
        // The line runs from the pressed dot at 1030,0 to the pointer, and the mouth follows the
        // pointer.
        Assert.Equal(new Vector3(1030, 0, 0), line.GetPosition(0));
        Assert.Equal(new Vector3(1100, -50, 0), line.GetPosition(1));
        Assert.Equal(new Vector3(1100, -50, 0), State.mouseMouthObject.transform.position);
        Do("release", "click LinkPassed", "wait 1");
        // A passed link takes the mouse colour; a failed one turns pure red.
        Assert.Equal(Board.mouseMainObject.transform.GetChild(0).GetComponent<Image>().color, Named("Link").GetComponent<SpriteRenderer>().color);
        Do("click LinkFailed", "wait 1");
        Assert.Equal(new Color(1, 0, 0, 1), Named("Link").GetComponent<SpriteRenderer>().color);
        Do("press dot", "drag 1200,-50");
        // After a failed link, a new drag no longer moves the line's end, which stays at the old
        // pointer point.
        Assert.Equal(new Vector3(1100, -50, 0), line.GetPosition(1));
    }

    [Fact]
    public void Clicking_a_cell_logs_its_name()
    {
        Start();
        Do("load Links", "press cell_1");
        // Pressing a cell logs "----" followed by the cell's name.
        Assert.True(Logged("----cell_1"));
    }

    [Fact]
    public void Level_data_answers_stage_queries()
    {
        Start();
        var data = LevelDataHandler.Instance.levelData;
        Assert.Equal("Hard", data.GetLevelsBytype(LevelType.Hard).Single().Levelname);
        Assert.Equal(LevelType.Expert, data.GetLevelsByName("Expert").Single().levelType);
        Assert.Equal(3, data.GetStageCountByLevelName("Medium"));
        // Easy has three stages. The unlock count is 0 on a fresh folder even though its first
        // stage is open.
        Assert.Equal(3, data.TotalStagesInLevelsOfType(LevelType.Easy));
        Assert.Equal(0, data.TotalUnLockStagesInLevelsOfType(LevelType.Easy));
        data.UnlockAllStagesOfType(LevelType.Advance);
        Assert.All(data.GetLevelByName("Advance").stages, s => Assert.True(s.isStageUnlock));
        // Unlocking every Advance stage leaves Easy's stages as they were.
        Assert.False(data.GetLevelByName("Easy").stages[1].isStageUnlock);
        Assert.False(data.checkIfAlreadyClearedLevel("Easy", 0));
        // Clearing stage 0 returns true because stage 1 follows. It also marks stage 0 cleared and
        // raises Easy's count to 1.
        Assert.True(data.UnlockStageInLevel("Easy", 0));
        Assert.True(data.checkIfAlreadyClearedLevel("Easy", 0));
        Assert.Equal(1, data.TotalUnLockStagesInLevelsOfTypeByName("Easy"));
    }
}
