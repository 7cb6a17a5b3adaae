/*
 * Drives the shop, paid packs, rewarded and interstitial ads and analytics through scripted runs,
 * then reads labels and log lines from the output. Real-money packs are granted only when the Paid
 * hook is passed to Game.Run. Without it the store logs "not paid, nothing granted". Several tests
 * start a second run on the same data directory to check that gems or tower slots bought earlier
 * were kept.
 */
using System.Reflection;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Calls the game's static Store.SetPaid(true) by reflection on the loaded game assembly, so
    /// purchases in that run count as paid.
    /// </summary>
    static readonly Action<Assembly> Paid = game => game.GetType("Store").GetMethod("SetPaid").Invoke(null, new object[] { true });

    /// <summary>
    /// Counts by splitting. "a x b x" split on "x" gives three pieces, so 2; text without the part
    /// gives one piece, so 0.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void J15_ShopSellsChargesCoinsAndHeartsForGemsAndTheLabelsFollow()
    {
        // Gems go from 10 to 15 with the ad, then to 7 after the freeze charge. The coin pack
        // later takes 5 more, and the heart pack, which the 2 left cannot cover, opens the
        // short-of-gems note.
        string output = Game.Run(Game.NewData(), "wait 6\nclick m_buShop\nclick m_buTabCoin\nclick m_buWatchAds\nclick Screen_Note/m_buEnter\nclick m_buGetnow\nclick m_buFreeze\nshow\n"
            + "click Screen_Shop/m_buBack\nshow\nclick m_buPlay\nwait 3\nclick m_buCheckOut\nclick LevelSelection/m_buBack\nwait 3\nshow\n" + PlayTests.Briefing.Substring(7) + "click m_buFight\nwait 3\nclick m_buDone\n"
            + "click UI/m_buAddCoin\nclick m_buBuyCoin_1\nclick m_buTabHeart\nclick m_buBuyHeart_1\nshow\nclick Screen_Note/m_buEnter\nshow\nclick Screen_Shop/m_buBack\nclick Screen_Note/m_buBack\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Contains("Screen_Shop/Page_Item/m_buFreeze_Row/m_buFreeze", shows[1]);
        Assert.DoesNotContain("Page_Coin", shows[1]);
        Assert.Equal("7", Game.Label(shows[1], "m_txtPlayerGem"));
        Assert.StartsWith("       1 ", Game.Label(shows[1], "m_txtNumberFreeze"));
        Assert.Equal("7", Game.Label(shows[2], "m_buAddGem/Text"));
        Assert.Equal("7", Game.Label(shows[3], "m_buAddGem/Text"));
        Assert.Equal("2", Game.Label(shows[4], "m_txtPlayerGem"));
        Assert.Equal("200", Game.Label(shows[4], "Screen_Shop/m_objPlayerCoin/m_txtPlayerCoin"));
        Assert.Equal("20", Game.Label(shows[4], "Screen_Shop/m_objPlayerHeart/m_txtPlayerHeart"));
        Assert.Equal("Not enought Gems. Do you wan't more?", Game.Label(shows[4], "m_txtNoteContent"));
        Assert.Contains("Screen_Shop/Page_Gem/m_buBuyGem_1_Row/m_buBuyGem_1", shows[5]);
        Assert.Equal("200", Game.Label(shows[6], "UI/m_txtPlayerCoin"));
        // Once both the shop and the note are closed, the game must run at time scale 1.
        Assert.Contains("time scale 1", shows[6]);
    }

    [Fact]
    public void ShortOfGemsSpendsNothingTheNoticeOpensTheGemPageAndAnOpenNoticeTakesTheNextText()
    {
        // The upgrade charge costs more than the 10 starting gems, so the gem and charge counts
        // stay unchanged.
        string output = Game.Run(Game.NewData(), "wait 6\nclick m_buShop\nclick m_buUpgrade\nshow\nclick Screen_Note/m_buEnter\nshow\nclick m_buWatchAds\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Equal("Not enought Gems. Do you wan't more?", Game.Label(shows[1], "m_txtNoteContent"));
        Assert.Equal("10", Game.Label(shows[1], "m_txtPlayerGem"));
        Assert.StartsWith("       0 ", Game.Label(shows[1], "m_txtNumberUpgrade"));
        Assert.Contains("Screen_Shop/Page_Gem/m_buBuyGem_1_Row/m_buBuyGem_1", shows[2]);
        // With the note already open, the ad button must replace its text rather than be blocked.
        Assert.StartsWith("Watch Ad to get", Game.Label(shows[3], "m_txtNoteContent"));
    }

    [Fact]
    public void J16_PaidPacksLeftUnpaidGrantNothing()
    {
        string data = Game.NewData();
        string output = Game.Run(data, "wait 6\nclick m_buAddGem\nclick m_buBuyGem_4\nclick m_buTabTowerPos\nclick m_buBuyPos_4\nshow\n");
        Assert.Contains("[store] purchase com.be.gem.pack4: not paid, nothing granted", output);
        Assert.Contains("[store] purchase com.be.towerpos.pack4: not paid, nothing granted", output);
        Assert.Equal("10", Game.Label(output, "m_txtPlayerGem"));
        // Unpaid, the tower slots stay at 25; the paid test below expects 28 after the 3 Pos pack.
        Assert.StartsWith("       25 ", Game.Label(output, "m_txtPos_1"));
        // No analytics event is logged for a purchase that was not paid.
        Assert.DoesNotContain("[analytics]", output);
    }

    [Fact]
    public void J16_APaidGemPackAndTowerSlotPackAreGrantedAndKept()
    {
        string data = Game.NewData();
        string output = Game.Run(data, "wait 6\nclick m_buAddGem\nclick m_buBuyGem_1\nclick m_buTabTowerPos\nclick m_buBuyPos_2\nshow\n", Paid);
        Assert.Contains("[analytics] buy_gem pack=20 Gems", output);
        Assert.Contains("[analytics] buy_pos pack=3 Pos", output);
        // 10 starting gems plus the 20 Gems pack.
        Assert.Equal("30", Game.Label(output, "m_txtPlayerGem"));

        // A new run must show 28 slots, which proves the pack was saved.
        string again = Game.Run(data, PlayTests.Briefing + "show\n");
        Assert.Equal("0/28", Game.Label(again, "m_txtCountTower"));
    }

    [Fact]
    public void J17_TheRewardedAdGivesFiveGemsWhenTheGiftCloses()
    {
        string data = Game.NewData();
        string output = Game.Run(data, "wait 6\nclick m_buPlay\nwait 3\nclick m_buCheckOut\nclick m_buGetFreeGem\nclick Screen_Note/m_buEnter\nshow\nclick m_buGetnow\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Contains("[ads] rewarded video shown", shows[0]);
        // The +5 shows in the gift text before the gems change. They are added only when
        // m_buGetnow closes the gift, and a fresh run then reads back 15.
        Assert.Equal("+5 GEMS", Game.Label(shows[1], "m_txtContent"));
        Assert.Equal("10", Game.Label(shows[1], "m_buAddGem/Text"));
        Assert.Equal("15", Game.Label(shows[2], "m_buAddGem/Text"));
        Assert.Contains("time scale 1", shows[2]);
        Assert.Equal("15", Game.Label(Game.Run(data, "wait 6\nshow\n"), "m_buAddGem/Text"));
    }

    [Fact]
    public void J21_StartAndPurchasesLogTheirEvents()
    {
        string output = Game.Run(Game.NewData(), PlayTests.Briefing + "click m_buFight\nwait 3\nclick m_buDone\nclick UI/m_buAddHeart\nclick m_buBuyHeart_1\nclick m_buTabCoin\nclick m_buBuyCoin_1\n");
        Assert.Contains("[analytics] start_game level=Map_1|Le1", output);
        Assert.Contains("[analytics] buy_heart pack=3 Hearts", output);
        Assert.Contains("[analytics] buy_coin pack=100 Coins", output);
    }

    [Fact]
    public void J22_AnInterstitialShowsEachTimeTheMenuOpens()
    {
        string output = Game.Run(Game.NewData(), "wait 6\nshow\nclick m_buPlay\nwait 3\nclick m_buCheckOut\nclick LevelSelection/m_buBack\nwait 3\nshow\n");
        string[] shows = output.Split("> show");
        // Exactly one interstitial per menu opening: one at start-up and one more when the menu
        // returns from level selection.
        Assert.Equal(1, Count(shows[0], "[ads] interstitial shown"));
        Assert.Equal(1, Count(shows[1], "[ads] interstitial shown"));
    }
}
