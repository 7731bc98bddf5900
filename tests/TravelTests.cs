/*
 * Checks moving between scenes. Walking into an exit fades the camera overlay and then loads the
 * next level, and the same player object arrives near the matching entrance. The caves exit needs
 * both runes, and an arrival with no matching entrance falls back to the origin spawn.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TravelTests
{
    [Fact]
    public void WalkingIntoAnExitFadesThenLoadsTheLevelWithTheSamePlayerAtTheEntrance()
    {
        Play.Load("Town");
        PlayerController player = Play.Player;
        // 130 frames of walking right start the fade without changing the scene, and 30 more
        // frames finish the load.
        Play.Walk("Horizontal", 1, 130);
        Assert.Equal("Town", Play.Scene);
        Assert.True(Play.Get<Image>("CameraOverlay").color.a > 0.5f);
        Play.Walk("Horizontal", 1, 30);
        Assert.Equal("Swamp", Play.Scene);
        Assert.Same(player, Play.Player);
        Assert.InRange(player.transform.position.x, -10, -7);
        Play.Walk("Horizontal", -1, 100);
        Assert.Equal("Town", Play.Scene);
        Assert.InRange(player.transform.position.x, 7, 10);
        // After two trips there must still be exactly one Player and one GameController, so the
        // carried-over objects are never duplicated.
        Assert.Equal(1, Play.Count("Player"));
        Assert.Equal(1, Play.Count("GameController"));
        Assert.Equal("", Play.Errors.ToString());
    }

    [Fact]
    public void CavesExitStaysShutUntilBothRunesAreHeld()
    {
        Play.Load("Swamp");
        Play.Player.rune1 = true;
        Play.Place(0, 13.2f);
        // Holding only rune1, sixty frames on the caves exit leave the player in Swamp.
        Play.Frames(60);
        Assert.Equal("Swamp", Play.Scene);
        Play.Place(0, 0);
        Play.Frames(1);
        Play.Player.rune2 = true;
        Play.Place(0, 13.2f);
        Play.Frames(30);
        Assert.Equal("Caves", Play.Scene);
        Assert.Equal(new Vector3(0, -10, 0), Play.Player.transform.position);
    }

    [Fact]
    public void ArrivalFallsBackToPlayerSpawnWithoutAMatchingEntrance()
    {
        Play.Load("Swamp");
        Play.Place(3, -2);
        Play.Player.setCurrTime(0);
        // With the time at 0, one frame sends the player to TavernScene, where they land at the
        // origin spawn.
        Play.Frames(1);
        Assert.Equal("TavernScene", Play.Scene);
        Assert.Equal(new Vector3(0, 0, 0), Play.Player.transform.position);
    }
}
