/*
 * Checks the tower upgrade screen. Buying a level ticks it, takes its gem price, unlocks the next
 * level and is saved, while locked, already equipped or unaffordable levels cost nothing. Cheap
 * prices the first two damage levels at 5 gems, and the Upgrade script opens the screen from the
 * menu.
 */
using Xunit;

public class UpgradeTests
{
    const string Upgrade = "wait 6\nclick m_buPlay\nwait 3\nclick m_buCheckOut\nclick m_buTowerUpgrade\nwait 2\n";
    const string Cheap = "{\"list_price_gem_extral_damage_0\": 5, \"list_price_gem_extral_damage_1\": 5}";

    static string Run(string data, string commands) => Game.Run(data, commands, null, "--remote-config", PlayTests.Config(Cheap));

    [Fact]
    public void J18_BuyingADamageLevelTicksItSavesItAndRaisesNewTowers()
    {
        string data = Game.NewData();
        string output = Run(data, Upgrade + "click Choose_Tower_Soldier\nclick Damage_Level1\nshow\nclick m_iBuy\nshow\nclick Choose_Tower_Freeze\nclick Damage_Level1\nshow\nclick m_buBack\nwait 2\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("DAMAGE +2%", Game.Label(shows[1], "m_txtContentProperties"));
        Assert.Equal("BUY NOW", Game.Label(shows[1], "m_txtBuy"));
        Assert.Equal("5", Game.Label(shows[1], "m_iBuy/Text"));
        Assert.Contains("image TowerUpgrade/Damage_Level2/Status: m_spLock", shows[1]);
        // Buying Damage_Level1 takes gems from 10 to 5; Level2 loses its lock icon and Level3
        // stays locked.
        Assert.Equal("5", Game.Label(shows[2], "m_txtGem"));
        Assert.Equal("EQUITED", Game.Label(shows[2], "m_txtBuy"));
        Assert.Contains("image TowerUpgrade/Damage_Level1/Status: m_spTick", shows[2]);
        Assert.DoesNotContain("TowerUpgrade/Damage_Level2/Status", shows[2]);
        Assert.Contains("image TowerUpgrade/Damage_Level3/Status: m_spLock", shows[2]);
        // Each tower choice shows its own property for the same level, here the Freeze tower's
        // slow time.
        Assert.Equal("SLOW TIME +2%", Game.Label(shows[3], "m_txtContentProperties"));
        Assert.Contains("scene: LEVELSELECTION", shows[4]);

        string again = Game.Run(data, Upgrade + "show\n" + "click m_buBack\nwait 2\nclick m_buCheckOut\nclick Level_1\nwait 3\nclick m_buFight\nwait 3\nclick m_buDone\ntap -3.5 1\nwait 0.2\nclick Buy_Tower_Soldier\ntap -3.5 1\nwait 0.2\nshow\n");
        string[] later = again.Split("> show");
        Assert.Contains("image TowerUpgrade/Damage_Level1/Status: m_spTick", later[1]);
        // In a new run, a Soldier placed in the level shows the bought damage bonus in its stats.
        Assert.Equal("DAMAGE     102  (+30)", Game.Label(later[2], "m_txtTowerContentDamage"));
    }

    [Fact]
    public void LockedAndEquippedLevelsCannotBeBought()
    {
        // Level2 is locked at first. Damage_Level1 is then bought once and the second buy click is
        // refused, so only 5 gems are spent.
        string output = Run(Game.NewData(), Upgrade + "click Damage_Level2\nclick m_iBuy\nshow\nclick Damage_Level1\nclick m_iBuy\nclick m_iBuy\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("LOCKED", Game.Label(shows[1], "m_txtBuy"));
        Assert.Equal("10", Game.Label(shows[1], "m_txtGem"));
        Assert.Contains("last sound m_auCantOrWrong", shows[1]);
        Assert.Equal("EQUITED", Game.Label(shows[2], "m_txtBuy"));
        Assert.Equal("5", Game.Label(shows[2], "m_txtGem"));
    }

    [Fact]
    public void ShortOfGemsGivesTheNotice()
    {
        // Without the Cheap config, the Reload level costs more than 10 gems.
        string output = Game.Run(Game.NewData(), Upgrade + "click Reload_Level1\nclick m_iBuy\nshow\n");
        Assert.Equal("Not enought Gems. Do you wan't more?", Game.Label(output, "m_txtNoteContent"));
        Assert.Equal("10", Game.Label(output, "m_txtGem"));
    }
}
