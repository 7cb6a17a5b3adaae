/*
 * Drives the level-selection screen through Game.Run with scripted commands and checks what each
 * show prints: map paging and its wrap, locked and open levels, leaving for other scenes, the
 * briefing and its difficulty cycle, and a run that wins all fifty levels. The output is split on
 * "> show", so piece 0 holds everything before the first show, and piece n holds show n's dump
 * plus the log of the commands after it, up to the next show. Game.Label then reads a label from
 * the last scene dump in a piece.
 */
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Shared opening: wait on the menu, press m_buPlay, then wait for the level-selection scene to
    /// load.
    /// </summary>
    const string LevelSelection = "wait 6\nclick m_buPlay\nwait 3\n";

    [Fact]
    public void J6_LevelSelectionOpensOnTheNewMapWrapsAndStartsAnOpenLevelButNotALockedOne()
    {
        // On Map 2, Level_1 sits under the lock cover, so clicking it must log no start_game in
        // piece 2. The four right clicks after it move on from Map 2 and wrap back to Map 1, as
        // piece 3 asserts, where Level_2 is still locked and only plays m_auCantOrWrong.
        string output = Game.Run(Game.NewData(), LevelSelection + "show\nclick m_buCheckOut\nclick m_buMapRight\nshow\nclick Level_1\nwait 3\n"
            + "click m_buMapRight\nclick m_buMapRight\nclick m_buMapRight\nclick m_buMapRight\nclick Level_2\nshow\nclick m_buGetFreeGem\nshow\n"
            + "click Screen_Note/m_buBack\nclick Level_1\nwait 2\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("Map 1", Game.Label(shows[1], "m_txtNameMap"));
        Assert.Equal("0/40", Game.Label(shows[1], "m_txtTotalStar"));
        Assert.Equal("Map 1", Game.Label(shows[1], "Screen_NewMapUnlock/m_txtNameNewMap"));
        Assert.Equal("01", Game.Label(shows[1], "Map_1/Levels/Level_1/Text"));
        Assert.Equal("", Game.Label(shows[1], "Map_1/Levels/Level_2/Text"));
        Assert.Equal("Map 2", Game.Label(shows[2], "m_txtNameMap"));
        Assert.Contains("LevelSelection/SCREEN_UNLOCK/Locked: LOCKED", shows[2]);
        Assert.Contains("button Level_1 is covered by LevelSelection/SCREEN_UNLOCK", shows[2]);
        Assert.DoesNotContain("start_game", shows[2]);
        Assert.Contains("scene: LEVELSELECTION", shows[3]);
        Assert.Equal("Map 1", Game.Label(shows[3], "m_txtNameMap"));
        Assert.Contains("last sound m_auCantOrWrong", shows[3]);
        Assert.StartsWith("Watch Ad to get", Game.Label(shows[4], "m_txtNoteContent"));
        // start_game is in piece 4 because the back and Level_1 clicks after that show are logged
        // there.
        Assert.Contains("[analytics] start_game level=Map_1|Le1", shows[4]);
        Assert.Contains("scene: GAMEPLAY", shows[5]);
    }

    [Fact]
    public void OnceEveryMapIsWonLevelSelectionShowsAMapAndItsLevelsStart()
    {
        // Sets one wave for each of the fifty levels: i / 10 + 1 gives maps 1 to 5 and i % 10 + 1
        // gives levels 1 to 10, so i = 23 writes max_wave_of_map3_level_4.
        string config = "{" + string.Join(", ", Enumerable.Range(0, 50).Select(i => "\"max_wave_of_map" + (i / 10 + 1) + "_level_" + (i % 10 + 1) + "\": 1")) + "}";
        string commands = LevelSelection;
        // Each level: check-out on a map's first level, the briefing, Fight, m_buDone only for the
        // very first level, then start and hold m_buFaster for 50 seconds. m_buNeverSeeAgain after
        // the third win clears the rate popup before Continue.
        for (int i = 0; i < 50; i++)
            commands += (i % 10 == 0 ? "click m_buCheckOut\n" : "") + "click Level_" + (i % 10 + 1) + "\nwait 3\nclick m_buFight\nwait 3\n" + (i == 0 ? "click m_buDone\n" : "")
                + "click m_buPauseOrPlay\nhover m_buFaster\nwait 50\n" + (i == 2 ? "click m_buNeverSeeAgain\n" : "") + "click m_buContinue\nwait 3\n";
        string data = Game.NewData();
        // The second run uses the same data folder, so it sees the progress the first run saved.
        Game.Run(data, commands, null, "--remote-config", PlayTests.Config(config));
        string[] shows = Game.Run(data, LevelSelection + "show\nclick Level_1\nwait 3\nshow\n").Split("> show");
        Assert.Equal("Map 1", Game.Label(shows[1], "m_txtNameMap"));
        // Map 1's ten levels, all won on Easy, which PlayTests J13 reports as one star each.
        Assert.Equal("10/40", Game.Label(shows[1], "m_txtTotalStar"));
        Assert.DoesNotContain("Map_2/Levels", shows[1]);
        Assert.Equal("Map 1", Game.Label(shows[2], "Screen_LevelInfo/m_txtNameMap"));
    }

    [Fact]
    public void J6_BackAndTowerUpgradeLeaveLevelSelection()
    {
        string output = Game.Run(Game.NewData(), LevelSelection + "click m_buCheckOut\nclick m_buTowerUpgrade\nwait 2\nshow\nclick TowerUpgrade/m_buBack\nwait 2\nclick m_buCheckOut\nclick LevelSelection/m_buBack\nwait 2\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Contains("scene: TOWERUPGRADE", shows[1]);
        Assert.Contains("scene: MENU", shows[2]);
    }

    [Fact]
    public void J7_BriefingShowsTheLevelCyclesAndKeepsDifficultyAndTheTutorialFollowsFight()
    {
        string data = Game.NewData();
        string output = Game.Run(data, LevelSelection + "click m_buCheckOut\nclick Level_1\nwait 3\nshow\nclick m_buDiffcult\nshow\nclick m_buFight\nwait 3\nshow\n"
            + "click m_buBack\nshow\nclick m_buNext\nclick m_buDone\nshow\n");
        string[] shows = output.Split("> show");
        foreach (string line in new[] { "m_txtNameMap: Map 1", "m_txtLevel: Level - 1", "m_txtWave: Wave - 5", "m_txtHeart: Heart - 20", "m_txtCoin: Coin - 100C", "m_txtBonusGem: Bonus - 3G", "m_txtDifficut: MODE: Easy" })
            Assert.Contains("Screen_LevelInfo/" + line, shows[1]);
        Assert.Equal("MODE: Normal", Game.Label(shows[2], "m_txtDifficut"));
        Assert.Equal("Bonus - 5G", Game.Label(shows[2], "m_txtBonusGem"));
        // Cutting at the next echoed command keeps only the dump, so logs from later commands
        // can't affect the check.
        Assert.DoesNotContain("Screen_LevelInfo", shows[3].Split("\n> ")[0]);
        Assert.EndsWith("WAVE: 0/5             Normal", Game.Label(shows[3], "m_txtMapNameAndLevel"));
        Assert.Equal("1/4", Game.Label(shows[3], "m_txtCount"));
        Assert.Contains("time scale 0", shows[3]);
        // m_buBack on tutorial page 1 wraps to the last page, 4/4.
        Assert.Equal("4/4", Game.Label(shows[4], "m_txtCount"));
        Assert.Contains("time scale 1", shows[5]);
        Assert.DoesNotContain("Screen_Tutorial", shows[5]);

        // A new run on the same data opens the briefing on Normal, so the chosen difficulty was
        // saved.
        string again = Game.Run(data, LevelSelection + "click m_buCheckOut\nclick Level_1\nwait 3\nshow\n");
        Assert.Equal("MODE: Normal", Game.Label(again, "m_txtDifficut"));
    }

    [Fact]
    public void DifficultyWrapsFromLegendToEasyWithItsBonusAndStars()
    {
        // Three clicks from Easy reach Legend and a fourth wraps back to Easy, so the cycle has
        // four modes. Bonuses are 3G on Easy, 5G on Normal (J7) and 15G on Legend.
        string output = Game.Run(Game.NewData(), LevelSelection + "click m_buCheckOut\nclick Level_1\nwait 3\nclick m_buDiffcult\nclick m_buDiffcult\nclick m_buDiffcult\nshow\nclick m_buDiffcult\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("MODE: Legend", Game.Label(shows[1], "m_txtDifficut"));
        Assert.Equal("Bonus - 15G", Game.Label(shows[1], "m_txtBonusGem"));
        Assert.Equal("MODE: Easy", Game.Label(shows[2], "m_txtDifficut"));
        Assert.Equal("Bonus - 3G", Game.Label(shows[2], "m_txtBonusGem"));
    }
}
