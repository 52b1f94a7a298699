// The rules, branches and error paths that the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Checks the rules that the jobs depend on. These cover which moves the path accepts or cuts back,
/// what hints cost and erase, what videos and wheels do without a connection, and where the wheels
/// stop. They also check that every stage's answer covers its board and how clearing a level's last
/// stage is saved. Each test starts fresh through Play.Start; "net off" turns reachability off, and
/// video rewards also need Answering's local listener.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Moves_refuse_a_non_neighbour_undo_backwards_and_cut_back_to_an_earlier_cell()
    {
        Start();
        Stage("Easy");
        // On the 3 by 3 Easy board, 3 is diagonal to the centre 5, so the move is refused and the
        // path stays empty.
        Do("press 5", "drag 3", "release");
        Assert.Equal("", Moved);
        // Pressing 1, which is not on the path, plays wrongNode.
        Do("press 1");
        Assert.True(Logged("[sound] wrongNode"));
        Do("release", "press 8", "release");
        Assert.Equal("5,8", Moved);
        // Dragging back onto 9 undoes the step to 6, and 6's first child image shows again.
        Do("press 8", "drag 9 6", "drag 9");
        Assert.Equal("5,8,9", Moved);
        Assert.True(Cell(6).transform.GetChild(0).GetComponent<Image>().enabled);
        // Reaching 5, already earlier in the path, cuts the path back to that cell, so the board
        // prints as at the start.
        Do("drag 6 3 2 5");
        Assert.Equal("5", Moved);
        Assert.Equal(" . . .\n\n . M .\n\n C . .", Rows.TrimEnd());
    }

    [Fact]
    public void Reaching_the_cheese_before_every_cell_eats_it_but_does_not_win()
    {
        Start();
        Stage("Easy");
        // The path 5,4,7 reaches the cheese with six cells still unvisited, so the cheese is eaten
        // but the stage is not won.
        Do("press 5", "drag 4 7", "release");
        Assert.Equal("5,4,7", Moved);
        Assert.False(State.cheeseObject.activeSelf);
        Assert.False(Board.isWin);
        Assert.False(Open("LevelCompletePopup"));
    }

    [Fact]
    public void Hints_alone_finish_and_win_a_stage()
    {
        Start();
        Stage("Easy");
        // Each hint adds up to three cells: 8,9,6, then 3,2,1, then only 4,7, where the answer
        // ends.
        Do("click Hint", "wait 1", "click Hint", "wait 1", "click Hint", "wait 1");
        Assert.Equal("5,8,9,6,3,2,1,4,7", Moved);
        Assert.True(Open("LevelCompletePopup"));
        // The win opens stage index 1, Easy's second stage.
        Assert.True(LevelDataHandler.Instance.levelData.GetLevelByName("Easy").stages[1].isStageUnlock);
    }

    [Fact]
    public void Without_tips_a_hint_costs_50_cheese_and_without_either_it_offers_the_cheese_video()
    {
        Start();
        Stage("Easy");
        State.tipRemain = 0;
        // With no tips, a hint takes 50 of the 100 cheese instead.
        Do("click Hint", "wait 1");
        Assert.Equal("50", Board.cheeseScoreText.text);
        Assert.Equal("5,8,9,6", Moved);
        Do("click Retry", "wait 1");
        State.cheeseScore = 0;
        // With neither tips nor cheese, a hint draws nothing and opens the cheese wheel offer.
        using (Answering()) Do("click Hint", "wait 1");
        Assert.Equal("", Moved);
        Assert.True(Open("BonusWheelPanel"));
    }

    [Fact]
    public void A_hint_erases_wrong_steps_before_drawing_the_answer()
    {
        Start();
        Stage("Easy");
        // The wrong step to 4 is removed, cell 4 is shown as free again, and the answer is drawn
        // from 5.
        Do("press 5", "drag 4", "release", "click Hint", "wait 1");
        Assert.StartsWith("5,8", Moved);
        Assert.DoesNotContain(4, Board.movedPath);
        Assert.True(Cell(4).transform.GetChild(0).GetComponent<Image>().enabled);
    }

    [Fact]
    public void Without_a_connection_each_video_opens_the_no_internet_panel_and_rewards_nothing()
    {
        Start();
        Stage("Easy");
        Do("net off");
        foreach (var button in new[] { "HintVideo", "CheeseVideo" })
        {
            Do("click " + button, "wait 1");
            Assert.True(Open("NoInternetPanel"));
            Do("click OK");
            Assert.False(Open("NoInternetPanel"));
        }
        // Reachability alone is not enough: with no listener answering, Watch still opens the
        // no-internet panel.
        Do("net on", "click Bonus", "click Watch", "wait 1");
        Assert.True(Open("NoInternetPanel"));
        Do("click OK", "click Close", "press 5", "drag 8", "release");
        Assert.Equal("5,8", Moved);
        // Nothing was paid: four tips, 100 cheese and no ad line.
        Assert.Equal(4, State.tipRemain);
        Assert.Equal("100", Board.cheeseScoreText.text);
        Assert.False(Open("BonusWheelPanel"));
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[ad]"));
    }

    [Fact]
    public void A_wheel_prize_of_one_adds_a_tip_and_its_spin_again_needs_a_connection()
    {
        Start();
        Stage("Easy");
        // With every slice set to 1, the cheese wheel adds a tip, taking four to five.
        Board.WheelObj.GetComponent<SpinWheel>().prize = Enumerable.Repeat(1, 8).ToList();
        using (Answering()) Do("click CheeseVideo", "wait 12");
        Assert.Equal(5, State.tipRemain);
        Assert.Equal("5", Named("WheelTips").GetComponent<Text>().text);
        Do("net off", "click SpinAgain");
        Assert.True(Open("NoInternetPanel"));
        // Spinning again offline shows the panel and gives no second prize.
        Assert.Single(Engine.Log, l => l.StartsWith("Prize: "));
    }

    [Fact]
    public void The_fortune_wheel_gives_tip_coins_for_a_prize_of_one_and_stays_shut_offline()
    {
        Start();
        Do("net off", "click Draw");
        Assert.False(Open("SpinPanel"));
        Assert.True(Logged("No Internet Connection"));
        Named("FortuneWheel").GetComponent<SpinManagerScript>().prize = Enumerable.Repeat(1, 8).ToList();
        // A fortune prize of 1 pays one tip and no fruit coins.
        Do("net on", "click Draw", "click Spin", "wait 8");
        Assert.Equal("1", Named("Tips").GetComponent<Text>().text);
        Assert.Equal("0", Named("FruitCoins").GetComponent<Text>().text);
    }

    [Fact]
    public void The_wheels_stop_on_the_prize_slice_and_spin_three_or_four_turns()
    {
        Start();
        Do("click Draw");
        var fortune = new List<float>();
        for (int spin = 0; spin < 4; spin++) { fortune.Add(SecondsUntil("click Spin", "[trigger] IsGo on Glow")); Do("wait 2"); }
        // Each spin is timed until the glow fires, and at least one of four takes over seven
        // seconds.
        Assert.Contains(fortune, s => s > 7);
        Do("click Close");
        Stage("Easy");
        var wheel = Board.WheelObj.GetComponent<SpinWheel>();
        // Seven slices pay 10 to 16, so prize minus 10 is the slice index. For example, prize 13
        // is slice 3, expected at 3 × 360 / 7, about 154.3 degrees, checked to one decimal place.
        wheel.prize = Enumerable.Range(10, 7).ToList();
        var bonus = new List<float>();
        using (Answering())
            for (int spin = 0; spin < 4; spin++)
            {
                bonus.Add(SecondsUntil(spin == 0 ? "click CheeseVideo" : "click SpinAgain", "Prize: "));
                int item = int.Parse(Engine.Log.Last(l => l.StartsWith("Prize: ")).Substring(7)) - 10;
                Assert.Equal(item * 360f / 7, wheel.transform.eulerAngles.z % 360, 1);
            }
        // At least one bonus spin takes over ten seconds.
        Assert.Contains(bonus, s => s > 10);
    }

    [Fact]
    public void Every_stage_answer_is_a_path_of_neighbours_over_every_playable_cell()
    {
        Start();
        Stage("Easy");
        var levels = LevelDataHandler.Instance.levelData.LevelList;
        Assert.Equal(new[] { "Easy", "Medium", "Advance", "Expert", "Hard" }, levels.Select(l => l.Levelname));
        foreach (var level in levels)
        {
            var stages = Singleton<GetData>.Instance.getData(level.Levelname);
            Assert.Equal(level.stages.Count, stages.Count);
            Assert.True(level.stages[0].isStageUnlock);
            foreach (var text in stages)
            {
                var json = JsonDocument.Parse(text).RootElement;
                // json[0][0] holds the row and column counts, json[1] one playable flag per cell,
                // and json[2] the answer.
                int rows = json[0][0][0].GetInt32(), cols = json[0][0][1].GetInt32();
                var playable = Enumerable.Range(1, rows * cols).Where(n => json[1][n - 1].GetInt32() == 1).ToList();
                var answer = json[2].EnumerateArray().Select(e => e.GetInt32()).ToList();
                Assert.True(playable.Count > 4, text);
                // Sorted, the answer equals the playable cells, so it visits each one exactly
                // once.
                Assert.Equal(playable, answer.OrderBy(n => n));
                for (int i = 1; i < answer.Count; i++)
                {
                    int a = answer[i - 1] - 1, b = answer[i] - 1;
                    // With zero-based indices, cells in the same row must differ by 1, otherwise
                    // by cols. With 3 columns, 3 and 4 are indices 2 and 3 in different rows; they
                    // differ by 1, not 3, so this wrap is rejected.
                    Assert.True(a / cols == b / cols ? System.Math.Abs(a - b) == 1 : System.Math.Abs(a - b) == cols, text);
                }
            }
        }
    }

    [Fact]
    public void Clearing_the_last_stage_of_a_level_opens_no_further_stage()
    {
        Start();
        var data = LevelDataHandler.Instance.levelData;
        // Index 2 is Easy's last stage. Clearing it returns false, sets gotoNextLevel and marks
        // the stage as having its cheese.
        Assert.False(data.UnlockStageInLevel("Easy", 2));
        Assert.True(State.gotoNextLevel);
        Assert.True(data.GetLevelByName("Easy").stages[2].isGotCheese);
        LevelDataHandler.Instance.SaveData();
        // After saving, Restart reloads the same folder: only the cleared stage reads as cleared.
        Restart();
        Assert.True(LevelDataHandler.Instance.levelData.checkIfAlreadyClearedLevel("Easy", 2));
        Assert.False(LevelDataHandler.Instance.levelData.checkIfAlreadyClearedLevel("Easy", 1));
    }
}
