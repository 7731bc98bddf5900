/*
 * These tests cover enemies, bullets, corpses, meat and the chicken, each starting from a fresh
 * Play.Load. Enemies are found by name, distances are measured to the player, and health is read
 * from the width of a bar child. Bullets are made with Shoot from the Scenes prefabs. Checks on
 * held objects use the == and != operators, which count a destroyed Object as null. Assert.Null
 * and NotNull take a plain object, so they see only the reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    static float Distance(string name) { return Vector3.Distance(GameObject.Find(name).transform.position, Play.Player.transform.position); }
    /// <summary>
    /// The bar is child 1 of the enemy's first child. Its sizeDelta.x is read as a fraction of one.
    /// </summary>
    static RectTransform Bar(string name) { return GameObject.Find(name).transform.GetChild(0).GetChild(1).GetComponent<RectTransform>(); }

    [Fact]
    public void BloatflyShootsWithinReachAndGoblinChasesAndHurtsOnContact()
    {
        Play.Load("Swamp");
        Vector3 fly = GameObject.Find("EASYBLOATFLY").transform.position;
        // Thirty frames at the spawn show the fly out of reach. Standing 3.4 units to its right
        // puts the player in reach within two frames.
        Play.Frames(30);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Play.Place(fly.x + 3.4f, fly.y);
        Play.Frames(2);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        // Reloading starts the goblin part from a fresh scene.
        Play.Load("Swamp");
        Play.Beside("MEDIUMGOBLIN");
        float before = Distance("MEDIUMGOBLIN");
        Play.Frames(10);
        Assert.True(Distance("MEDIUMGOBLIN") < before);
        Play.Frames(30);
        // Health falls from 5 to 4 on contact and is still 4 twenty frames later, while the player
        // is untouchable.
        Assert.Equal(4, Play.Player.getHealth());
        Assert.True(Play.Player.getInvulnerable());
        Play.Frames(20);
        Assert.Equal(4, Play.Player.getHealth());
    }

    [Theory]
    [InlineData("Swamp", "EASYBLOATFLY", 1 / 2f, "bad")]
    [InlineData("Swamp", "MEDIUMGOBLIN", 7 / 8f, "good")]
    [InlineData("SwampEast", "HARDGOBLIN", 11 / 12f, "great")]
    [InlineData("Caves", "BOSSBLOATFLY", 9 / 10f, "great")]
    public void HealthByDifficultyDoubledForAGoblinAndCorpseQualityByDifficulty(string scene, string enemy, float left, string quality)
    {
        Play.Load(scene);
        Play.Beside(enemy);
        Play.Hit(1, 2);
        Assert.Equal(left, Bar(enemy).sizeDelta.x, 3);
        Assert.Equal(Color.red, Bar(enemy).GetComponent<Image>().color);
        Play.Frames(45);
        // Beside is called again because an enemy can move during the 45 frames.
        Play.Beside(enemy);
        Play.Hit(100, 3);
        Assert.Null(GameObject.Find(enemy));
        // Corpse quality follows difficulty: easy gives bad, medium gives good, and hard and boss
        // give great.
        Assert.Equal(quality, GameObject.Find("Corpse(Clone)").GetComponent<CorpseScript>().getQuality());
    }

    [Fact]
    public void GoblinFleesAtAQuarterOfItsHealth()
    {
        Play.Load("Swamp");
        Play.Beside("MEDIUMGOBLIN");
        Play.Hit(5, 45);
        Play.Beside("MEDIUMGOBLIN");
        float before = Distance("MEDIUMGOBLIN");
        Play.Frames(10);
        Assert.True(Distance("MEDIUMGOBLIN") < before);
        Play.Beside("MEDIUMGOBLIN");
        Play.Hit(1, 45);
        Play.Beside("MEDIUMGOBLIN");
        before = Distance("MEDIUMGOBLIN");
        Play.Frames(10);
        Assert.True(Distance("MEDIUMGOBLIN") > before);
    }

    [Fact]
    public void KilledEnemyStaysDeadInItsSceneForTheDayAndIsBackOnTheNext()
    {
        Play.Load("Swamp");
        // The stump shares the bloatfly's id: neither one's flag removes the other.
        Engine.Builder = scene => { Scenes.Build(scene); if (scene == "Swamp") GameObject.Find("Stump").GetComponent<DestructiblePropController>().id = 1; };
        SceneManager.LoadScene("Swamp");
        Play.Frames(2);
        Play.Beside("EASYBLOATFLY");
        Play.Hit(100, 3);
        SceneManager.LoadScene("Swamp");
        Play.Frames(2);
        Assert.NotNull(GameObject.Find("Stump"));
        Play.GoneForTheDay("EASYBLOATFLY");
    }

    static GameObject Shoot(GameObject prefab, float x, float y, Vector3 velocity)
    {
        // A default Quaternion has angle 0 in the stub, so the bullet starts unturned.
        GameObject bullet = Object.Instantiate(prefab, new Vector3(x, y, 0), new Quaternion());
        bullet.GetComponent<BulletScript>().setVelocity(velocity);
        return bullet;
    }

    [Fact]
    public void BulletTakesOneHealthMakesThePlayerUntouchableAndGoes()
    {
        Play.Load("Swamp");
        // Fired from x = 2 toward the origin, the bullet lands within 30 frames, and the
        // untouchable state ends within 45 more.
        GameObject bullet = Shoot(Scenes.bullet, 2, 0, new Vector3(-1, 0, 0));
        Play.Frames(30);
        Assert.Equal(4, Play.Player.getHealth());
        Assert.True(Play.Player.getInvulnerable());
        Assert.True(bullet == null);
        Play.Frames(45);
        Assert.False(Play.Player.getInvulnerable());
    }

    [Fact]
    public void BulletPassesThroughAnUntouchablePlayer()
    {
        Play.Load("Swamp");
        Play.Player.StartInvulnerable();
        GameObject bullet = Shoot(Scenes.bullet, 1, 0, new Vector3(-1, 0, 0));
        Play.Frames(25);
        Assert.Equal(5, Play.Player.getHealth());
        Assert.True(bullet != null);
        // An x below -0.5 shows that the bullet crossed the player's spot instead of stopping
        // there.
        Assert.True(bullet.transform.position.x < -0.5f);
    }

    [Fact]
    public void WallOrLifetimeEndsABullet()
    {
        Play.Load("Swamp");
        GameObject walled = Shoot(Scenes.bullet, 0, -7, new Vector3(0, -1, 0));
        // This bullet sits far off and never moves, so only its lifetime can end it, somewhere
        // between 100 and 102 frames.
        GameObject lasting = Shoot(Scenes.bullet, 30, 30, new Vector3());
        Play.Frames(20);
        Assert.True(walled == null);
        Play.Frames(80);
        Assert.True(lasting != null);
        Play.Frames(2);
        Assert.True(lasting == null);
        Play.Load("Caves");
        // The rock's lifetime likewise ends between 995 and 1005 frames after DropRock.
        Play.Place(0, 100);
        Play.Frames(1);
        Play.Get<RockDropperController>("RockDropper").DropRock();
        Play.Frames(995);
        Assert.NotNull(GameObject.Find("Rock(Clone)"));
        Play.Frames(10);
        Assert.Null(GameObject.Find("Rock(Clone)"));
    }

    [Fact]
    public void HarvestingACorpseLeavesMeatOfItsQualityAndHoldsThePlayer()
    {
        Play.Load("Town");
        GameObject corpse = Object.Instantiate(Scenes.corpse, new Vector3(), new Quaternion());
        corpse.GetComponent<CorpseScript>().setQuality("good");
        Play.Frames(1);
        Play.Frames(1, "Harvest");
        Assert.True(corpse == null);
        Assert.Equal("good", GameObject.Find("Meat(Clone)").GetComponent<MeatScript>().getQuality());
        // After 45 frames of walking right, x is still 0, so harvesting holds the player. Ten more
        // frames release it.
        Play.Walk("Horizontal", 1, 45);
        Assert.Equal(0, Play.Player.transform.position.x, 3);
        Play.Walk("Horizontal", 1, 10);
        Assert.True(Play.Player.transform.position.x > 0.1f);
    }

    [Theory]
    [InlineData("bad", 5)]
    [InlineData("good", 10)]
    [InlineData("great", 25)]
    public void MeatOnTheTableSellsByQualityButNotWhileThePlayerCarries(string quality, int gold)
    {
        Play.Load("Town");
        Play.Player.carrying = true;
        // While carrying is true, meat on the table at (-4, -3) does not sell. Once it is false,
        // the sale pays 5, 10 or 25 by quality and destroys the meat.
        GameObject meat = PlayerTests.Meat(-4, -3, quality);
        Play.Frames(2);
        Assert.Equal(0, Play.Player.getGold());
        Play.Player.carrying = false;
        Play.Frames(2);
        Assert.True(meat == null);
        Assert.Equal(gold, Play.Player.getGold());
    }

    [Fact]
    public void ChickenTakesOneHitPerSwingOpensItsBubbleAndDiesIntoAGreatCorpse()
    {
        Play.Load("Town");
        Transform bubble = GameObject.Find("Chicken").transform.GetChild(0);
        Play.Beside("Chicken");
        Play.Hit(1, 15);
        Assert.Equal(1, Play.Get<ChickenScript>("Chicken").getHealth());
        // The bubble counts as open when the first child's x scale reaches 1, which it has after
        // the first swing.
        Assert.Equal(1, bubble.localScale.x, 3);
        Play.Frames(30);
        Play.Hit(1, 5);
        Assert.Null(GameObject.Find("Chicken"));
        Assert.Equal("great", GameObject.Find("Corpse(Clone)").GetComponent<CorpseScript>().getQuality());
    }
}
