/*
 * These tests cover the player's own controls in Town: walking, rolling and stamina, attacking and
 * weapon stats, and storing, carrying and dropping meat. Axis input comes from Play.Walk, and
 * button names are passed to Play.Frames. Results are read through the player's getters, its
 * SpriteRenderer and the attack area's transform.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void AxesPushThePlayerWhoFacesTheWayItLastMovedAndTheCameraFollows()
    {
        Play.Load("Town");
        // Twenty-five frames of full right axis put x between 2 and 3.5, and flipX turns true
        // while the player faces right.
        Play.Walk("Horizontal", 1, 25);
        Transform player = Play.Player.transform;
        Assert.InRange(player.position.x, 2, 3.5f);
        Assert.True(Play.Player.GetComponent<SpriteRenderer>().flipX);
        Play.Walk("Vertical", 1, 5);
        Assert.True(Play.Player.GetComponent<SpriteRenderer>().flipX);
        Play.Walk("Horizontal", -1, 5);
        Assert.False(Play.Player.GetComponent<SpriteRenderer>().flipX);
        // The camera is a child held 1.5 above the player, as in the Caves test.
        Assert.Equal(player.position.y + 1.5f, player.Find("Main Camera").position.y, 4);
    }

    [Fact]
    public void RollWhileMovingCostsStaminaPushesHarderAndStaminaRefills()
    {
        Play.Load("Town");
        Play.Walk("Horizontal", 1, 10);
        float walked = Play.Player.transform.position.x;
        // Reloading resets the position, so walked serves as the baseline for the run with a roll.
        Play.Load("Town");
        Engine.Press("Roll");
        Play.Walk("Horizontal", 1, 10);
        Assert.True(Play.Player.transform.position.x > walked + 0.3f);
        // The roll takes roughly 30 of the 100 stamina, and fifty frames later most of it has come
        // back.
        Assert.InRange(Play.Player.getStamina(), 68, 73);
        Play.Frames(50);
        Assert.InRange(Play.Player.getStamina(), 93, 98);
    }

    [Fact]
    public void NoRollWhileStandingStill()
    {
        Play.Load("Town");
        Play.Frames(5, "Roll");
        Assert.Equal(100, Play.Player.getStamina());
    }

    [Fact]
    public void RollThatEmptiesStaminaLeavesThePlayerUnableToActForASecond()
    {
        Play.Load("Town");
        // Ten stamina is less than a roll takes, so the roll empties it.
        Play.Player.setStamina(10);
        Engine.Press("Roll");
        Play.Walk("Horizontal", 1, 35);
        float x = Play.Player.transform.position.x;
        Play.Frames(1, "Attack");
        Play.Walk("Horizontal", 1, 10);
        // After the exhausting 35 frames, ten frames of walking plus an Attack do nothing. Twenty
        // frames later the player moves again.
        Assert.Equal(x, Play.Player.transform.position.x, 2);
        Assert.False(Play.Player.getDealingDamage());
        Play.Walk("Horizontal", 1, 20);
        Assert.True(Play.Player.transform.position.x > x + 0.5f);
    }

    [Fact]
    public void AttackDealsDamageForAQuarterSecondOnTheFacingSideThenWaitsTheAttackSpeed()
    {
        Play.Load("Town");
        Play.Frames(2, "Attack");
        Transform area = Play.Player.attackAreaObject.transform;
        Assert.True(Play.Player.getDealingDamage());
        // At load the player faces left at the origin, so the area sits two units to the left at
        // (-2, 1). After walking right, the area moves to x + 2.
        Assert.Equal(new Vector3(-2, 1, 0), area.position);
        Play.Frames(12);
        Assert.False(Play.Player.getDealingDamage());
        // A press just after the strike ends falls inside the attack speed wait and starts
        // nothing.
        Play.Frames(1, "Attack");
        Assert.False(Play.Player.getDealingDamage());
        Play.Frames(30);
        Play.Walk("Horizontal", 1, 1);
        Play.Frames(1, "Attack");
        Assert.True(Play.Player.getDealingDamage());
        Assert.Equal(Play.Player.transform.position.x + 2, area.position.x, 4);
    }

    [Theory]
    [InlineData("PAN", 1, 0.65f, 0.6f)]
    [InlineData("SWORD", 2, 1.8f, 0.7f)]
    [InlineData("AXE", 4, 1f, 0.8f)]
    [InlineData("SPEAR", 3, 2.5f, 0.7f)]
    public void EachWeaponSetsItsReachDamageAndAttackSpeed(string weapon, int damage, float reach, float speed)
    {
        Play.Load("Town");
        Play.Player.setWeapon(weapon);
        Play.Frames(1, "Attack");
        Assert.Equal(damage, Play.Player.getAttackDamage());
        // Reach is the attack area's x scale, which is set when the attack starts.
        Assert.Equal(reach, Play.Player.attackAreaObject.transform.localScale.x, 4);
        Assert.Equal(speed, Play.Player.getAtkSpeed());
    }

    [Fact]
    public void HarvestStoresMeatCarriesWhenTheBackpackIsFullAndDropPutsTheCarriedDownFirst()
    {
        Play.Load("Town");
        GameObject stored = Meat(0, 0);
        Play.Frames(1, "Harvest");
        Assert.False(stored.activeSelf);
        Assert.Equal(1, Play.Count("InventoryIcon"));
        // With one meat stored the backpack is full, so this one is carried, held 3 units above
        // the player.
        GameObject carried = Meat(0, 0);
        Play.Frames(1, "Harvest");
        Assert.True(Play.Player.carrying);
        Assert.Equal(3, carried.transform.position.y, 4);
        Play.Frames(1, "Attack");
        Assert.False(Play.Player.getDealingDamage());
        Play.Place(2, 0);
        // The first Drop puts the carried meat down at the player's (2, 0). Only the next Drop
        // releases the stored one.
        Play.Frames(1, "Drop");
        Assert.False(Play.Player.carrying);
        Assert.Equal(new Vector3(2, 0, 0), carried.transform.position);
        Assert.Equal(1, Play.Count("InventoryIcon"));
        Play.Frames(1, "Drop");
        Assert.True(stored.activeSelf);
        Assert.Equal(0, Play.Count("InventoryIcon"));
    }

    [Fact]
    public void InventoryManagerAddsAndDropsForACaller()
    {
        Play.Load("Town");
        GameObject meat = Meat(5, 5);
        // A second manager on its own object shares the player's backpack. After it adds one meat,
        // a harvested meat is carried.
        InventoryManager manager = new GameObject("Inventory", typeof(InventoryManager)).GetComponent<InventoryManager>();
        manager.addItem(meat);
        Play.Frames(1);
        Assert.Equal(1, Play.Count("InventoryIcon"));
        Meat(0, 0);
        Play.Frames(1, "Harvest");
        Assert.True(Play.Player.carrying);
        manager.dropItem();
        Assert.False(Play.Player.carrying);
        Play.Frames(1);
        Assert.Equal(1, Play.Count("InventoryIcon"));
        manager.dropItem();
        Play.Frames(1);
        Assert.Equal(0, Play.Count("InventoryIcon"));
        // The stored meat comes back at the player's origin, not at its first spot of (5, 5).
        Assert.Equal(new Vector3(0, 0, 0), meat.transform.position);
        // Nothing may be written to Play.Errors while the manager works.
        Assert.Equal("", Play.Errors.ToString());
    }

    /// <summary>Meat as a harvested corpse leaves it, given a step to touch what it lies on.</summary>
    public static GameObject Meat(float x, float y, string quality = "bad")
    {
        GameObject meat = Object.Instantiate(Scenes.meat, new Vector3(x, y, 0), new Quaternion());
        meat.GetComponent<MeatScript>().setQuality(quality);
        Play.Frames(1);
        return meat;
    }
}
