/*
 * Checks the main menu and its popups through scripted runs: the store, social and mail links, the
 * quit popup, the settings popup with music and its saved state, replay from the gameplay
 * settings, and remote-config values reaching the menu. Links are read from the "OpenURL: " lines
 * that the stub Application prints in place of opening them.
 */
using Xunit;

public class MenuTests
{
    const string Menu = "wait 6\n";

    [Fact]
    public void J2_MenuLinksAndBothMailsOpenTheirAddresses()
    {
        // Six link clicks, in the order Home, Like, More, Facebook, Email and EmailReport, which
        // the asserts index 0 to 5; index 3, Facebook's link, is not checked.
        string output = Game.Run(Game.NewData(), Menu + "click m_buHome\nclick m_buLike\nclick m_buMore\nclick m_buFacabook\nclick m_buEmail\n"
            + "click m_buPlay\nwait 3\nclick m_buCheckOut\nclick m_buEmailReport\n");
        // Substring(9) drops the "OpenURL: " prefix, and TrimEnd removes a carriage return left by
        // Windows line ends.
        string[] urls = output.Split('\n').Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9).TrimEnd('\r')).ToArray();
        Assert.Equal(6, urls.Length);
        Assert.Equal("https://play.google.com/store/apps/developer?id=Example+Studio", urls[0]);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.towerdefense", urls[1]);
        Assert.Equal(urls[0], urls[2]);
        Assert.StartsWith("mailto:contact@gamestudio.example?subject=[CONTACT] From DEFENCE2018", urls[4]);
        Assert.StartsWith("mailto:contact@gamestudio.example?subject=[REPORT] DEFENCE2018", urls[5]);
    }

    [Fact]
    public void J3_QuitPopupClosesOnCancelAndBackAndQuitEndsAfterAnInterstitial()
    {
        string output = Game.Run(Game.NewData(), Menu + "click m_buQuit\nshow\nclick Screen_Quit/m_buCancel\nshow\nclick m_buQuit\nclick Screen_Quit/m_buBack\nshow\n"
            + "click m_buQuit\nclick Screen_Quit/m_buQuit\nwait 0.5\nshow\nwait 1\nshow\n");
        string[] shows = output.Split("> show");
        // Popups are created under PopupCanvas(Clone)/Popups, so the full path separates the quit
        // popup's buttons from the menu's.
        const string popup = "button PopupCanvas(Clone)/Popups/Screen_Quit";
        Assert.Contains(popup, shows[1]);
        Assert.DoesNotContain(popup, shows[2]);
        Assert.DoesNotContain(popup, shows[3]);
        Assert.Contains("[ads] interstitial shown", shows[3]);
        Assert.StartsWith("\nscene: MENU", shows[4]);
        // The script has five show commands, but five pieces means only four ran. Quitting shows
        // an interstitial during wait 0.5, the menu is still up at show 4, and the run ends on
        // Application.Quit before the last show.
        Assert.Equal(5, shows.Length);
        Assert.EndsWith("Application.Quit", output.TrimEnd());
    }

    [Fact]
    public void J4_SettingsPauseTogglesMusicKeepItAndAboutShowsTheEmail()
    {
        string data = Game.NewData();
        string output = Game.Run(data, Menu + "click m_buSetting\nclick m_buMusic\nclick m_buReplay\nshow\nclick m_buAbouts\nshow\n"
            + "click Screen_About/m_buBack\nclick m_buButtonBack\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Contains("time scale 0", shows[1]);
        Assert.Contains("m_buMusic/Text: MUSIC OFF", shows[1]);
        Assert.Contains("m_buMusic (grey)", shows[1]);
        Assert.Contains("m_buReplay (grey)", shows[1]);
        Assert.Contains("TheAudioManager_Music(Clone): muted", shows[1]);
        Assert.Contains("scene: MENU", shows[1]);
        Assert.Equal("Email: contact@gamestudio.example", Game.Label(shows[2], "m_txtEmail"));
        Assert.Contains("time scale 1", shows[3]);
        Assert.DoesNotContain("Screen_Setting", shows[3]);

        // A second run on the same data still has music muted. The settings buttons then lead to
        // level selection and to the shop's item page.
        string again = Game.Run(data, Menu + "click m_buSetting\nshow\nclick m_buLevelSelection\nwait 2\nclick m_buCheckOut\nclick m_buSetting\nclick m_buShopItems\nshow\n");
        Assert.Contains("TheAudioManager_Music(Clone): muted", again);
        Assert.Equal("MUSIC OFF", Game.Label(again.Split("> show")[1], "m_buMusic/Text"));
        Assert.Contains("scene: LEVELSELECTION", again);
        Assert.Contains("Screen_Shop/Page_Item", again);
    }

    [Fact]
    public void ReplayFromTheGameplaySettingsRestartsTheLevel()
    {
        string output = Game.Run(Game.NewData(), PlayTests.Playing + "wait 5\nclick UI/m_buSetting\nshow\nclick m_buReplay\nwait 3\nshow\n");
        string[] shows = output.Split("> show");
        Assert.Contains("button PopupCanvas(Clone)/Popups/Screen_Setting/m_buReplay\n", shows[1]);
        Assert.Contains("time scale 0", shows[1]);
        // This start_game comes from the replay click logged after the show, which shows the level
        // restarted.
        Assert.Contains("[analytics] start_game level=Map_1|Le1", shows[1]);
        Assert.EndsWith("WAVE: 0/5             Easy", Game.Label(shows[2], "m_txtMapNameAndLevel"));
        Assert.Equal("Level - 1", Game.Label(shows[2], "Screen_LevelInfo/m_txtLevel"));
    }

    [Fact]
    public void J5_PublishedRemoteConfigValuesReachTheGame()
    {
        string config = Path.Combine(Game.NewData(), "remote.json");
        File.WriteAllText(config, "{\"giftgem_for_first_playgame\": 25, \"product_email\": \"help@example.org\"}");
        string output = Game.Run(Game.NewData(), Menu + "click m_buEmail\nshow\n", null, "--remote-config", config);
        Assert.Contains("Fetch completed successfully!", output);
        // 25 comes from the published giftgem value; a failed fetch keeps the default of 10, as
        // the next test checks.
        Assert.Equal("25", Game.Label(output, "m_buAddGem/Text"));
        Assert.Contains("OpenURL: mailto:help@example.org?", output);
    }

    [Fact]
    public void J5_FailedFetchKeepsTheDefaults()
    {
        string output = Game.Run(Game.NewData(), Menu + "show\n", null, "--remote-config", "/nonexistent/remote.json");
        Assert.Contains("Fetch failed for unknown reason", output);
        Assert.Equal("10", Game.Label(output, "m_buAddGem/Text"));
    }
}
