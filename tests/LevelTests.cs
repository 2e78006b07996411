/*
 * Drives level_circle through the host as a player would, building an exact position on the board
 * and then checking one move. Helpers turn (row, column) cells into screen points for drags and
 * taps, and read the board back as level codes from Host.Board. Paint and Put repaint pieces to
 * set up the position. Rows count from 0 at the bottom, while Host.Board lists the top row first,
 * so At and Empty flip the row index. Tests wait on frames with Until or Settle before checking
 * scores, goals, moves and dialogs, and each test also asserts Play.NoErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Play, scene level_circle: JOBS.md 12 to 18 and the rules they rest on.</summary>
public class LevelTests
{
    /// <summary>
    /// Looked up on each access, so these follow whichever scene is loaded at the time.
    /// </summary>
    static cube Cube => GameObject.Find("cube").GetComponent<cube>();
    static level Lv => Camera.main.GetComponent<level>();
    /// <summary>
    /// Column 4 sits at x 540 and each cell is 115 apart, so column 0 is at 80 and column 8 at
    /// 1000; Y works the same way from 960, putting row 0 at 500 and row 8 at 1420.
    /// </summary>
    static float X(int c) => 540 + 115 * (c - 4);
    static float Y(int r) => 960 + 115 * (r - 4);

    /// <summary>The board's level codes, top row first as Host.Board shows it; -1 for an empty cell.</summary>
    static List<int> Codes() => Host.Board().SelectMany(row => row.Split(' ')).Select(s => s == "." ? -1 : int.Parse(s)).ToList();
    /// <summary>The code at row r (0 at the bottom), column c.</summary>
    static int At(int r, int c) => Codes()[(8 - r) * 9 + c];
    /// <summary>
    /// Turns list index i back into row 8 - i / 9 and column i % 9, so index 44 gives (4, 8) and
    /// index 76 gives (0, 4); sorted so it can be compared with Set results.
    /// </summary>
    static List<(int, int)> Empty()
    {
        List<int> k = Codes();
        return Enumerable.Range(0, 81).Where(i => k[i] == -1).Select(i => (8 - i / 9, i % 9)).OrderBy(p => p).ToList();
    }
    /// <summary>
    /// Sorts and drops duplicates, so an expected set built from overlapping lines, such as Row(0)
    /// with Col(3) sharing (0, 3), can equal Empty.
    /// </summary>
    static List<(int, int)> Set(IEnumerable<(int, int)> cells) => cells.Distinct().OrderBy(p => p).ToList();
    static IEnumerable<(int, int)> Row(int r) => Enumerable.Range(0, 9).Select(c => (r, c));
    static IEnumerable<(int, int)> Col(int c) => Enumerable.Range(0, 9).Select(r => (r, c));

    /// <summary>
    /// Drags from a cell's centre `by` cells to the right along its row; SlideCol drags one cell
    /// up, and Tap is a drag of zero length.
    /// </summary>
    static void SlideRow(int r, int c, int by = 1) => Host.Drag(X(c), Y(r), X(c + by), Y(r));
    static void SlideCol(int r, int c) => Host.Drag(X(c), Y(r), X(c), Y(r + 1));
    static void Tap(int r, int c) => Host.Drag(X(c), Y(r), X(c), Y(r));

    /// <summary>
    /// Runs at most seconds × 60 frames and stops as soon as done holds, so the default 15 gives
    /// 900 frames; it returns done checked once more, which callers assert to fail on a time-out.
    /// </summary>
    static bool Until(Func<bool> done, float seconds = 15)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Runtime.Frame();
        return done();
    }

    /// <summary>Runs frames until the board is full and no animation or cascade is going on.</summary>
    static void Settle()
    {
        // A short wait comes first; the idle, full board must then appear within Until's default
        // 15 seconds, or the assertion fails.
        Host.Wait(0.1f);
        Assert.True(Until(() => !Cube.bAniming && Empty().Count == 0));
    }

    /// <summary>What the map's startGame does: level n from its encrypted file. Waits out the intro and closes a tip.</summary>
    static void Open(int n)
    {
        // File names count from 1 but stage numbers from 0: Open(6) reads level6.json as stage 5,
        // and the HUD shows it as "006".
        MagicElim.curLevelDir = "level" + n + ".json";
        MagicElim.curStageNumber = n - 1;
        Runtime.Load("level_circle");
        Host.Wait(3);
        if (Play.Open("gameTips")) Play.Click("closeTips");
    }

    /// <summary>Repaints every piece in colours 1, 4, 5 by (r+c)%3: no line of three, before or after a slide. Obstacles stay.</summary>
    static void Paint()
    {
        // Neighbours along a row or column differ by one in r + c, so any three in a line get
        // three different colours. This includes the wrap from column 8 to 0, since 8 % 3 is 2.
        // After a one-cell slide, a column holds at most two alike in a row. Only codes above 0
        // are repainted; empty cells and negative-coded obstacles are left as they are.
        int[] p = { 1, 4, 5 };
        for (int r = 0; r < 9; r++) for (int c = 0; c < 9; c++) if (At(r, c) > 0) Cube.transformObj_manual(r, c, p[(r + c) % 3]);
        Runtime.Frame();
    }

    static void Put(int code, params (int r, int c)[] cells)
    {
        // Writes each code straight into its cell, then runs one frame before the caller moves.
        foreach (var (r, c) in cells) Cube.transformObj_manual(r, c, code);
        Runtime.Frame();
    }

    /// <summary>Three of a colour in column 3, rows 0-2, by sliding the bottom row one cell right.</summary>
    static void MatchThree(int colour)
    {
        Paint();
        // On the slide, (0, 2) moves to (0, 3), making rows 0 to 2 of column 3 one colour; Paint
        // has left no other line.
        Put(colour, (1, 3), (2, 3), (0, 2));
        SlideRow(0, 2);
    }

    /// <summary>Blue goal at 3, `moves` moves left, then a blue three: the goal is met.</summary>
    static void Win(int moves = 1)
    {
        // A goal of 3 is met exactly by the three pieces MatchThree clears; with moves = 1, that
        // match is also the last move.
        Lv.leftStep = moves;
        Lv.target[0].leftNumber = 3;
        MatchThree(2);
    }

    static void LoseNextMove()
    {
        // After Paint, this slide makes no line, so it only spends the single move left while the
        // goals are still open.
        Paint();
        Lv.leftStep = 1;
        SlideRow(5, 0);
    }

    // ------------------------------------------------------------------ the jobs

    [Fact]
    public void ALevelPickedOnTheMapBuildsTheBoardHudIntroTipAndMusic()
    {
        Play.Fresh();
        Play.Click("start");
        Play.Click("level1");
        Play.Click("startGame");
        Host.Wait(1);
        Assert.Equal("level_circle", Runtime.sceneName);
        List<int> codes = Codes();
        Assert.Equal(81, codes.Count);
        // Every code is a plain piece of one of five colours, so the board starts full.
        Assert.All(codes, k => Assert.Contains(k, new[] { 1, 2, 4, 5, 6 }));
        // Checks every start of a run of three; the second assertion reads At(c, r), which walks
        // up column r.
        for (int r = 0; r < 9; r++)
            for (int c = 0; c < 7; c++)
            {
                Assert.False(At(r, c) == At(r, c + 1) && At(r, c) == At(r, c + 2), "ready-made line in row " + r);
                Assert.False(At(c, r) == At(c + 1, r) && At(c, r) == At(c + 2, r), "ready-made line in column " + r);
            }
        Assert.Equal(81, GameObject.Find("cubeBG").transform.childCount);
        Assert.Equal(81, GameObject.Find("cubemask").transform.childCount);
        Assert.Equal("001", Play.Text("stageNumber"));
        Assert.Equal("30", Play.Text("stepText"));
        Assert.Equal("x18", Play.Text("targetCount"));
        Assert.Equal("target2", GameObject.Find("targetItem(Clone)").GetComponent<Image>().sprite.name);
        Assert.Equal("0", Play.Text("scoreText"));
        // The first star marker's x position is compared after rounding to one decimal place.
        Assert.Equal(1080f * 700 / 17444, GameObject.Find("barStar0").transform.localPosition.x, 1);
        Assert.All(GameObject.Find("gameStar").GetComponent<gameStar>().starsImg, i => Assert.Equal("star_off", i.sprite.name));
        Assert.True(Play.Open("gameStart"));
        Assert.Equal("target2", GameObject.Find("startTargetItem(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(GameObject.Find("audioManager_game").GetComponent<audioManager_game>().as_BGM.isPlaying);

        // Two more seconds, three in all, end the intro and show level 1's tip.
        Host.Wait(2);
        Assert.False(Play.Open("gameStart"));
        Assert.True(Play.Open("tip_level1"));
        Play.Click("closeTips");
        Assert.False(Play.Open("gameTips"));
        Assert.False(Cube.bStarting);
        Play.NoErrors();
    }

    [Fact]
    public void StartedDirectlyTheSceneReadsThePlainJsonOfItsLevelDataDir()
    {
        // Loaded without the map, the scene reads its own levelDataDir as plain JSON; its default
        // level has an 18-piece goal and 30 moves.
        Play.Fresh("level_circle");
        Host.Wait(3);
        Assert.Equal(81, Codes().Count(k => k > 0));
        Assert.Equal("x18", Play.Text("targetCount"));
        Assert.Equal("30", Play.Text("stepText"));

        Runtime.Load("level_circle");
        // Set before any frame of the reloaded scene runs, so level3.json is read instead of the
        // default, with two goals of 12 and 20 moves.
        Lv.levelDataDir = "level3.json";
        Host.Wait(3);
        Assert.Equal(new[] { "x12", "x12" }, UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == "targetCount").Select(t => t.text));
        Assert.Equal("20", Play.Text("stepText"));
        Play.NoErrors();
    }

    [Fact]
    public void ALevelWithEmptyCellsAndCloudAndRainbowGoalsLoadsAndRunsStopAtTheGaps()
    {
        // Empty cells (0) at (0,4) and (4,8), and a ready-made line of 1 at (1,3)-(1,5) above the first.
        int[] init = Enumerable.Repeat(-1, 81).ToArray();
        // Indexes follow At, (8 - row) × 9 + column: 76 is (0, 4), 44 is (4, 8), and 66 to 68 are
        // row 1, columns 3 to 5. Cells left at -1 are filled at load, since only the two 0 cells
        // end up empty.
        init[76] = init[44] = 0;
        init[66] = init[67] = init[68] = 1;
        // The file goes into streamingAssets/json and is deleted in finally, even when an
        // assertion fails.
        string file = System.IO.Path.Combine(Application.streamingAssetsPath, "json", "gaps.json");
        System.IO.File.WriteAllText(file, "{\"width\":9,\"height\":9,\"step\":20,\"targetIndexes\":[-61,-8],\"targetNumbers\":[1,1],"
            + "\"starScore\":[100,200,300],\"jellyIndexes\":[1,2,4,5,6],\"jellyRands\":[10,10,10,10,10],\"initMatrix\":[" + string.Join(",", init) + "]}");
        try
        {
            Play.Fresh("level_circle");
            // Reloaded so that levelDataDir can be set before any frame runs, as in the test
            // above.
            Runtime.Load("level_circle");
            Lv.levelDataDir = "gaps.json";
            Runtime.Frame();
            Play.NoErrors();
            Assert.Equal(new[] { "target16", "target15" }, UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.name == "startTargetItem(Clone)").Select(s => s.sprite.name));
            Assert.Equal(new[] { (0, 4), (4, 8) }, Empty());
            // The middle cell of the ready-made line no longer holds a 1 after loading.
            Assert.NotEqual(1, At(1, 4));
            Host.Wait(3);
            Paint();
            // The row slide from column 1 leaves a 2 at (0, 3), beside the gap at (0, 4), with 2s
            // at (0, 5) and (0, 6) beyond the gap; the 2 stays unmatched.
            Put(2, (0, 2), (0, 5), (0, 6), (2, 8), (3, 8), (8, 8));
            SlideRow(0, 1);
            Host.Wait(1);
            Assert.Equal(2, At(0, 3));
            // The column slide leaves a 2 at (5, 8), just above the gap at (4, 8), and it also
            // stays; both gaps survive, and two of the 20 moves are spent.
            SlideCol(5, 8);
            Host.Wait(1);
            Assert.Equal(2, At(5, 8));
            Assert.Equal(new[] { (0, 4), (4, 8) }, Empty());
            Assert.Equal("18", Play.Text("stepText"));

            LoseNextMove();
            Assert.Equal(new[] { "target14", "target13" }, UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name == "loseItem(Clone)").Select(i => i.sprite.name));
            Play.NoErrors();
        }
        finally { System.IO.File.Delete(file); }
    }

    [Fact]
    public void AMoveSlidesMatchesScoresCountsDownRefillsAndMakesAndFiresASpecialPiece()
    {
        Play.Fresh();
        Open(1);
        Paint();
        Put(2, (1, 3), (2, 3), (0, 2));
        List<string> before = Host.Board();
        // (0, 2) slides into (0, 3) under the 2s at (1, 3) and (2, 3); the three cells are checked
        // empty before Settle lets pieces fall.
        SlideRow(0, 2);
        Assert.Equal(Set(new[] { (0, 3), (1, 3), (2, 3) }), Empty());
        // before[8] is the bottom row; its column 8 piece wraps round to column 0.
        Assert.Equal(before[8].Split(' ')[8], Host.Board()[8].Split(' ')[0]);
        Assert.Equal("30", Play.Text("scoreText"));
        Assert.Equal("29", Play.Text("stepText"));
        // The blue goal drops from 18 to 15 after three blue pieces clear.
        Assert.Equal("x15", Play.Text("targetCount"));
        Settle();
        Assert.Empty(Empty());
        // Rows 3 to 8 of column 3 have each fallen three rows: before[5 - r] is old row 3 + r and
        // Host.Board()[8 - r] is new row r, so r = 0 compares old row 3 with new row 0.
        for (int r = 0; r < 6; r++) Assert.Equal(before[5 - r].Split(' ')[3], Host.Board()[8 - r].Split(' ')[3]);

        Paint();
        before = Host.Board();
        // A slide that makes no line still costs a move, scores nothing and leaves no gaps.
        SlideRow(5, 0);
        Assert.Equal("28", Play.Text("stepText"));
        Assert.Equal("30", Play.Text("scoreText"));
        Assert.Empty(Empty());
        Assert.NotEqual(before, Host.Board());

        Paint();
        // Four 2s in column 3 merge into a 102 at (0, 3), the cell the slid piece landed on.
        Put(2, (1, 3), (2, 3), (3, 3), (0, 2));
        SlideRow(0, 2);
        Settle();
        Assert.Equal(102, At(0, 3));
        Paint();
        Put(2, (1, 4), (2, 4));
        Put(102, (0, 3));
        // The 102 slides to (0, 4) and completes three with (1, 4) and (2, 4); firing clears all
        // of row 0 as well as those two.
        SlideRow(0, 3);
        Assert.Equal(Set(Row(0).Concat(new[] { (1, 4), (2, 4) })), Empty());
        Assert.True(Lv.score > 30);
        Play.NoErrors();
    }

    [Fact]
    public void WinningShowsScoreAndStarsSavesTheBestUnlocksAndOpensTheNextLevelForFivePower()
    {
        Play.Fresh();
        Play.Click("start");
        Play.Click("level1");
        Play.Click("startGame");
        Host.Wait(3);
        Play.Click("closeTips");
        Win(3);
        Assert.True(Until(() => Play.Open("gameEnd_Win")));
        Assert.False(Play.Open("gameEnd_Lose"));
        // stars counts the starScore thresholds the final score reaches.
        int score = Lv.score, stars = Lv.starScore.Count(s => score >= s);
        Assert.True(stars >= 2);
        Assert.Equal(score.ToString(), Play.Text("winScore"));
        Assert.Equal(stars, Enumerable.Range(0, 3).Count(i => Play.Open("winStar" + i)));
        // Reads the preferences back before checking them: index 0 holds level 1, and level 2 is
        // now the highest level reached.
        Data.readPref();
        Assert.Equal(stars, Data.preference.levelStars[0]);
        Assert.Equal(score, Data.preference.levelScores[0]);
        Assert.Equal(2, Data.preference.level);

        Play.Click("loadScene_nextlevel");
        Host.Wait(1);
        Assert.Equal("level_circle", Runtime.sceneName);
        Assert.Equal(20, Data.preference.power);
        Assert.Equal("002", Play.Text("stageNumber"));
        Assert.Equal("x15", Play.Text("targetCount"));
        Play.NoErrors();
    }

    [Fact]
    public void LosingShowsTheOpenGoalsAndRetrySpendsPowerOrReturnsToTheMap()
    {
        Play.Fresh();
        Open(6);
        // The first goal is set as met, so only the open goal, target6, is shown on the lose
        // screen.
        Lv.target[0].leftNumber = 0;
        LoseNextMove();
        Assert.True(Play.Open("gameEnd_Lose"));
        Assert.Equal(new[] { "target6" }, UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name == "loseItem(Clone)").Select(i => i.sprite.name));
        Assert.Equal("0", Play.Text("stepText"));

        Play.Click("reloadScene");
        Host.Wait(3);
        // The retry reloads stage 6 with its 30 moves and leaves power at 25.
        Assert.Equal(25, Data.preference.power);
        Assert.Equal("006", Play.Text("stageNumber"));
        Assert.Equal("30", Play.Text("stepText"));

        LoseNextMove();
        // setPower takes a change, so -21 takes power from the 25 checked above down to 4; the
        // retry then goes to select1 and power stays at 4.
        Data.setPower(-21);
        Play.Click("reloadScene");
        Host.Wait(0.1f);
        Assert.Equal("select1", Runtime.sceneName);
        Assert.Equal(4, Data.preference.power);

        Open(6);
        LoseNextMove();
        Play.Click("loadScene_select");
        Host.Wait(0.1f);
        Assert.Equal("select1", Runtime.sceneName);
        Play.NoErrors();
    }

    [Fact]
    public void APropIsFreeOnItsTutorialLevelOtherwiseAnAdGrantsItAndATouchAppliesIt()
    {
        Play.Fresh();
        Open(32);
        Play.Click("usedCross");
        Assert.False(Play.Open("dlg_prop"));
        Assert.True(Play.Open("panelCross") && Play.Open("propMask"));
        Assert.False(Play.Open("propButtons") || Play.Open("setBtn"));
        Tap(4, 6);
        // The cross clears the whole of row 4 and column 6 through the tapped cell.
        Assert.Equal(Set(Row(4).Concat(Col(6))), Empty());
        Assert.False(Play.Open("panelCross") || Play.Open("propMask"));
        Assert.True(Play.Open("propButtons") && Play.Open("setBtn"));
        Assert.Equal("25", Play.Text("stepText"));

        Open(1);
        Play.Click("usedBomb");
        Assert.True(Play.Open("dlg_prop"));
        Assert.False(Play.Open("panelBomb"));
        // Watching the ad closes the dialog and opens the bomb panel directly.
        Play.Click("showPropAds");
        Assert.False(Play.Open("dlg_prop"));
        Assert.True(Play.Open("panelBomb"));
        Tap(4, 4);
        // Cells where i² + j² ≤ 5 are included, so (2, 1) with 4 + 1 = 5 is in and (2, 2) with 8
        // is out; the arms also reach three cells along the tapped row and column.
        var blast = new List<(int, int)>();
        for (int i = -3; i <= 3; i++)
            for (int j = -3; j <= 3; j++)
                if (i * i + j * j <= 5 || i == 0 || j == 0) blast.Add((4 + i, 4 + j));
        Assert.Equal(Set(blast), Empty());
        Assert.True(Play.Open("propButtons"));
        Play.NoErrors();
    }

    [Fact]
    public void SingleClearsThreeTappedPiecesAndSwapStaysShut()
    {
        Play.Fresh();
        Open(1);
        // Even while one swap is held, its panel stays shut.
        Data.setProp_swap(1);
        Play.Click("usedSwap");
        Assert.False(Play.Open("panelSwap"));
        Play.Click("usedSingle");
        Assert.True(Play.Open("panelSingle"));
        // Tapping (1, 1) a second time removes it from the picks: nothing clears until a third
        // different cell is tapped, and then only (2, 2), (5, 5) and (7, 0) empty.
        Tap(1, 1);
        Tap(1, 1);
        Tap(2, 2);
        Tap(5, 5);
        Assert.Empty(Empty());
        Tap(7, 0);
        Assert.Equal(Set(new[] { (2, 2), (5, 5), (7, 0) }), Empty());
        Assert.False(Play.Open("panelSingle"));
        Assert.True(Play.Open("propButtons"));
        Play.NoErrors();
    }

    [Fact]
    public void ThePauseMenuOpensOnlyInPlayHoldsTheBoardAndTogglesMusicAndSound()
    {
        Play.Fresh();
        MagicElim.curLevelDir = "level6.json";
        MagicElim.curStageNumber = 5;
        Runtime.Load("level_circle");
        Host.Wait(0.5f);
        // During the intro the settings button does nothing, and after it the button still does
        // nothing while the prop dialog is open.
        Play.Click("setBtn");
        Assert.False(Play.Open("gameSet"));
        Host.Wait(2.5f);
        Play.Click("usedBomb");
        Play.Click("setBtn");
        Assert.False(Play.Open("gameSet"));
        Play.Click("closePropDlg");

        Paint();
        Play.Click("setBtn");
        Assert.True(Play.Open("gameSet"));
        List<string> board = Host.Board();
        SlideRow(4, 0);
        // While paused, a drag leaves the board unchanged.
        Assert.Equal(board, Host.Board());
        var audio = GameObject.Find("audioManager_game").GetComponent<audioManager_game>();
        Play.Click("music");
        Assert.Equal("music_off", GameObject.Find("music").GetComponent<Image>().sprite.name);
        Assert.False(audio.as_BGM.isPlaying || Data.getMusic());
        Play.Click("music");
        Assert.True(audio.as_BGM.isPlaying && Data.getMusic());
        Play.Click("sound");
        Assert.Equal("sound_off", GameObject.Find("sound").GetComponent<Image>().sprite.name);
        Assert.False(Data.getSound());

        Play.Click("continueBtn");
        Assert.False(Play.Open("gameSet"));
        SlideRow(4, 0);
        Assert.Equal("29", Play.Text("stepText"));
        // After continuing, the slide costs a move, and with sound off the jelly effect source
        // played nothing.
        Assert.Null(audio.as_jellyEffect.lastPlayed);
        Play.Click("setBtn");
        Play.Click("quitBtn");
        Host.Wait(0.1f);
        Assert.Equal("select1", Runtime.sceneName);
        Play.NoErrors();
    }

    [Fact]
    public void StartBoostersAddFiveMovesACrackerAndACross()
    {
        Play.Fresh();
        Play.Click("start");
        Play.Click("level1");
        Play.Click("Add5");
        Play.Click("Color");
        Play.Click("Cross");
        Play.Click("startGame");
        Host.Wait(1);
        Assert.Equal("35", Play.Text("stepText"));
        List<int> codes = Codes();
        // Crackers show as 20 + colour and crosses as 80 + colour, so k % 20 is a colour for every
        // code; for example, 82 % 20 = 2.
        Assert.Single(codes, k => k >= 21 && k <= 28);
        Assert.Single(codes, k => k >= 81 && k <= 88);
        Assert.All(codes, k => Assert.Contains(k % 20, new[] { 1, 2, 4, 5, 6 }));
        Play.NoErrors();
    }

    [Fact]
    public void TextsAndSpritesAreEnglishOnAnEnglishSystemAndStayChineseOnAChineseOne()
    {
        try
        {
            foreach (var (lang, intro, goals, tip, wintip, clear) in new[] {
                ("en_US.UTF-8", "intro_en", "Goals", "Tip for level 1", "wintip_en", "Level clear"),
                ("zh_CN.UTF-8", "intro_cn", "目标", "第1关提示", "wintip_cn", "过关") })
            {
                Play.Fresh();
                // LANG is set before the host starts; finally restores it to English for the tests
                // that follow.
                Environment.SetEnvironmentVariable("LANG", lang);
                Host.Start("select1");
                MagicElim.curLevelDir = "level1.json";
                MagicElim.curStageNumber = 0;
                Runtime.Load("level_circle");
                Host.Wait(0.5f);
                Assert.Equal(intro, GameObject.Find("introTitle").GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal(goals, Play.Text("targetLabel"));
                Host.Wait(2.5f);
                Assert.Equal(tip, Play.Text("tipText"));
                Play.Click("closeTips");
                Win();
                Assert.True(Until(() => GameObject.Find("WintipAnim(Clone)") != null));
                Runtime.Frame();
                Assert.Equal(wintip, GameObject.Find("WintipAnim(Clone)").GetComponent<SpriteRenderer>().sprite.name);
                Assert.True(Until(() => Play.Open("gameEnd_Win")));
                Assert.Equal(clear, Play.Text("winTitle"));
            }
        }
        finally { Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8"); }
        Play.NoErrors();
    }

    // ------------------------------------------------------------------ the rules

    [Fact]
    public void LinesOfThreeMatchAfterAColumnSlideOrAWrappingRowSlideAndACascadeScoresDouble()
    {
        Play.Fresh();
        Open(1);
        Paint();
        Put(2, (1, 0), (1, 1), (0, 2));
        // Column 2 slides up one cell, so (0, 2) reaches (1, 2) and completes row 1, columns 0 to
        // 2.
        SlideCol(0, 2);
        Assert.Equal(Set(new[] { (1, 0), (1, 1), (1, 2) }), Empty());
        Assert.Equal(30, Lv.score);
        Settle();

        Paint();
        Put(2, (4, 8), (4, 0), (4, 1));
        // The whole row shifts right with wrap: (4, 8) goes to (4, 0), (4, 0) to (4, 1) and (4, 1)
        // to (4, 2); the score rises by 30 to 60.
        SlideRow(4, 4);
        Assert.Equal(Set(new[] { (4, 0), (4, 1), (4, 2) }), Empty());
        Assert.Equal(60, Lv.score);
        Settle();

        Paint();
        Put(2, (1, 3), (2, 3), (0, 2));
        // The slide moves the 6 at (0, 1) to (0, 2) and the 6 at (0, 3) to (0, 4). Column 3 clears
        // for 90, then the 6 from (3, 3) falls to (0, 3) between them, and that second line scores
        // 30 × 2.
        Put(6, (0, 1), (0, 3), (3, 3));
        SlideRow(0, 2);
        Assert.Equal(90, Lv.score);
        Assert.True(Until(() => Lv.score != 90, 3));
        Assert.Equal(90 + 30 * 2, Lv.score);
        Play.NoErrors();
    }

    [Fact]
    public void FourMakeALinePieceAcrossTheLineFiveACrackerAndCrossingLinesACross()
    {
        Play.Fresh();
        Open(1);
        // A vertical four gives 102 and a horizontal four 122, including one joined across the
        // wrap from column 8. A straight five gives 22, and a row crossing a column gives 82. In
        // the last case, (0, 8), (0, 0) and (0, 1) shift to columns 0 to 2 and meet (1, 2) and (2,
        // 2) at (0, 2).
        var cases = new (Action setup, (int, int) at, int code, int merged)[] {
            (() => { Put(2, (1, 3), (2, 3), (3, 3), (0, 2)); SlideRow(0, 2); }, (0, 3), 102, 4),
            (() => { Put(2, (1, 0), (1, 1), (1, 3), (0, 2)); SlideCol(0, 2); }, (1, 2), 122, 4),
            (() => { Put(2, (4, 8), (4, 0), (4, 1), (4, 2)); SlideRow(4, 4); }, (4, 3), 122, 4),
            (() => { Put(2, (1, 3), (2, 3), (3, 3), (4, 3), (0, 2)); SlideRow(0, 2); }, (0, 3), 22, 5),
            (() => { Put(2, (0, 0), (0, 1), (0, 8), (1, 2), (2, 2)); SlideRow(0, 4); }, (0, 2), 82, 5),
        };
        foreach (var (setup, (r, c), code, merged) in cases)
        {
            Paint();
            // The goal is reset to 18 for each case, so the counter reads 18 - merged, for example
            // x13 for five; the special piece keeps its cell, so merged - 1 cells are empty.
            Lv.target[0].leftNumber = 18;
            setup();
            Host.Wait(0.3f);
            Assert.Equal(code, At(r, c));
            Assert.Equal(merged - 1, Empty().Count);
            Assert.Equal("x" + (18 - merged), Play.Text("targetCount"));
            Settle();
        }
        Play.NoErrors();
    }

    [Fact]
    public void SpecialPiecesInAMatchFireTheirRowColumnCrossOrBlast()
    {
        Play.Fresh();
        Open(1);
        var three = new[] { (1, 3), (2, 3) };
        // The cracker clears every cell within two steps of (0, 3) across and up; 82 clears row 0
        // and column 3.
        var cases = new (int code, IEnumerable<(int, int)> cleared)[] {
            (102, Row(0).Concat(three)),
            (122, Col(3)),
            (22, new[] { (0, 1), (0, 2), (0, 3), (0, 4), (0, 5), (1, 2), (1, 3), (1, 4), (2, 3) }),
            (82, Row(0).Concat(Col(3))),
        };
        foreach (var (code, cleared) in cases)
        {
            Paint();
            Put(2, three);
            Put(code, (0, 2));
            int score = Lv.score;
            SlideRow(0, 2);
            Assert.Equal(Set(cleared), Empty());
            Assert.True(Lv.score - score > 30, "fired " + code);
            Settle();
        }

        // A line of colour 2 that hits a same-colour element gives it colour 2 to take.
        Play.Fresh();
        Open(1);
        Paint();
        // (6, 3) lies in column 3, the column the 122 clears when it fires.
        Put(-71, (6, 3));
        Put(2, three);
        Put(122, (0, 2));
        SlideRow(0, 2);
        Assert.Equal(2, GameObject.Find("ele_sameColor1(Clone)").GetComponent<ele_sameColor>().actionIndex);
        Play.NoErrors();
    }

    [Theory]
    [InlineData(9, 1, 0, 1)]    // stone -4 next to the line
    [InlineData(14, 0, 2, 3)]   // base -21 under the three pieces
    [InlineData(71, 2, 0, 1)]   // flower -33 next to the line
    [InlineData(75, 4, 2, 1)]   // stick sweet -51 next to the line
    public void AnObstacleHitByAMatchCountsDownItsGoal(int level, int row, int col, int hits)
    {
        Play.Fresh();
        Open(level);
        Paint();
        int goal = Lv.target[0].leftNumber;
        // (row, col) slides right to (row, col + 1) under the two 2s, making a line in column col
        // + 1 that starts at that row.
        Put(2, (row + 1, col + 1), (row + 2, col + 1), (row, col));
        SlideRow(row, col);
        Assert.Equal(goal - hits, Lv.target[0].leftNumber);
        Assert.Equal("x" + (goal - hits), Play.Text("targetCount"));
        // For rows above 0, the cell just below the line is empty right after the move.
        if (row > 0) Assert.Equal(-1, At(row - 1, col + 1));
        Play.NoErrors();
    }

    [Fact]
    public void OnlyADragThatShiftsPiecesCostsAMoveAndALongDragCostsOne()
    {
        Play.Fresh();
        Open(9);
        Paint();
        List<string> board = Host.Board();
        // Two drags of 50, under half the 115 between cells, and a one-cell drag along row 0 of
        // level 9 change neither the board nor the 15 moves.
        Host.Drag(X(4), Y(5), X(4) + 50, Y(5));
        Host.Drag(X(4), Y(5), X(4), Y(5) - 50);
        Host.Drag(X(3), Y(0), X(4), Y(0));
        Host.Wait(1);
        Assert.Equal(board, Host.Board());
        Assert.Equal("15", Play.Text("stepText"));

        SlideRow(5, 1, 2);
        Assert.Equal("14", Play.Text("stepText"));
        // board[3] is row 5; the two-cell drag shifts it by two for one move, so column 8 lands in
        // column 1.
        string[] was = board[3].Split(' '), now = Host.Board()[3].Split(' ');
        for (int c = 0; c < 9; c++) Assert.Equal(was[c], now[(c + 2) % 9]);
        Play.NoErrors();
    }

    [Fact]
    public void TheGameIsWonWhenEveryGoalIsMetEvenOnTheLastMoveAndGoalsStopAtZero()
    {
        Play.Fresh();
        Open(6);
        Lv.leftStep = 2;
        Lv.target[0].leftNumber = 2;
        MatchThree(2);
        // Three pieces cleared against a count of 2 stop the counter at 0; with the second goal
        // open and one move left, play goes on.
        Assert.Equal(0, Lv.target[0].leftNumber);
        Assert.Equal("x0", Play.Text("targetCount"));
        Settle();
        Assert.False(Play.Open("gameEnd_Win") || Play.Open("gameEnd_Lose") || Lv.bGameOver);

        Lv.target[1].leftNumber = 3;
        // The last move meets the second goal, and the win shows even though no moves remain.
        MatchThree(6);
        Assert.Equal("0", Play.Text("stepText"));
        Assert.True(Until(() => Play.Open("gameEnd_Win")));
        Assert.False(Play.Open("gameEnd_Lose"));
        Play.NoErrors();
    }

    [Fact]
    public void OnAWinEachMoveLeftTurnsAPieceIntoACrossOfItsColourWorth3000()
    {
        Play.Fresh();
        Open(1);
        // The match spends one of 4 moves; each of the 3 left turns a piece into a cross of 80 +
        // its colour, so 2 becomes 82.
        Win(4);
        Assert.True(Until(() => GameObject.Find("WintipAnim(Clone)") != null));
        List<int> before = Codes();
        Assert.True(Until(() => Codes().Any(k => k > 80)));
        List<int> after = Codes();
        List<int> crosses = Enumerable.Range(0, 81).Where(i => after[i] != before[i]).ToList();
        Assert.Equal(3, crosses.Count);
        Assert.All(crosses, i => Assert.Equal(80 + before[i], after[i]));
        Assert.Equal("0", Play.Text("stepText"));
        int score = Lv.score;
        Assert.True(Until(() => Lv.score != score));
        Assert.True(Lv.score - score >= 3 * 3000);
        Assert.True(Until(() => Play.Open("gameEnd_Win")));
        Play.NoErrors();

        // More moves left than plain pieces: the two pieces turn first, the third move later.
        Play.Fresh();
        Open(1);
        Win(4);
        Assert.True(Until(() => GameObject.Find("WintipAnim(Clone)") != null));
        // Obstacle -4 goes on every cell except (0, 0) and (0, 1), leaving two plain pieces for
        // three moves; one move stays on the counter while the third waits.
        Put(-4, Enumerable.Range(0, 81).Select(i => (i / 9, i % 9)).Where(p => p.Item1 > 0 || p.Item2 > 1).ToArray());
        Assert.True(Until(() => Codes().Count(k => k > 80) == 2));
        Assert.Equal("1", Play.Text("stepText"));
        Assert.True(Until(() => Play.Open("gameEnd_Win"), 30));

        // No plain piece at all: the win shows with the moves left unspent.
        Play.Fresh();
        Open(1);
        Win(4);
        Assert.True(Until(() => GameObject.Find("WintipAnim(Clone)") != null));
        // With obstacles on every cell there is no piece to turn, so the three moves stay unspent.
        Put(-4, Enumerable.Range(0, 81).Select(i => (i / 9, i % 9)).ToArray());
        Assert.True(Until(() => Play.Open("gameEnd_Win")));
        Assert.Equal("3", Play.Text("stepText"));
        Play.NoErrors();
    }

    [Fact]
    public void EachTutorialLevelFreesOnlyItsOwnProp()
    {
        var panels = new Dictionary<string, string> { { "usedColor", "panelColor" }, { "usedCross", "panelCross" }, { "usedBomb", "panelBomb" } };
        // Level 22 frees no prop; each of the other levels frees exactly one.
        foreach (var (n, free) in new[] { (21, "useStep"), (27, "usedColor"), (32, "usedCross"), (37, "usedBomb"), (22, "") })
        {
            Play.Fresh();
            Open(n);
            foreach (string prop in new[] { "useStep", "usedColor", "usedCross", "usedBomb" })
            {
                int steps = Lv.leftStep;
                Play.Click(prop);
                Assert.Equal(prop != free, Play.Open("dlg_prop"));
                if (prop != free) Play.Click("closePropDlg");
                else if (prop == "useStep") Assert.Equal((steps + 5).ToString(), Play.Text("stepText"));
                else
                {
                    Assert.True(Play.Open(panels[prop]), prop + " on level " + n);
                    // A zero-length drag at (540, 100), below row 0 at y 500, closes the panel and
                    // brings the prop buttons back.
                    Host.Drag(540, 100, 540, 100);
                    Assert.False(Play.Open(panels[prop]));
                    Assert.True(Play.Open("propButtons"));
                }
                // Whatever was clicked, play returns to OM_GAMING before the next prop is tried.
                Assert.Equal(level.eOpMode.OM_GAMING, Lv.curMode);
            }
        }
        Play.NoErrors();
    }
}
