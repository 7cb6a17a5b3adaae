/*
 * Checks that progress from one run is saved to PlayerData.dat in the data directory and read back
 * by the next run. It also checks that the reset in the about screen wipes the save back to
 * first-play values, both in the same run and after a restart. Each test plays Progress and then
 * Check. Splitting on "> show" puts Check's four shows at shows[1] to shows[4], with shows[0]
 * holding the start-up output.
 */
using Xunit;

public class SaveTests
{
    const string Config = "{\"max_wave_of_map1_level_1\": 1, \"list_price_gem_extral_damage_0\": 5}";
    // Earn a star and 3 gems, watch an ad for 5 more, buy a charge (8), set Normal, buy Soldier DAMAGE Level1 (5).
    const string Progress = PlayTests.Playing + "wait 80\nclick m_buContinue\nwait 3\nclick m_buGetFreeGem\nclick Screen_Note/m_buEnter\nclick m_buGetnow\n"
        + "click m_buShopItems\nclick m_buFreeze\nclick Screen_Shop/m_buBack\nclick Level_1\nwait 3\nclick m_buDiffcult\nclick m_buFight\nwait 3\nclick m_buDone\n"
        + "click UI/m_buSetting\nclick m_buLevelSelection\nwait 3\nclick m_buTowerUpgrade\nwait 2\nclick Damage_Level1\nclick m_iBuy\nclick TowerUpgrade/m_buBack\nwait 3\n";
    const string Check = "click m_buShop\nshow\nclick Screen_Shop/m_buBack\nclick m_buPlay\nwait 3\nclick m_buCheckOut\nshow\nclick m_buTowerUpgrade\nwait 2\nshow\n"
        + "click m_buBack\nwait 3\nclick m_buCheckOut\nclick Level_1\nwait 3\nshow\n";

    /// <summary>
    /// null goes in the slot where ShopTests passes its Paid hook, so purchases run unpaid here.
    /// </summary>
    static string Run(string data, string commands) => Game.Run(data, commands, null, "--remote-config", PlayTests.Config(Config));

    [Fact]
    public void J19_ProgressIsSavedAndReadBackAtTheNextStart()
    {
        string data = Game.NewData();
        Run(data, Progress);
        string[] shows = Run(data, "wait 6\n" + Check).Split("> show");
        Assert.Contains("READ ALL DONE", shows[0]);
        // Gems start at 10 on a first start, gain 3 and 5, then lose 8 for the charge and 5 for
        // the damage level, leaving 5.
        Assert.Equal("5", Game.Label(shows[1], "m_txtPlayerGem"));
        Assert.StartsWith("       1 ", Game.Label(shows[1], "m_txtNumberFreeze"));
        Assert.Equal("1/40", Game.Label(shows[2], "m_txtTotalStar"));
        Assert.Contains("image TowerUpgrade/Damage_Level1/Status: m_spTick", shows[3]);
        Assert.Equal("MODE: Normal", Game.Label(shows[4], "m_txtDifficut"));
        // The save must not hold the <Player_Gem> tag as plain text.
        Assert.DoesNotContain("<Player_Gem>", File.ReadAllText(Path.Combine(data, "PlayerData.dat")));
    }

    [Fact]
    public void J20_ResetDeletesTheSaveAndStartsAsOnTheFirstPlay()
    {
        string data = Game.NewData();
        string output = Run(data, Progress + "click m_buBack\nwait 3\nclick m_buSetting\nclick m_buAbouts\nclick m_ResetGame\nclick Screen_Note/m_buEnter\nwait 8\nshow\n" + Check);
        string[] shows = output.Split("> show");
        Assert.Contains("DELETE DONE", shows[0]);
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("scene: MENU", shows[1]);
        Assert.Equal("10", Game.Label(shows[1], "m_buAddGem/Text"));
        // Skip(1) drops the menu show, so the array indexes Check's four shows as 1 to 4, the same
        // as the first test.
        AssertFirstPlay(shows.Skip(1).ToArray());

        // A fresh run on the same directory must read the reset save and still show first-play
        // values.
        string again = Run(data, "wait 6\nshow\n" + Check);
        Assert.Contains("READ ALL DONE", again);
        Assert.Equal("10", Game.Label(again.Split("> show")[1], "m_buAddGem/Text"));
        AssertFirstPlay(again.Split("> show").Skip(1).ToArray());
    }

    static void AssertFirstPlay(string[] shows)
    {
        Assert.StartsWith("       0 ", Game.Label(shows[1], "m_txtNumberFreeze"));
        Assert.Equal("0/40", Game.Label(shows[2], "m_txtTotalStar"));
        Assert.DoesNotContain("Status: m_spTick", shows[3]);
        Assert.Equal("MODE: Easy", Game.Label(shows[4], "m_txtDifficut"));
    }
}
