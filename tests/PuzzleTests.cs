using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : Game
{
    [Fact]
    public void SetUpPutsTheCarsSpritesOnPiecesAndSlotsAndShufflesThePieces()
    {
        string text = Run("tap 3");
        string[] places = new string[6];
        for (int i = 1; i <= 6; i++)
        {
            Assert.Equal("car3_0" + i, SpriteOf("Piece" + i));
            Assert.Equal("car3_0" + i, SpriteOf("Slot" + i));
            places[i - 1] = At("Piece" + i).ToString();
        }
        string[] grid = { "(2.00, 1.20, -1.00)", "(4.40, 1.20, -1.00)", "(6.80, 1.20, -1.00)", "(2.00, -1.20, -1.00)", "(4.40, -1.20, -1.00)", "(6.80, -1.20, -1.00)" };
        Assert.Equal(grid.OrderBy(p => p), places.OrderBy(p => p));
        Assert.Contains("ad interstitial requested", text);
    }

    [Fact]
    public void APieceSnapsOnlyOnItsOwnSlotAndElseGoesBack()
    {
        Run("tap 3");
        Vector3 home = At("Piece1");
        Assert.Contains("sound ClickSound\nsound ReleaseSound\n", Run("drag Piece1 Slot2"));
        Assert.True(Vector3.Distance(home, At("Piece1")) < 0.05f);

        Assert.Contains("sound PieceSound", Run("drag Piece1 Slot1"));
        Assert.False(Find("Piece1").GetComponent<BoxCollider>().enabled);
        Assert.False(Find("Slot1").transform.FindChild("Frame").gameObject.activeInHierarchy);
        Assert.Equal(3, Player.objects.Count(o => o.name == "Glitter"));
        Assert.True(Vector3.Distance(At("Slot1"), At("Piece1")) < 0.05f);
        Run("wait 3");
        Assert.DoesNotContain(Player.objects, o => o.name == "Glitter");

        Assert.DoesNotContain("sound", Run("drag Piece1 Slot2"));
        Assert.True(Vector3.Distance(At("Slot1"), At("Piece1")) < 0.05f);
    }

    [Fact]
    public void ACompletedPuzzleSavesItsStarsAndContinueGoesBackToTheTitle()
    {
        Run("tap 3");
        string text = Run("drag Piece1 Slot1", "drag Piece2 Slot2", "drag Piece3 Slot3", "drag Piece4 Slot4", "drag Piece5 Slot5", "drag Piece6 Slot6", "wait 1");
        Assert.Contains("sound PieceSound\nsound DoneSound\n", text);
        Assert.Equal(3, Count(text, "sound StarSound"));
        Assert.Equal(3.5f, At("Star3").y);
        Assert.Equal(-20, At("SnapPanel").x);
        Assert.Equal(20, At("DragPanel").x);
        Assert.Equal(new[] { 0, 0, 3 }, PlayerPrefsX.GetIntArray("Levels").Take(3));

        float alpha = Find("Continue").GetComponent<TextMesh>().color.a;
        Assert.DoesNotContain("scene", Run("tap Menu", "drag Piece1 Slot2"));
        Assert.NotEqual(alpha, Find("Continue").GetComponent<TextMesh>().color.a);

        Assert.Contains("sound ClickSound\nad interstitial shown\nscene 1\n", Run("tap Continue"));
        Assert.True(StarsShown("3"));
    }

    [Fact]
    public void MenuClicksShowsTheInterstitialAndGoesBackToTheTitle()
    {
        Run("tap 3");
        Assert.Contains("sound ClickSound\nad interstitial shown\nscene 1\n", Run("tap Menu"));
        Assert.NotNull(Find("TitleScreen"));
    }
}
