using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the engine's scene loader would: makes, in code, the objects that the scripts look up
/// in each scene. Art is a blank placeholder: a Sprite with a name.
/// </summary>
public static class Scenes
{
    public static readonly List<Text> texts = new List<Text>();
    public static GameObject heart, icon, bullet, rock, meat, corpse;

    private static readonly string[] sounds = {
        "AmosGrunt", "BossMusic", "Buzzing", "Dodge", "DoorRockRumble", "EerieMusic", "EnemyStabbed",
        "GoblinGrunt", "GoldClink", "Harvest", "MeatDrop", "MetalShing", "OculaAnger", "OculaHurt",
        "OculaInitialRoar", "Panting", "RockDrop", "RuneStone", "ShopBell", "Swamp1Music",
        "Swamp2Music", "TownMusic", "Upgrade", "WeaponSwing", "WoodChop" };

    public static void Build(string scene)
    {
        if (heart == null) MakePrefabs();
        switch (scene)
        {
            case "MainMenu":
                Make("Main Camera", null, null, 0, 0, typeof(Camera));
                GameObject canvas = Make("Canvas", null, null, 0, 0, typeof(RectTransform), typeof(Canvas));
                Make("PlayButton", null, canvas, 0, 0, typeof(RectTransform), typeof(Image), typeof(Button));
                Make("Menu", null, null, 0, 0, typeof(MenuController));
                break;
            case "IntroMovie":
            case "GameOverMovie":
            case "TheEndMovie":
                Make("Main Camera", null, null, 0, 0, typeof(Camera));
                GameObject movie = Make("Movie", null, null, 0, 0, typeof(Renderer), typeof(MovieScript));
                movie.GetComponent<Renderer>().material.mainTexture = Engine.Movie(3);
                break;
            case "Town":
                Level();
                Way("Tavern", "TavernScene", -10, 0);
                Way("Swamp", "Swamp", 10, 0);
                Make("MeatTable", "MeatTable", null, -4, -3, typeof(BoxCollider2D));
                GameObject chicken = Make("Chicken", "Chicken", null, 4, -3, typeof(ChickenScript), typeof(Animator), typeof(BoxCollider2D));
                chicken.GetComponent<ChickenScript>().corpsePrefab = corpse;
                chicken.GetComponent<ChickenScript>().corpseSprite = Art("ChickenCorpse");
                Bubble(chicken, "Bawk!");
                Make("Sign", null, null, 2, 3, typeof(SpriteRenderer), typeof(ContextThoughtController))
                    .GetComponent<ContextThoughtController>().textToSay = "Swamp meat sells at the table.";
                Make("Barrel", null, null, -3, 3, typeof(SpriteRenderer), typeof(PropController));
                FloorScript floor = Make("Floor", null, null, 0, -6, typeof(SpriteRenderer), typeof(FloorScript)).GetComponent<FloorScript>();
                floor.variation1 = Art("Floor1");
                floor.variation2 = Art("Floor2");
                floor.variation3 = Art("Floor3");
                break;
            case "TavernScene":
                Level();
                Way("Town", "Town", 10, 0);
                Make("Bed", "Bed", null, 0, -4, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
                GameObject keeper = Make("ShopKeeper", "ShopKeeper", null, 6, 0, typeof(CircleCollider2D), typeof(ShopSounds));
                keeper.GetComponent<CircleCollider2D>().radius = 1;
                Bubble(keeper, "Buy something!");
                Make("HealthStand", "HealthUpgrade", null, -4, 4, typeof(BoxCollider2D));
                Make("AttackStand", "AttackUpgrade", null, 0, 4, typeof(BoxCollider2D));
                Make("SpeedStand", "SpeedUpgrade", null, 4, 4, typeof(BoxCollider2D));
                break;
            case "Swamp":
                Level();
                Way("Town", "Town", -10, 0);
                Way("SwampEast", "SwampEast", 10, 0);
                Way("Caves", "Caves", 0, 10);
                Enemy(1, "BLOATFLY", "EASY", -5, -6);
                Enemy(2, "GOBLIN", "MEDIUM", 5, -6);
                Treasure("GoldBag", 1, -3, 3);
                Treasure("Berry", 2, 3, 3);
                Treasure("RuneStone1", 3, -6, 3);
                GameObject stump = Make("Stump", null, null, 6, 4, typeof(BoxCollider2D), typeof(DestructiblePropController));
                stump.GetComponent<DestructiblePropController>().id = 3;
                Serialize(stump.GetComponent<DestructiblePropController>(), "requiredWeapon", PlayerController.WeaponType.AXE);
                Make("Wall", "Wall", null, 0, -9, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(30, 1);
                break;
            case "SwampEast":
                Level();
                Way("Swamp", "Swamp", -10, 0);
                Treasure("RuneStone2", 4, 4, 3).AddComponent<RuneStoneControl>();
                Make("OculaFriend", null, null, 8, 0, typeof(SpriteRenderer), typeof(OculaFriendScript));
                Enemy(1, "GOBLIN", "HARD", 0, -7);
                break;
            case "Caves":
                Level();
                Way("Swamp", "Swamp", 0, -10);
                Caves();
                break;
        }
    }

    private static void Caves()
    {
        CaveDoorController door = Make("CaveDoor", null, null, -6, 3, typeof(SpriteRenderer), typeof(CaveDoorController)).GetComponent<CaveDoorController>();
        door.EmptyClosed = Art("EmptyClosed");
        door.LeftRuneClosed = Art("LeftRuneClosed");
        door.RightRuneClosed = Art("RightRuneClosed");
        door.OpenDoor = Art("OpenDoor");
        GameObject room = Make("BossRoom", null, null, 15, 0, typeof(BossRoomController), typeof(Animation), typeof(BoxCollider2D));
        room.GetComponent<BossRoomController>().zoomPosition = 12;
        room.GetComponent<BoxCollider2D>().size = new Vector2(1, 20);
        Make("OculaRant", null, null, 25, 0, typeof(OculaRantController), typeof(Animation), typeof(BoxCollider2D))
            .GetComponent<BoxCollider2D>().size = new Vector2(1, 20);
        GameObject boss = Make("OculaTransformed (1)", null, null, 40, 0, typeof(BossController), typeof(Animator), typeof(BoxCollider2D));
        boss.GetComponent<BossController>().bulletPrefab = bullet;
        boss.GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
        GameObject cannon = Make("Cannon", null, boss, 40, 0);
        Make("CannonUp", null, cannon, 40, 0).transform.rotation = Quaternion.Euler(0, 0, 15);
        Make("CannonDown", null, cannon, 40, 0).transform.rotation = Quaternion.Euler(0, 0, -15);
        RockDropperController dropper = Make("RockDropper", null, null, 0, 8, typeof(RockDropperController)).GetComponent<RockDropperController>();
        dropper.rockPrefab = rock;
        dropper.rock1Sprite = Art("Rock1");
        dropper.rock2Sprite = Art("Rock2");
        dropper.rock3Sprite = Art("Rock3");
        GameObject canvas = GameObject.Find("Canvas");
        Bar("BossHealthBarBackground", canvas, 400);
        Bar("BossHealthBar", canvas, 400);
        Make("RunestoneGuardSpot", null, null, -6, -6);
        Enemy(4, "BLOATFLY", "BOSS", -5, -6);
    }

    /// <summary>What every level begins with, in this order.</summary>
    private static void Level()
    {
        GameControllerScript game = Make("GameController", "GameController", null, 0, 0, typeof(GameControllerScript)).GetComponent<GameControllerScript>();
        game.heartPrefab = heart;
        game.inventoryItemPrefab = icon;

        GameObject player = Make("Player", "Player", null, 0, 0, typeof(PlayerController), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator));
        PlayerController control = player.GetComponent<PlayerController>();
        control.speed = 3000;
        control.atkSpeed = 0.6f;
        control.rollSpeed = 5;
        control.maxHealth = 5;
        control.PANSPRITE = Art("Pan");
        control.SWORDSPRITE = Art("Sword");
        control.AXESPRITE = Art("Axe");
        control.SPEARSPRITE = Art("BroomSpear");
        control.attackAreaObject = Make("AttackArea", "PlayerAttackArea", player, -2, 1, typeof(BoxCollider2D), typeof(SpriteRenderer));
        player.GetComponent<Rigidbody2D>().drag = 10;
        BoxCollider2D feet = Make("HitBox", null, player, 0, 0, typeof(HitBoxScript), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        feet.offset = new Vector2(0, -0.4f);
        feet.size = new Vector2(0.8f, 0.2f);
        GameObject chatBox = Make("ChatBox", null, player, 0, 2, typeof(RectTransform));
        Make("ChatBubble", null, chatBox, 0, 2, typeof(RectTransform), typeof(Image));
        Make("PlayerChatText", null, chatBox, 0, 2, typeof(RectTransform), typeof(Text));
        Make("Main Camera", null, player, 0, 1.5f, typeof(Camera), typeof(CameraController)).GetComponent<CameraController>().playerTransform = player.transform;
        player.transform.Find("Main Camera").GetComponent<Camera>().orthographicSize = 8;

        GameObject canvas = Make("Canvas", null, null, 0, 0, typeof(RectTransform), typeof(Canvas), typeof(UIController));
        Make("HealthContainer", null, canvas, 0, 0, typeof(RectTransform));
        Make("GoldCount", null, canvas, 0, 0, typeof(RectTransform), typeof(Text));
        Make("DayCount", null, canvas, 0, 0, typeof(RectTransform), typeof(Text));
        Make("Timer", null, canvas, 0, 0, typeof(RectTransform), typeof(Text));
        Bar("StaminaBar", canvas, 200);
        Bar("WeaponCooldown", canvas, 100);
        Make("CameraOverlay", null, canvas, 0, 0, typeof(RectTransform), typeof(Image));
        Make("InventoryPanel_Prefab", null, canvas, 0, 0, typeof(RectTransform));
        Make("Rune1Marker", null, canvas, 0, 0, typeof(RectTransform), typeof(Image)).GetComponent<Image>().color = Color.black;
        Make("Rune2Marker", null, canvas, 0, 0, typeof(RectTransform), typeof(Image)).GetComponent<Image>().color = Color.black;
        GameObject shop = Make("Shop_Prefab", null, canvas, 0, 0, typeof(RectTransform));
        shop.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 0);
        for (int i = 1; i <= 7; i++)
        {
            Make("StoreButton" + i, null, shop, 0, 0, typeof(RectTransform), typeof(Image), typeof(Button));
            Make("ButtonText" + i, null, shop, 0, 0, typeof(RectTransform), typeof(Text));
            Make("StoreImage" + i, null, shop, 0, 0, typeof(RectTransform), typeof(Image));
        }

        foreach (string sound in sounds) Make("Sound_" + sound, null, null, 0, 0, typeof(AudioSource));
        Make("PlayerSpawn", null, null, 0, 0);
    }

    private static void MakePrefabs()
    {
        heart = Prefab(Make("Heart", "HealthPoint", null, 0, 0, typeof(RectTransform), typeof(Image)));
        icon = Prefab(Make("InventoryIcon", "InventoryIcon", null, 0, 0, typeof(RectTransform), typeof(Image)));
        bullet = Prefab(Make("Bullet", null, null, 0, 0, typeof(BulletScript), typeof(Rigidbody2D), typeof(BoxCollider2D)));
        bullet.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        rock = Prefab(Make("Rock", null, null, 0, 0, typeof(SpriteRenderer), typeof(BulletScript), typeof(Rigidbody2D), typeof(BoxCollider2D)));
        meat = Prefab(Make("Meat", "Meat", null, 0, 0, typeof(MeatScript), typeof(SpriteRenderer), typeof(BoxCollider2D)));
        meat.GetComponent<MeatScript>().badSprite = Art("BadMeat");
        meat.GetComponent<MeatScript>().goodSprite = Art("GoodMeat");
        meat.GetComponent<MeatScript>().greatSprite = Art("GreatMeat");
        corpse = Prefab(Make("Corpse", "Corpse", null, 0, 0, typeof(CorpseScript), typeof(SpriteRenderer), typeof(CircleCollider2D)));
        corpse.GetComponent<CorpseScript>().meatPrefab = meat;
    }

    private static GameObject Prefab(GameObject prefab)
    {
        prefab.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefab);
        return prefab;
    }

