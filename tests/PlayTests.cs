/*
 * Plays level 1 of Map 1 through scripted runs and checks waves, hearts, the build menu and its
 * coin checks, the tower cap, kills and income, upgrading and selling, victory, defeat, the rate
 * popup and waypoint gizmos. Most tests go through Play, which starts from Playing on a fresh data
 * folder with a remote-config file written by Config. A test can use that config to cut a level to
 * one wave or raise the coins. Positions are given in the same coordinates the object lines print.
 */
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Menu, level selection, close the popup with m_buCheckOut, then open Level_1's briefing.
    /// </summary>
    public const string Briefing = "wait 6\nclick m_buPlay\nwait 3\nclick m_buCheckOut\nclick Level_1\nwait 3\n";
    /// <summary>
    /// Fight, close the tutorial with m_buDone, then m_buPauseOrPlay; J8 sees wave 1/5 a second
    /// later, where J7 saw 0/5 just after Fight.
    /// </summary>
    public const string Playing = Briefing + "click m_buFight\nwait 3\nclick m_buDone\nclick m_buPauseOrPlay\n";

    /// <summary>
    /// Each config gets its own new folder, so runs never share one.
    /// </summary>
    public static string Config(string json)
    {
        string file = Path.Combine(Game.NewData(), "remote.json");
        File.WriteAllText(file, json);
        return file;
    }

    public static string Play(string commands, string json = "{}") => Game.Run(Game.NewData(), Playing + commands, null, "--remote-config", Config(json));

    /// <summary>
    /// Taps a build spot (a tower at -3.5 1 later lists as (-3.50, 1.00)), gives the build menu 0.2
    /// s to appear, then buys the named tower.
    /// </summary>
    static string Build(string spot, string tower) => "tap " + spot + "\nwait 0.2\nclick Buy_Tower_" + tower + "\n";

    [Fact]
    public void J8_WavesWalkToTheShieldCostHeartsPauseSpeedUpAndBringTheNextWave()
    {
        // The hover on m_buFaster keeps time at 2 until the leave. 45 seconds later hearts are 12,
        // eight fewer than the briefing's 20, and wave 2 has begun.
        string output = Play("wait 1\nshow\nclick m_buPauseOrPlay\nshow\nclick m_buPauseOrPlay\nhover m_buFaster\nshow\nleave m_buFaster\nwait 45\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Contains("object THE_ENEMEIS_POOL/E_Soldier(Clone) [Untagged] (-9.50, 3.00)", shows[1]);
        Assert.EndsWith("WAVE: 1/5             Easy", Game.Label(shows[1], "m_txtMapNameAndLevel"));
        Assert.Contains("time scale 0", shows[2]);
        Assert.Contains("time scale 2", shows[3]);
        Assert.Equal("12", Game.Label(shows[4], "m_txtPlayerHeart"));
        Assert.EndsWith("WAVE: 2/5             Easy", Game.Label(shows[4], "m_txtMapNameAndLevel"));
    }

    [Fact]
    public void BossCostsTheConfiguredHeartsAndAClearedLastWaveGivesVictory()
    {
        // One wave with a boss worth 4 hearts leaves 9 of 20, so the other enemies cost 7; the
        // result screen reports 9/20.
        string output = Play("wait 70\nshow\n", "{\"max_wave_of_map1_level_1\": 1, \"heart_bi_tru_do_boss\": 4}");
        Assert.Equal("9", Game.Label(output, "m_txtPlayerHeart"));
        Assert.Contains("WINNER", output);
        Assert.Equal("9/20", Game.Label(output, "m_txtCountHeart"));
    }

    [Fact]
    public void J9_BuildMenuBuysATowerAtTheSpotAndRefusesShortOfCoins()
    {
        // Coins start at 100, drop to 60 after the first RocketLaucher at 40, then to 20 after the
        // second. The third is refused with the notice, the count stays 2/25, and m_buEnter opens
        // the shop's coin page.
        string output = Play(Build("-3.5 1", "RocketLaucher") + "tap 0 0.5\nwait 0.2\nshow\nclick Buy_Tower_RocketLaucher\n"
            + "tap 1.5 1\nwait 0.2\nshow\nclick Buy_Tower_RocketLaucher\nwait 0.1\nshow\nclick Screen_Note/m_buEnter\nshow\n"
            + "click Screen_Shop/m_buBack\nclick m_buBack\ntap 4.5 1\nwait 5.5\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("40 $", Game.Label(shows[1], "Buy_Tower_RocketLaucher/Text"));
        Assert.Equal("60", Game.Label(shows[1], "m_txtPlayerCoin"));
        Assert.Contains("button Gameplay/GROUP_TOWER/Buy_Tower_RocketLaucher\n", shows[1]);
        Assert.Contains("object Tower_RocketLaucher(Clone) [TagTower] (-3.50, 1.00)", shows[1]);
        Assert.Equal("1/25", Game.Label(shows[1], "m_txtCountTower"));
        Assert.Equal("20", Game.Label(shows[2], "m_txtPlayerCoin"));
        Assert.Contains("Buy_Tower_RocketLaucher (grey)", shows[2]);
        Assert.Equal("Not enought Coins. Do you wan't more?", Game.Label(shows[3], "m_txtNoteContent"));
        Assert.Equal("20", Game.Label(shows[3], "m_txtPlayerCoin"));
        Assert.Equal("2/25", Game.Label(shows[3], "m_txtCountTower"));
        Assert.Contains("Screen_Shop/Page_Coin/m_buBuyCoin_1", shows[4]);
        Assert.DoesNotContain("GROUP_TOWER", shows[5].Split("\n> ")[0]);
    }

    [Fact]
    public void TowerCapRefusesTheNextTowerAndKeepsTheCoins()
    {
        var spots = new[] { "-7 1.5", "-3.5 1", "-3.5 -2.5", "0 0.5", "0 -2.5", "1.5 1", "4.5 1", "4.5 -1", "6.5 1", "-7 4.5" };
        string commands = "";
        for (int i = 0; i < 25; i++)
        {
            string[] xy = spots[i % 10].Split(' ');
            // The offsets keep all 25 taps apart: spots 0-9 as listed, 10-19 moved by (+0.45,
            // +0.45), 20-24 by (-0.45, +0.45). For example, i = 13 taps 0.45 0.95.
            float dx = i < 10 ? 0 : i < 20 ? 0.45f : -0.45f, dy = i < 10 ? 0 : 0.45f;
            commands += Build((float.Parse(xy[0]) + dx) + " " + (float.Parse(xy[1]) + dy), "GunMachine");
        }
        string output = Game.Run(Game.NewData(), Briefing + "click m_buFight\nwait 3\nclick m_buDone\n" + commands + "show\n" + Build("-0.45 -2.95", "GunMachine") + "show\n",
            null, "--remote-config", Config("{\"heso_coin_trenmoi_wave_map1\": 200}"));
        string[] shows = output.Split("> show");
        Assert.Equal("25/25", Game.Label(shows[1], "m_txtCountTower"));
        // 500 is the 1000 coins J11 starts with under the same config, minus 25 GunMachines at 20
        // each.
        Assert.Equal("500", Game.Label(shows[1], "m_txtPlayerCoin"));
        Assert.Equal("25/25", Game.Label(shows[2], "m_txtCountTower"));
        Assert.Equal("500", Game.Label(shows[2], "m_txtPlayerCoin"));
        // The refused 26th tower costs nothing and plays m_auCantOrWrong.
        Assert.Contains("last sound m_auCantOrWrong", shows[2]);
    }

    [Fact]
    public void J10_TowersKillAndPayCoinsAndTheGoldMinerPaysEveryReload()
    {
        string[] types = { "Soldier", "Canon", "Thunder", "RocketLaucher", "Fire", "GunMachine", "Freeze", "GoldMiner" };
        string[] spots = { "-7 1.5", "-3.5 1", "-3.5 -2.5", "0 0.5", "0 -2.5", "1.5 1", "4.5 1", "6.5 1" };
        string commands = "";
        for (int i = 0; i < types.Length; i++) commands += Build(spots[i], types[i]);
        string output = Play(commands + "show\nwait 1\nshow\nwait 1\nshow\nwait 1\nshow\nwait 70\nshow\n", "{\"heso_coin_trenmoi_wave_map1\": 1000, \"max_wave_of_map1_level_1\": 1}");
        string[] shows = output.Split("> show");
        int built = int.Parse(Game.Label(shows[1], "m_txtPlayerCoin"));
        // Prices in build order: Soldier 22, Canon 30, Thunder 30, RocketLaucher 40, Fire 22,
        // GunMachine 20, Freeze 18, GoldMiner 18, 200 in all, leaving 800.
        Assert.Equal(1000 - 22 - 30 - 30 - 40 - 22 - 20 - 18 - 18, built);
        // The miner's +5 must show in at least one of the three shows taken a second apart.
        Assert.Contains("textmesh Tower_GoldMiner(Clone)/Coin: +5", string.Concat(shows.Skip(2).Take(3)));
        Assert.Equal(":   8", Game.Label(shows[5], "m_txtCountSolider"));
        Assert.Equal("20/20", Game.Label(shows[5], "m_txtCountHeart"));
        // Eight kills and no heart lost; coins must grow by at least five per kill, which leaves
        // room for the miner's pay.
        Assert.True(int.Parse(Game.Label(shows[5], "m_txtPlayerCoin")) >= built + 8 * 5);
    }

    [Fact]
    public void RocketsSpareAnEnemyThatDiedWhileTheyFlew()
    {
        string towers = Build("-3.5 1", "RocketLaucher") + Build("-3.5 -2.5", "RocketLaucher") + Build("0 0.5", "RocketLaucher") + Build("0 -2.5", "RocketLaucher");
        string output = Play(towers + "wait 77\nshow\n", "{\"max_wave_of_map1_level_1\": 1, \"heso_coin_trenmoi_wave_map1\": 200}");
        // Four launchers on a one-wave level still count eight kills, the same as J10, so no enemy
        // is counted twice.
        Assert.Equal(":   8", Game.Label(output, "m_txtCountSolider"));
    }

    [Fact]
    public void PlaneOnlyTowerIgnoresGroundEnemies()
    {
        string output = Play(Build("-3.5 1", "PlaneCanon") + "wait 70\nshow\n", "{\"max_wave_of_map1_level_1\": 1, \"heso_coin_trenmoi_wave_map1\": 100}");
        // A PlaneCanon alone kills nothing in this wave.
        Assert.Equal(":   0", Game.Label(output, "m_txtCountSolider"));
        Assert.Equal("65", Game.Label(output, "m_txtPlayerCoin"));
    }

    [Fact]
    public void J11_TowerPropertiesUpgradeToMaxAndSellAndLeaveTheNextTowersPricesAlone()
    {
        // The first click takes the Soldier to level 2, and these six more take it to 7, where the
        // button reads MAX LEVEL.
        string upgrades = string.Concat(Enumerable.Repeat("click m_buLevelUp\n", 6));
        string output = Play(Build("-3.5 1", "Soldier") + "tap -3.5 1\nwait 0.2\nshow\nclick m_buLevelUp\nshow\n" + upgrades + "show\nclick m_buSell\nwait 0.2\nshow\n"
            + Build("0 0.5", "Fire") + "tap 0 0.5\nwait 0.2\nshow\n",
            "{\"heso_coin_trenmoi_wave_map1\": 200}");
        string[] shows = output.Split("> show");
        Assert.Equal("SOLDIER", Game.Label(shows[1], "m_txtTowerName"));
        Assert.Equal("LEVEL 1", Game.Label(shows[1], "m_txtTowerLevel"));
        Assert.Equal("DAMAGE     100  (+30)", Game.Label(shows[1], "m_txtTowerContentDamage"));
        Assert.Equal("RANGE     2.5", Game.Label(shows[1], "m_txtTowerContentRange"));
        Assert.StartsWith("RELOAD TIME     0.8  (-0.04", Game.Label(shows[1], "m_txtTowerContentReloadTime"));
        // SELL 11 is half the Soldier's 22 price; the first upgrade costs 7, hence 1000 - 22 - 7
        // below.
        Assert.Equal("SELL: 11 $", Game.Label(shows[1], "m_buSell/Text"));
        Assert.Equal("UPGRADE: 7 $", Game.Label(shows[1], "m_buLevelUp/Text"));
        Assert.Equal("LEVEL 2", Game.Label(shows[2], "m_txtTowerLevel"));
        Assert.Equal(1000 - 22 - 7, int.Parse(Game.Label(shows[2], "m_txtPlayerCoin")));
        Assert.Equal("LEVEL 7", Game.Label(shows[3], "m_txtTowerLevel"));
        Assert.Equal("MAX LEVEL", Game.Label(shows[3], "m_buLevelUp/Text"));
        int beforeSell = int.Parse(Game.Label(shows[3], "m_txtPlayerCoin"));
        int sell = int.Parse(Game.Label(shows[3], "m_buSell/Text").Split(' ')[1]);
        // Selling adds exactly the amount the button showed.
        Assert.Equal(beforeSell + sell, int.Parse(Game.Label(shows[4], "m_txtPlayerCoin")));
        Assert.DoesNotContain("Tower_Soldier(Clone)", shows[4]);
        Assert.Equal("0/25", Game.Label(shows[4], "m_txtCountTower"));
        // A new Fire tower, also 22, shows the same 11 and 7 as a fresh Soldier, so the sold
        // Soldier's upgrades left the next tower's prices unchanged.
        Assert.Equal("SELL: 11 $", Game.Label(shows[5], "m_buSell/Text"));
        Assert.Equal("UPGRADE: 7 $", Game.Label(shows[5], "m_buLevelUp/Text"));
    }

    [Fact]
    public void UpgradeShortOfCoinsShowsTheNotice()
    {
        // From the briefing's 100 coins the two towers leave 38, and the notice must be up after
        // the third level-up click.
        string output = Play(Build("-3.5 1", "RocketLaucher") + Build("0 0.5", "Soldier") + "tap 0 0.5\nwait 0.2\nclick m_buLevelUp\nclick m_buLevelUp\nclick m_buLevelUp\nshow\n");
        Assert.Equal("Not enought Coins. Do you wan't more?", Game.Label(output, "m_txtNoteContent"));
    }

    [Fact]
    public void J13_VictoryShowsTheResultSavesStarsAndGemsAtOnceAndOpensTheNextLevel()
    {
        string config = Config("{\"max_wave_of_map1_level_1\": 1}");
        string data = Game.NewData();
        // Replace adds one difficulty click before Fight, so this run is won on Normal.
        string output = Game.Run(data, Playing.Replace("click m_buFight", "click m_buDiffcult\nclick m_buFight") + "wait 80\nshow\nclick m_buMenu\nwait 3\nclick m_buPlay\nwait 3\nshow\n", null, "--remote-config", config);
        string[] shows = output.Split("> show");
        Assert.Contains("[analytics] victory result=Map_1/Le1/He8_20/Co20/St2/Normal", shows[0]);
        // Split gives one more piece than there are matches, so subtracting 1 counts two
        // interstitials.
        Assert.Equal(2, shows[0].Split("[ads] interstitial shown").Length - 1);
        Assert.Equal("Map 1 - LEVEL 1", Game.Label(shows[1], "m_txtLevel"));
        Assert.Equal(":   0", Game.Label(shows[1], "m_txtCountSolider"));
        Assert.Equal("8/20", Game.Label(shows[1], "m_txtCountHeart"));
        Assert.Equal("+5 Gems", Game.Label(shows[1], "m_txtBonusGems"));
        Assert.Contains("Screen_Winner/m_objGroupButton/m_buContinue", shows[1]);
        Assert.Equal("02", Game.Label(shows[2], "Map_1/Levels/Level_2/Text"));
        Assert.Equal("2/40", Game.Label(shows[2], "m_txtTotalStar"));
        // 15 is the default 10 gems plus the +5 for the Normal win.
        Assert.Equal("15", Game.Label(shows[2], "m_buAddGem/Text"));

        // A replay won on Easy keeps the level's two stars.
        string again = Game.Run(data, "wait 6\nclick m_buPlay\nwait 3\nshow\nclick Level_1\nwait 3\nclick m_buDiffcult\nclick m_buDiffcult\nclick m_buDiffcult\nclick m_buFight\nwait 3\nclick m_buDone\nclick m_buPauseOrPlay\nwait 80\nclick m_buContinue\nwait 3\nshow\n", null, "--remote-config", config);
        // From the saved Normal, three difficulty clicks pass Legend and wrap to Easy, so the
        // replay reports St1, while the total shown afterwards stays 2/40.
        string[] againShows = again.Split("> show");
        Assert.Equal("15", Game.Label(againShows[1], "m_buAddGem/Text"));
        Assert.Equal("2/40", Game.Label(againShows[1], "m_txtTotalStar"));
        Assert.Contains("[analytics] victory result=Map_1/Le1/He8_20/Co20/St1/Easy", againShows[1]);
        Assert.Equal("2/40", Game.Label(againShows[2], "m_txtTotalStar"));
    }

    [Fact]
    public void RatePopupFollowsTheThirdLevelAndNeverAgainIsKept()
    {
        // One level: briefing, Fight, m_buDone only on level 1, start, then 76 seconds to finish
        // it.
        string level(int l) => "click Level_" + l + "\nwait 3\nclick m_buFight\nwait 3\n" + (l == 1 ? "click m_buDone\n" : "") + "click m_buPauseOrPlay\nwait 70\nwait 6\n";
        string config = Config("{\"max_wave_of_map1_level_1\": 1, \"max_wave_of_map1_level_2\": 1, \"max_wave_of_map1_level_3\": 1}");
        string data = Game.NewData();
        // The rate popup follows a third-level win, and m_buOk opens the store page. After
        // m_buNeverSeeAgain, a later third-level win shows no popup.
        string output = Game.Run(data, "wait 6\nclick m_buPlay\nwait 3\nclick m_buCheckOut\n" + level(1) + "show\nclick m_buContinue\nwait 3\n" + level(2) + "click m_buContinue\nwait 3\n"
            + level(3) + "show\nclick m_buOk\nclick m_buMenu\nwait 3\nclick m_buPlay\nwait 3\n" + level(3) + "click m_buNeverSeeAgain\nclick m_buContinue\nwait 3\n" + level(3) + "show\n", null, "--remote-config", config);
        string[] shows = output.Split("> show");
        Assert.DoesNotContain("Screen_Rate", shows[1].Split("\n> ")[0]);
        Assert.Contains("Screen_Rate/m_buNeverSeeAgain", shows[2]);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.towerdefense", shows[2]);
        Assert.DoesNotContain("Screen_Rate", shows[3].Split("\n> ")[0]);
    }

    [Fact]
    public void J14_DefeatShowsTheLoserScreenAndItsButtonsLeave()
    {
        string config = Config("{\"max_wave_of_map1_level_1\": 1, \"heart_bi_tru_do_boss\": 13}");
        // With the boss worth 13, the wave that left 9 hearts when it cost 4 now takes all 20, so
        // the level is lost. As asserted, the loser screen's m_buReplay leads to level selection
        // and its m_buMenu to the tower-upgrade scene.
        string output = Game.Run(Game.NewData(), Playing + "wait 70\nshow\nclick m_buReplay\nwait 3\nshow\nclick m_buCheckOut\nclick Level_1\nwait 3\nclick m_buFight\nwait 3\nclick m_buDone\nclick m_buPauseOrPlay\nwait 70\nclick Screen_Loser/m_buMenu\nwait 3\nshow\n",
            null, "--remote-config", config);
        string[] shows = output.Split("> show");
        Assert.Contains("button PopupCanvas(Clone)/Popups/Screen_Loser/m_buReplay", shows[1]);
        Assert.Equal(2, shows[0].Split("[ads] interstitial shown").Length - 1);
        Assert.Contains("[analytics] game_over result=Map_1/Le: 1/Wa: 1/1/Easy", shows[0]);
        Assert.Contains("last sound m_auMusicLoser", shows[1]);
        // Once the loser screen is up, no audio source reports playing and the enemy pool holds no
        // enemies.
        Assert.DoesNotContain(" playing,", shows[1]);
        Assert.DoesNotContain("THE_ENEMEIS_POOL/", shows[1].Split("\n> ")[0]);
        Assert.Contains("time scale 0", shows[1]);
        Assert.Contains("scene: LEVELSELECTION", shows[2]);
        Assert.Contains("scene: TOWERUPGRADE", shows[3]);
    }

    [Fact]
    public void J23_SelectingAWaypointDrawsItsPathInItsColour()
    {
        // Selecting the waypoint prints five red lines, starting at (-9.50, 3.00) and ending at
        // (8.50, 2.50).
        string output = Play("select Road_1_P2\n");
        string[] lines = output.Split('\n').Where(l => l.StartsWith("Gizmos.DrawLine")).ToArray();
        Assert.Equal(5, lines.Length);
        Assert.Equal("Gizmos.DrawLine (-9.50, 3.00, 0.00) -> (-5.00, 3.00, 0.00) RGBA(1.000, 0.000, 0.000, 1.000)", lines[0]);
        Assert.Equal("Gizmos.DrawLine (3.00, 2.50, 0.00) -> (8.50, 2.50, 0.00) RGBA(1.000, 0.000, 0.000, 1.000)", lines[4]);
    }
}
