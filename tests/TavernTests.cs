/*
 * Drives the tavern's shop panel and upgrade stands. Click fires StoreButton1 to StoreButton7
 * through their onClick events. Harvest stands the player just above a tagged stand and sends one
 * frame of the Harvest input. Tests check what each purchase changes, the labels on the weapon
 * buttons, and that nothing changes when gold is short.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TavernTests
{
    static void Click(int button) { Play.Get<Button>("StoreButton" + button).onClick.Invoke(); }

    [Fact]
    public void ShopSlidesInWhileTouchingTheKeeperAndItsButtonsBuy()
    {
        Play.Load("TavernScene");
        RectTransform panel = Play.Get<RectTransform>("Shop_Prefab");
        Play.Place(4.8f, 0);
        // Twelve frames at x 4.8, touching the keeper, give the panel time to slide fully in to x
        // 0.
        Play.Frames(12);
        Assert.Equal(0, panel.anchoredPosition.x);
        // 145 gold exactly covers buttons 1 and 4 to 7, as the final gold of 0 confirms.
        Play.Player.changeGold(145);
        Click(1);
        Click(4);
        Click(5);
        Click(6);
        Click(7);
        Assert.Equal(PlayerController.WeaponType.SWORD, Play.Player.getWeapon());
        Assert.Equal("Equipped", Play.Text("ButtonText1"));
        // Button 2 still offers the axe at 60g, because only the sword was bought.
        Assert.Equal("Axe: 60g", Play.Text("ButtonText2"));
        Assert.Equal(120, Play.Player.getMaxStamina());
        Assert.Equal(120, Play.Player.getStamina());
        Assert.Equal(6, Play.Player.getHealth());
        Assert.Equal(2, Play.Player.getInventoryMaxSize());
        Assert.Equal(30, Play.Player.getStamRecovery());
        Assert.Equal(0, Play.Player.getGold());
        Play.Place(0, 0);
        Play.Frames(12);
        // Back at the origin, the panel slides out to at least x 400.
        Assert.True(panel.anchoredPosition.x >= 400);
    }

    [Fact]
    public void ShopButtonsDoNothingWithTooLittleGold()
    {
        Play.Load("TavernScene");
        Play.Player.changeGold(9);
        // 9 gold is below every price, so all seven buttons are pressed and no stat, weapon or
        // label may change.
        for (int i = 1; i <= 7; i++) Click(i);
        Assert.Equal(9, Play.Player.getGold());
        Assert.Equal(PlayerController.WeaponType.PAN, Play.Player.getWeapon());
        Assert.Equal(100, Play.Player.getMaxStamina());
        Assert.Equal(5, Play.Player.getMaxHealth());
        Assert.Equal(1, Play.Player.getInventoryMaxSize());
        Assert.Equal(25, Play.Player.getStamRecovery());
        Assert.Equal("Sword: 30g", Play.Text("ButtonText1"));
    }

    [Fact]
    public void BoughtWeaponIsEquippedFreeLaterAndTheLabelsFollow()
    {
        Play.Load("TavernScene");
        // 90 gold is the sword's 30 plus the axe's 60. Buying the axe equips it, and clicking
        // button 1 again re-equips the owned sword for free, so gold stays at 0.
        Play.Player.changeGold(90);
        Click(1);
        Click(2);
        Assert.Equal("Equip", Play.Text("ButtonText1"));
        Assert.Equal("Equipped", Play.Text("ButtonText2"));
        Click(1);
        Assert.Equal(0, Play.Player.getGold());
        Assert.Equal(PlayerController.WeaponType.SWORD, Play.Player.getWeapon());
        Assert.Equal("Equipped", Play.Text("ButtonText1"));
        Assert.Equal("Equip", Play.Text("ButtonText2"));
        Assert.Equal("BroomSpear: 100g", Play.Text("ButtonText3"));
    }

    static void Harvest(string stand)
    {
        Vector3 at = GameObject.FindGameObjectWithTag(stand).transform.position;
        // The 0.4 offset puts the player just above the stand, and one frame passes before the
        // press.
        Play.Place(at.x, at.y + 0.4f);
        Play.Frames(1);
        Play.Frames(1, "Harvest");
    }

    [Fact]
    public void StandsSellHealthAttackAndSpeed()
    {
        Play.Load("TavernScene");
        // 35 gold is the three prices, 20 + 10 + 5, which the one-short amounts in the theory
        // below bear out.
        Play.Player.changeGold(35);
        Harvest("HealthUpgrade");
        Harvest("AttackUpgrade");
        Harvest("SpeedUpgrade");
        Play.Frames(1);
        Assert.Equal(6, Play.Player.getMaxHealth());
        Assert.Equal(6, Play.Count("HealthPoint"));
        Assert.Equal(2, Play.Player.getAttackDamage());
        // Speed rises from the base 3000 by 1000 per purchase.
        Assert.Equal(4000, Play.Player.getSpeed());
        Assert.Equal(0, Play.Player.getGold());
        // A frame that runs a second physics step reads the same press again: the stand sells once.
        Play.Player.changeGold(10);
        Engine.Press("Harvest");
        Collider2D stand = GameObject.FindGameObjectWithTag("SpeedUpgrade").GetComponent<Collider2D>();
        // OnTriggerStay2D is non-public, so reflection calls it on the HitBox with the speed
        // stand's collider, adding a second trigger step while Harvest is held.
        typeof(HitBoxScript).GetMethod("OnTriggerStay2D", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Play.Get<HitBoxScript>("HitBox"), new object[] { stand });
        Play.Frames(1);
        // Only one more sale may happen: speed 5000, and 10 - 5 = 5 gold left.
        Assert.Equal(5000, Play.Player.getSpeed());
        Assert.Equal(5, Play.Player.getGold());
    }

    [Theory]
    [InlineData("HealthUpgrade", 19)]
    [InlineData("AttackUpgrade", 9)]
    [InlineData("SpeedUpgrade", 4)]
    public void StandTakesNothingWithoutItsPrice(string stand, int gold)
    {
        Play.Load("TavernScene");
        Play.Player.changeGold(gold);
        Harvest(stand);
        Assert.Equal(gold, Play.Player.getGold());
        Assert.Equal(5, Play.Player.getMaxHealth());
        Assert.Equal(1, Play.Player.getAttackDamage());
        Assert.Equal(3000, Play.Player.getSpeed());
    }
}