    /// <summary>The entrance from a neighbouring level at (x, y), and beyond it the exit to it.</summary>
    private static void Way(string from, string scene, float x, float y)
    {
        Make("Entrance_From" + from, null, null, x, y);
        GameObject exit = Make("ExitTo" + scene, null, null, x * 1.4f, y * 1.4f, typeof(SceneTransition), typeof(BoxCollider2D));
        exit.GetComponent<SceneTransition>().goToScene = scene;
        exit.GetComponent<BoxCollider2D>().size = x != 0 ? new Vector2(1, 20) : new Vector2(20, 1);
    }

    private static void Enemy(int id, string creature, string monster, float x, float y)
    {
        GameObject enemy = Make(monster + creature, null, null, x, y, typeof(EnemyController), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator));
        EnemyController control = enemy.GetComponent<EnemyController>();
        control.id = id;
        control.bulletPrefab = bullet;
        control.corpsePrefab = corpse;
        control.corpseSprite = Art(creature + "Corpse");
        control.distanceToDetect = 3;
        Serialize(control, "creatureType", Enum.Parse<EnemyController.CreatureType>(creature));
        Serialize(control, "monsterType", Enum.Parse<EnemyController.MonsterType>(monster));
        GameObject bar = Make("HealthBar", null, enemy, x, y + 1, typeof(RectTransform));
        Make("Background", null, bar, x, y + 1, typeof(RectTransform), typeof(Image));
        Bar("Fill", bar, 1);
    }

    private static GameObject Treasure(string tag, int id, float x, float y)
    {
        GameObject treasure = Make(tag, tag, null, x, y, typeof(TreasureController), typeof(BoxCollider2D));
        treasure.GetComponent<TreasureController>().id = id;
        return treasure;
    }

    /// <summary>A speech bubble: ChatBubbleController, then an Image and a Text as its children.</summary>
    private static void Bubble(GameObject speaker, string line)
    {
        Vector3 at = speaker.transform.position;
        GameObject bubble = Make("Bubble", null, speaker, at.x, at.y + 1.5f, typeof(RectTransform), typeof(ChatBubbleController));
        Make("BubbleImage", null, bubble, at.x, at.y + 1.5f, typeof(RectTransform), typeof(Image));
        Make("BubbleText", null, bubble, at.x, at.y + 1.5f, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = line;
    }

    private static void Bar(string name, GameObject parent, float width)
    {
        Make(name, null, parent, 0, 0, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(width, 10);
    }

    private static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>Sets a private [SerializeField] field by its name, as the loader does.</summary>
    private static void Serialize(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    public static GameObject Make(string name, string tag, GameObject parent, float x, float y, params Type[] components)
    {
        GameObject made = new GameObject(name, components);
        if (tag != null) made.tag = tag;
        if (parent != null) made.transform.SetParent(parent.transform);
        made.transform.position = new Vector3(x, y, 0);
        if (made.GetComponent<Text>() != null) texts.Add(made.GetComponent<Text>());
        return made;
    }
}
