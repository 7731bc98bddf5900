/*
 * These tests cover the day cycle: taking treasure and keeping it taken across reloads, the timer,
 * and the ways a day ends. They share a pattern: place the player on a spot, run one frame, hold
 * Harvest, then read the results through Play.Text, Play.Count and the player's getters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DayTests
{
    [Fact]
    public void HarvestTakesGoldBagBerryAndRuneStone()
    {
        Play.Load("Swamp");
        // Starting at 2 health makes the Berry's effect visible, since the HealthPoint count ends
        // at 5.
        Play.Player.setHealth(2);
        foreach (string treasure in new[] { "GoldBag", "Berry", "RuneStone1" })
        {
            Vector3 at = GameObject.Find(treasure).transform.position;
            Play.Place(at.x, at.y);
            Play.Frames(1);
            Play.Frames(2, "Harvest");
        }
        Assert.Equal("10", Play.Text("GoldCount"));
        Assert.Equal(5, Play.Count("HealthPoint"));
        Assert.True(Play.Player.getRune1());
        Assert.Equal(Color.white, Play.Get<Image>("Rune1Marker").color);
        Assert.Equal(Color.black, Play.Get<Image>("Rune2Marker").color);
    }

    [Fact]
    public void TakenTreasureIsNotBackWhenTheSceneLoadsAgain()
    {
        Play.Load("Swamp");
        foreach (string treasure in new[] { "GoldBag", "Berry", "RuneStone1" })
        {
            Vector3 at = GameObject.Find(treasure).transform.position;
            Play.Place(at.x, at.y);
            Play.Frames(1);
            Play.Frames(1, "Harvest");
        }
        SceneManager.LoadScene("SwampEast");
        Play.Frames(1);
        Play.Place(4, 3);
        Play.Frames(1);
        Play.Frames(2, "Harvest");
        Assert.True(Play.Player.getRune2());
        SceneManager.LoadScene("Swamp");
        Play.Frames(2);
        Assert.Null(GameObject.Find("GoldBag"));
        Assert.Null(GameObject.Find("Berry"));
        Assert.Null(GameObject.Find("RuneStone1"));
        SceneManager.LoadScene("SwampEast");
        Play.Frames(2);
        Assert.Null(GameObject.Find("RuneStone2"));
    }

    [Fact]
    public void TimerCountsDownAndAtZeroTheDayEndsInTheTavern()
    {
        Play.Load("Town");
        Play.Frames(51);
        Assert.Equal("Time: 199", Play.Text("Timer"));
        // Starting from 1, the same 51 frames that took the timer from 200 to 199 run it out. That
        // ends the day, giving day 2 and a timer back at 200.
        Play.Player.setCurrTime(1);
        Play.Frames(51);
        Assert.Equal("TavernScene", Play.Scene);
        Assert.Equal("Day: 2", Play.Text("DayCount"));
        Assert.Equal("Time: 200", Play.Text("Timer"));
    }

    [Theory]
    [InlineData("time", 15, 5, 0)]
    [InlineData("health", 5, 0, 0)]
    [InlineData("bed", 15, 15, 1)]
    public void DayEndsByTimeOrHealthWithLossesAndAtTheBedWithout(string how, int gold, int goldAfter, int iconsAfter)
    {
        Play.Load(how == "bed" ? "TavernScene" : "Swamp");
        // Each case starts with its gold, one stored meat and 2 health. The time case keeps 5 of
        // 15 gold, the health case keeps 0 of 5, and the bed keeps all 15 and the meat. Every case
        // restores health to 5 and time to 200.
        Play.Player.changeGold(gold);
        PlayerTests.Meat(0, 0);
        Play.Frames(1, "Harvest");
        Play.Player.setHealth(2);
        // In TavernScene, Harvest at (0, -3.6) uses the bed, as the next test shows. The Swamp
        // cases stand there too, so only the way the day ends differs.
        Play.Place(0, -3.6f);
        Play.Frames(1);
        if (how == "time") Play.Player.setCurrTime(0);
        if (how == "health") Play.Player.changeHealth(-2);
        Play.Frames(2, how == "bed" ? "Harvest" : null);
        Assert.Equal("TavernScene", Play.Scene);
        Assert.Equal(2, Play.Player.getDay());
        Assert.Equal(goldAfter, Play.Player.getGold());
        Assert.Equal(iconsAfter, Play.Count("InventoryIcon"));
        Assert.Equal(5, Play.Count("HealthPoint"));
        Assert.Equal(200, Play.Player.getCurrTime());
    }

    [Fact]
    public void BedPutsThePlayerAtPlayerSpawn()
    {
        Play.Load("TavernScene");
        Play.Place(0, -3.6f);
        Play.Frames(1);
        Play.Frames(2, "Harvest");
        Assert.Equal(2, Play.Player.getDay());
        Assert.Equal(new Vector3(0, 0, 0), Play.Player.transform.position);
    }

    [Fact]
    public void ReachingDayElevenLoadsGameOverMovie()
    {
        Play.Load("Town");
        // Day 1 plus 9 gives day 10. Running out of time then ends that day, and reaching day 11
        // loads GameOverMovie.
        Play.Player.changeDay(9);
        Play.Player.setCurrTime(0);
        Play.Frames(3);
        Assert.Equal("GameOverMovie", Play.Scene);
    }
}
