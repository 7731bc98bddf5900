/*
 * Plays scenes through the Play helper and checks how scenery reacts to the player. It covers a
 * stump that an axe removes for the day but another weapon does not, a shop keeper's bubble and a
 * sign's chat box that grow and shrink with the player's distance, a barrel's sorting layer
 * switching with the player's position, and a floor tile's sprite choice. Each test loads its
 * scene first, then moves the player or runs frames before asserting.
 */
using UnityEngine;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void AxeCutsTheStumpWhichStaysCutForTheDay()
    {
        Play.Load("Swamp");
        Play.Player.setWeapon("AXE");
        Play.Beside("Stump");
        Play.Hit(4, 2);
        Play.GoneForTheDay("Stump");
    }

    [Fact]
    public void StumpStandsAnotherWeapon()
    {
        Play.Load("Swamp");
        Play.Player.setWeapon("SWORD");
        Play.Beside("Stump");
        // With the sword, the stump must still exist after this round of hits.
        Play.Hit(2, 20);
        Assert.NotNull(GameObject.Find("Stump"));
    }

    [Fact]
    public void BubbleOpensWithinItsDistanceAndClosesBeyond()
    {
        Play.Load("TavernScene");
        Transform bubble = GameObject.Find("ShopKeeper").transform.GetChild(0);
        // The bubble starts at zero scale. It grows over several frames, so six frames pass before
        // it is checked against 1 to three decimal places.
        Assert.Equal(0, bubble.localScale.x);
        Play.Place(2, 0);
        Play.Frames(6);
        Assert.Equal(1, bubble.localScale.x, 3);
        Play.Place(-3, 0);
        Play.Frames(6);
        // Out of range the bubble only shrinks toward zero, so the check allows a small remainder
        // rather than exactly 0.
        Assert.True(bubble.localScale.x < 0.01f);
    }

    [Fact]
    public void SignWritesItsTextInThePlayersChatBoxWithinFiveUnits()
    {
        Play.Load("Town");
        // No move is needed, because the player's starting spot in Town is already within five
        // units of the sign.
        Play.Frames(5);
        Assert.Equal("Swamp meat sells at the table.", Play.Text("PlayerChatText"));
        Transform chatBox = Play.Player.transform.Find("ChatBox");
        Assert.True(chatBox.localScale.x > 3.89f);
        Play.Place(-8, 0);
        Play.Frames(6);
        // Placed at x -8 the player is out of range, and the chat box shrinks back to near zero.
        Assert.True(chatBox.localScale.x < 0.01f);
    }

    [Fact]
    public void PropIsBehindThePlayerBelowItAndInFrontOtherwise()
    {
        Play.Load("Town");
        SpriteRenderer barrel = Play.Get<SpriteRenderer>("Barrel");
        Assert.Equal("Background", barrel.sortingLayerName);
        // Placing the player at (-3, 4) must flip the barrel to the Foreground layer within one
        // frame.
        Play.Place(-3, 4);
        Play.Frames(1);
        Assert.Equal("Foreground", barrel.sortingLayerName);
    }

    [Fact]
    public void FloorTileShowsOneOfItsVariations()
    {
        Play.Load("Town");
        // Any of the three variations passes, since which one is shown is not fixed.
        Assert.Contains(Play.Get<SpriteRenderer>("Floor").sprite.name, new[] { "Floor1", "Floor2", "Floor3" });
    }
}
