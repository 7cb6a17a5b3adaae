/*
 * Checks in-level skill buttons. A press spends one saved charge only when it has something to act
 * on, shows a note otherwise, opens the item shop when no charge is left, and is ignored during
 * cooldown. Charges are bought in the shop at Cheap prices and read from the two-digit button
 * labels, where "+" means none left.
 */
using Xunit;

public class SkillTests
{
    /// <summary>
    /// Every skill item costs 1 gem, so BuyCharges spends 5 of the 10 starting gems.
    /// </summary>
    const string Cheap = "{\"price_gem_skill_item_explosion\": 1, \"price_gem_skill_item_freeze\": 1, \"price_gem_skill_item_suppercoin\": 1, \"price_gem_skill_item_upgrade\": 1}";
    /// <summary>
    /// Buys one each of super coin, explosion and upgrade, plus two freeze. The freeze charges show
    /// on m_buSlowdown and the super coin one on m_buX5Coin.
    /// </summary>
    const string BuyCharges = "wait 6\nclick m_buShop\nclick m_buSupperCoin\nclick m_buExplosion\nclick m_buUpgrade\nclick m_buFreeze\nclick m_buFreeze\nclick Screen_Shop/m_buBack\n";
    const string Level = "click m_buPlay\nwait 3\nclick m_buCheckOut\nclick Level_1\nwait 3\nclick m_buFight\nwait 3\nclick m_buDone\n";

    static string Run(string data, string commands) => Game.Run(data, commands, null, "--remote-config", PlayTests.Config(Cheap));

    [Fact]
    public void J12_SkillsActSpendASavedChargeOrSayThereIsNothingToActOn()
    {
        string data = Game.NewData();
        string output = Run(data, BuyCharges + Level + "show\nwait 11\nclick m_buSlowdown\nshow\nclick m_buAllLevelUp\nshow\nwait 3\nshow\n"
            + "click m_buPauseOrPlay\ntap -3.5 1\nwait 0.2\nclick Buy_Tower_Soldier\nwait 4\nclick m_buSlowdown\nclick m_buAllLevelUp\nclick m_buExploision\nclick m_buX5Coin\nwait 2\nshow\n"
            + "tap -3.5 1\nwait 0.2\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("02", Game.Label(shows[1], "m_buSlowdown/Text"));
        Assert.Equal("01", Game.Label(shows[1], "m_buX5Coin/Text"));
        // With nothing to act on, the note shows and the count stays at 02.
        Assert.Equal("NO ANY ENEMY", Game.Label(shows[2], "m_txtNote"));
        Assert.Equal("02", Game.Label(shows[2], "m_buSlowdown/Text"));
        Assert.Equal("NO ANY TOWER", Game.Label(shows[3], "m_txtNote"));
        Assert.Equal("01", Game.Label(shows[3], "m_buAllLevelUp/Text"));
        // The note is gone three seconds later.
        Assert.Null(Game.Label(shows[4], "m_txtNote"));
        Assert.Equal("01", Game.Label(shows[5], "m_buSlowdown/Text"));
        // Once a Soldier is placed and every skill is pressed, each single charge is used up and
        // its label shows +.
        foreach (string skill in new[] { "m_buAllLevelUp", "m_buExploision", "m_buX5Coin" }) Assert.Equal("+", Game.Label(shows[5], skill + "/Text"));
        Assert.Equal("COINS FROM ENEMIES x5", Game.Label(shows[5], "m_txtNote"));
        // The all-level-up press raised the placed Soldier to level 2.
        Assert.Equal("LEVEL 2", Game.Label(shows[6], "m_txtTowerLevel"));

        string again = Game.Run(data, "wait 6\nclick m_buShop\nshow\n");
        // A new run reads back the remaining charges: one of the two freeze charges is left, and
        // no upgrade charge.
        Assert.StartsWith("       1 ", Game.Label(again, "m_txtNumberFreeze"));
        Assert.StartsWith("       0 ", Game.Label(again, "m_txtNumberUpgrade"));
    }

    [Fact]
    public void NoChargeOpensTheItemShopAndSpendsNothing()
    {
        string output = Game.Run(Game.NewData(), PlayTests.Playing + "wait 11\nclick m_buExploision\nshow\nclick Screen_Note/m_buEnter\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("Do you want more items?", Game.Label(shows[1], "m_txtNoteContent"));
        Assert.Equal("+", Game.Label(shows[1], "m_buExploision/Text"));
        Assert.Contains("Screen_Shop/Page_Item/m_buExplosion", shows[2]);
        Assert.Equal("10", Game.Label(shows[2], "m_txtPlayerGem"));
    }

    [Fact]
    public void APressDuringTheCooldownDoesNothing()
    {
        string output = Run(Game.NewData(), BuyCharges + Level + "click m_buPauseOrPlay\nwait 4\nclick m_buSlowdown\nwait 0.1\nshow\nwait 7\nclick m_buSlowdown\nclick m_buSlowdown\nwait 0.1\nshow\n");
        string[] shows = output.Split("> show");
        // The early press leaves 02. Of the two quick presses later, only one spends, leaving 01.
        Assert.Equal("02", Game.Label(shows[1], "m_buSlowdown/Text"));
        Assert.Equal("01", Game.Label(shows[2], "m_buSlowdown/Text"));
    }

    [Fact]
    public void X5CoinsMultipliesTheCoinsOfEachKillAndEndsWithTheLevel()
    {
        string output = Run(Game.NewData(), BuyCharges + Level + "click m_buPauseOrPlay\ntap -3.5 1\nwait 0.2\nclick Buy_Tower_Canon\ntap -3.5 -2.5\nwait 0.2\nclick Buy_Tower_Soldier\nwait 10\nclick m_buX5Coin\nshow\nwait 5\nshow\n"
            + "click UI/m_buSetting\nclick m_buReplay\nwait 3\nclick m_buFight\nwait 3\nclick m_buDone\ntap -3.5 1\nwait 0.2\nclick Buy_Tower_Soldier\nclick m_buPauseOrPlay\nwait 25\nshow\n");
        string[] shows = output.Split("> show");
        int before = int.Parse(Game.Label(shows[1], "m_txtPlayerCoin")), after = int.Parse(Game.Label(shows[2], "m_txtPlayerCoin"));
        Assert.True(after > before);
        // Each kill under x5 adds a multiple of 25 coins, so the total gain must be one too.
        Assert.Equal(0, (after - before) % 25);
        // No x5 is pressed after the replay, so coins must end at the fixed 118; the x5 effect
        // must not carry into the replay.
        Assert.Equal("118", Game.Label(shows[3], "m_txtPlayerCoin"));
    }
}
