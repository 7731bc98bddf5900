/*
 * Checks scene flow and the HUD. The main menu's play button opens the intro, the intro hands off
 * to Town after a set run of frames, and the ending movies skip to the menu on input. Loading a
 * movie removes the carried-over Player and GameController and clears saved prefs. The HUD shows
 * health, gold, day, time, stamina colour, the overlay tint and the weapon cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void PlayButtonLoadsTheIntro()
    {
        Play.Load("MainMenu");
        Play.Get<Button>("PlayButton").onClick.Invoke();
        Play.Frames(1);
        Assert.Equal("IntroMovie", Play.Scene);
    }

    [Fact]
    public void IntroGoesToTownWhenItsMovieEnds()
    {
        Play.Load("IntroMovie");
        // The intro is still playing after 140 frames but must be in Town by frame 160, which
        // places the movie's end between those counts.
        Play.Frames(140);
        Assert.Equal("IntroMovie", Play.Scene);
        Play.Frames(20);
        Assert.Equal("Town", Play.Scene);
    }

    [Fact]
    public void AnyButtonSkipsTheEndingMoviesToTheMenu()
    {
        foreach (string movie in new[] { "GameOverMovie", "TheEndMovie" })
        {
            Play.Load(movie);
            // A single frame with the Drop input passed must leave either ending movie.
            Play.Frames(1, "Drop");
            Assert.Equal("MainMenu", Play.Scene);
        }
    }

    [Fact]
    public void EnteringAMovieRemovesTheLeftoverPlayerAndClearsPrefs()
    {
        Play.Load("Swamp");
        PlayerPrefs.SetInt("Swamp/1", 1);
        // SceneManager is called directly rather than Play.Load, so the Player and GameController
        // from Swamp are present when the movie starts, and the movie scene must remove them.
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameOverMovie");
        Play.Frames(1);
        Assert.Null(GameObject.Find("Player"));
        Assert.Null(GameObject.Find("GameController"));
        Assert.Equal(0, PlayerPrefs.GetInt("Swamp/1"));
        // Play.Errors must stay empty, so the cleanup may not log an error.
        Assert.Equal("", Play.Errors.ToString());
    }

    [Fact]
    public void HudShowsHealthGoldDayTimeStaminaAndTheAreasTint()
    {
        Play.Load("Town");
        Assert.True(Play.Get<Image>("CameraOverlay").color.a > 0.9f);
        Play.Player.changeGold(7);
        Play.Player.setStamina(50);
        Play.Frames(1);
        Assert.Equal(5, Play.Count("HealthPoint"));
        Assert.Equal("7", Play.Text("GoldCount"));
        Assert.Equal("Day: 1", Play.Text("DayCount"));
        // A fresh Town starts on day 1 with 200 on the timer, and 50 stamina draws the bar 100
        // wide.
        Assert.Equal("Time: 200", Play.Text("Timer"));
        Assert.Equal(100, Play.Get<RectTransform>("StaminaBar").sizeDelta.x, 0);
        Play.Frames(20);
        Color tint = Play.Get<Image>("CameraOverlay").color;
        // After 20 more frames, each channel of the overlay tint must fall inside its band of
        // 15/255.
        Assert.InRange(tint.g, 101 / 255f, 116 / 255f);
        Assert.InRange(tint.b, 26 / 255f, 41 / 255f);
        Assert.InRange(tint.a, 40 / 255f, 55 / 255f);
    }

    [Fact]
    public void StaminaBarIsRedBelowTheRollCostAndYellowAtIt()
    {
        Play.Load("Town");
        // 31 is one below the roll cost and 32 equals it, which marks the exact boundary between
        // red and yellow.
        Play.Player.setStamina(31);
        Play.Frames(1);
        Assert.Equal(new Color(255, 0, 0), Play.Get<Image>("StaminaBar").color);
        Play.Player.setStamina(32);
        Play.Frames(1);
        Assert.Equal(new Color(255, 255, 0), Play.Get<Image>("StaminaBar").color);
    }

    [Fact]
    public void WeaponCooldownHidesOnceTheCooldownReachesTheAttackSpeed()
    {
        Play.Load("Town");
        Play.Frames(2, "Attack");
        // Two frames of Attack leave the cooldown image fully transparent, and 20 frames later it
        // must be opaque again.
        Assert.Equal(0, Play.Get<Image>("WeaponCooldown").color.a);
        Play.Frames(20);
        Assert.Equal(1, Play.Get<Image>("WeaponCooldown").color.a);
    }
}
