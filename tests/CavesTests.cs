/*
 * Each test loads a scene through Play, moves the player or strikes with Play.Hit, runs frames,
 * and then asserts on objects found by name. The boss fight checks the room camera, the order of
 * phases and the health bar. The door and friend tests set rune flags on the player and request a
 * load. SceneManager.LoadScene only records the name, so the new scene shows only after the next
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CavesTests
{
    /// <summary>
    /// This is a property, not a field, so each read looks up the boss in the scene loaded now.
    /// </summary>
    static BossController Boss { get { return Play.Get<BossController>("OculaTransformed (1)"); } }

    static void HitBoss(int damage)
    {
        // The player is moved beside the boss before every hit because the boss moves between
        // phases, past x = 40 by phase 2.
        Play.Beside("OculaTransformed (1)");
        Play.Hit(damage);
    }

    [Fact]
    public void RoomClosesAndZoomsOutThenTheRantStartsPhaseOneAndHitsTakeAttackDamage()
    {
        Play.Load("Caves");
        Transform camera = Play.Player.transform.Find("Main Camera");
        Play.Place(15, 0);
        // After 20 frames the camera has not yet reached its 1.5 offset above the player. By 140
        // frames it has, and it is zoomed out.
        Play.Frames(20);
        Assert.NotEqual(1.5f, camera.position.y - Play.Player.transform.position.y);
        Play.Frames(120);
        Assert.Equal(1.5f, camera.position.y - Play.Player.transform.position.y, 4);
        Assert.True(camera.GetComponent<Camera>().orthographicSize >= 12);
        Play.Place(25, 0);
        // The phase turns from 0 to 1 between 40 and 52 frames after the player reaches x = 25.
        Play.Frames(40);
        Assert.Equal(0, Boss.bossPhase);
        Play.Frames(12);
        Assert.Equal(1, Boss.bossPhase);
        Play.Frames(2);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Play.Beside("OculaTransformed (1)");
        Play.Hit(1, 2);
        Assert.Equal(390, Play.Get<RectTransform>("BossHealthBar").sizeDelta.x, 3);
        Assert.Equal(Color.red, Play.Get<Image>("BossHealthBar").color);
        Play.Frames(55);
        Assert.Equal(Color.clear, Play.Get<Image>("BossHealthBar").color);
    }

    [Fact]
    public void PhasesFollowHealthAndTheEndMovieLoadsAtZero()
    {
        Play.Load("Caves");
        Play.Player.setHealth(20);
        // The damage adds up to 10, 11, 20, 21, 26, 27 and 40. The phase changes at 11 (to 2), at
        // 21 (to 3) and at 27 (to 4), and 40 loads TheEndMovie.
        HitBoss(10);
        Assert.Equal(0, Boss.bossPhase);
        HitBoss(1);
        Assert.Equal(2, Boss.bossPhase);
        Assert.True(Boss.transform.position.x > 40);
        HitBoss(9);
        Assert.Equal(2, Boss.bossPhase);
        HitBoss(1);
        Assert.Equal(3, Boss.bossPhase);
        Assert.NotNull(GameObject.Find("Rock(Clone)"));
        HitBoss(5);
        Assert.Equal(3, Boss.bossPhase);
        HitBoss(1);
        Assert.Equal(4, Boss.bossPhase);
        Play.Frames(1000);
        Assert.InRange(Boss.transform.position.x, 65, 65.1f);
        HitBoss(13);
        Assert.Equal("TheEndMovie", Play.Scene);
    }

    [Theory]
    [InlineData(false, false, "EmptyClosed")]
    [InlineData(true, false, "LeftRuneClosed")]
    [InlineData(false, true, "RightRuneClosed")]
    [InlineData(true, true, "OpenDoor")]
    public void CaveDoorShowsTheRunesHeldWhenTheSceneLoads(bool rune1, bool rune2, string sprite)
    {
        Play.Load("Swamp");
        Play.Player.rune1 = rune1;
        Play.Player.rune2 = rune2;
        SceneManager.LoadScene("Caves");
        Play.Frames(1);
        Assert.Equal(sprite, Play.Get<SpriteRenderer>("CaveDoor").sprite.name);
    }

    [Fact]
    public void FriendFadesInNearAndOutBeyondFiveUnits()
    {
        Play.Load("SwampEast");
        SpriteRenderer friend = Play.Get<SpriteRenderer>("OculaFriend");
        Assert.Equal(0, friend.color.a);
        Play.Place(4, 0);
        Play.Frames(25);
        Assert.True(friend.color.a > 0.95f);
        Play.Place(0, 0);
        Play.Frames(25);
        Assert.True(friend.color.a < 0.05f);
    }

    [Fact]
    public void FriendIsGoneOnceBothRunesAreHeld()
    {
        Play.Load("SwampEast");
        Play.Player.rune1 = true;
        SceneManager.LoadScene("SwampEast");
        Play.Frames(1);
        Assert.NotNull(GameObject.Find("OculaFriend"));
        Play.Player.rune2 = true;
        SceneManager.LoadScene("SwampEast");
        Play.Frames(1);
        // Find also skips inactive objects, so null means the friend is gone or hidden.
        Assert.Null(GameObject.Find("OculaFriend"));
    }
}
