/*
 * Checks that the first start reaches the menu with 10 gift gems, menu music and a new
 * PlayerData.dat, and that a second start reads the save back with the same gems.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void J1_FirstStartOpensMenuWithGiftGemsAndSavesThemForTheNextStart()
    {
        string data = Game.NewData();
        string first = Game.Run(data, "wait 6\nshow\n");
        Assert.Contains("scene: MENU", first);
        Assert.Equal("10", Game.Label(first, "m_buAddGem/Text"));
        Assert.Contains("clip m_auSoundtrackMenu playing", first);
        Assert.True(File.Exists(Path.Combine(data, "PlayerData.dat")));
        Assert.DoesNotContain("Exception", first);

        string second = Game.Run(data, "wait 6\nshow\n");
        Assert.Contains("READ ALL DONE", second);
        Assert.Equal("10", Game.Label(second, "m_buAddGem/Text"));
    }
}
