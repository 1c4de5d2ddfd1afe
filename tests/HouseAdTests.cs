using System.IO;
using System.Linq;
using Xunit;

public class HouseAdTests : Game
{
    [Fact]
    public void AGameIsPickedItsIconOpensItsStoreLinkAndEachHidePicksAgain()
    {
        Assert.Contains("getNewItem\n", Run());
        string icon = Find("ExitScreen").GetComponent<ExitScreen>().icon.GetComponent<UnityEngine.SpriteRenderer>().sprite.name;
        Assert.Contains(icon, new[] { "colorbook", "farmsounds", "trainpuzzle" });
        Assert.Contains("open market://details?id=com.example." + icon + "\n", Run("back", "tap Icon"));
        Assert.Contains("getNewItem\ngotNewIcon\n", Run("back"));
    }

    [Fact]
    public void AGameOfPriorityZeroIsAlwaysPicked()
    {
        Start(Games("first 1", "second 0", "third 2"));
        for (int i = 0; i < 5; i++)
        {
            Assert.Contains("open market://details?id=second\n", Run("back", "tap Icon", "back"));
        }
    }

    [Fact]
    public void TheGamesOwnIdIsNeverPicked()
    {
        Start(Games("com.elleto.frozenprincessmakeup 1", "other 2"));
        for (int i = 0; i < 5; i++)
        {
            Assert.Contains("open market://details?id=other\n", Run("back", "tap Icon", "back"));
        }
    }

    [Fact]
    public void AListThatFailsToLoadLeavesTheExitScreenWorking()
    {
        Start(Directory.CreateTempSubdirectory().FullName);
        Assert.DoesNotContain("NullReferenceException", Run("back", "tap No", "back"));
        Assert.NotNull(Find("Yes"));
    }

    // A folder with a kidsGames.xml of the games given as "marketID priority".
    static string Games(params string[] games)
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "kidsGames.xml"), "<games>" + string.Concat(games.Select(g => g.Split(' ')).Select(g =>
            "<game><marketID>" + g[0] + "</marketID><priority>" + g[1] + "</priority><image>http://www.elleto.example/houseAds/" + g[0]
            + ".png</image><storeLink>market://details?id=" + g[0] + "</storeLink></game>")) + "</games>");
        return folder;
    }
}
