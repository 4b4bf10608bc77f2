/*
 * Builds in code what the game scripts expect to find in scenes and assets. Start resets the
 * engine and names the physics layers. It then runs Prefabs with Engine.CreatingPrefabs set, which
 * registers heroes, enemies, bosses, rooms, UI panels and items in Resources by path. Next it
 * registers one builder per scene name with SceneManager and loads the requested scene. Small
 * helpers such as Obj, UI, With, Box and Btn make each object, and the scene builders wire buttons
 * to script methods. Two tables are shared: poolPrefabs, made in Assets and handed to each room's
 * PlayPool, and menu, which places the main menu buttons and sizes the guide's targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What Unity's scenes, prefabs and assets would hold, built in code: only the objects, children,
/// components and field values the scripts use. Art and sound are blank placeholders.
/// </summary>
public static class World
{
    /// <summary>
    /// Hero names in index order. The index is shared with heroTypes, the 11 hero icons and the 11
    /// FigureUI toggles, and each name becomes a prefab path under "Player/".
    /// </summary>
    public static readonly string[] Heroes = { "Xiaobu", "Dali", "Yida", "Diaochan", "Gali", "Yifei", "Xiaoxian", "Haitang", "Zhanbo", "Shenqi", "Youyou" };
    /// <summary>
    /// For each hero, the script type of its first ball, or null for no ball (Xiaobu). In
    /// HeroPrefabs the type also decides the ball's gravity.
    /// </summary>
    static readonly Type[] heroTypes = { null, typeof(Excavator), typeof(PlayerBall), typeof(PlayerBall), typeof(GaliSkOne), typeof(YifeiSkThree), typeof(XiaoxianBall), typeof(GaliSkTwo), typeof(PlayerBall), typeof(XiaoxianBall), typeof(PlayerBall) };
    /// <summary>
    /// Minion scripts. Index i becomes the prefab "Enemy/enemy" + i, so enemy7 is the computer and
    /// enemy8 the ghost.
    /// </summary>
    static readonly Type[] minions = { typeof(EnemyDumplings), typeof(EnemyPillow), typeof(EnemyPen), typeof(EnemyShoes), typeof(EnemyPumpkin), typeof(EnemyBoomPepper), typeof(EnemyBeer), typeof(EnemyComputer), typeof(EnemyGhost) };
    /// <summary>
    /// Pool prefabs indexed by pool number. Assets fills the array, and each room scene hands it to
    /// its PlayPool.
    /// </summary>
    static GameObject[] poolPrefabs;
    /// <summary>The main menu's buttons in MainUI's order: centre and size on a 1920x1080 canvas.</summary>
    static readonly (string name, float x, float y, float w, float h)[] menu =
    {
        ("SetButton", 880, 480, 100, 100), ("ActiveButton", 760, 480, 100, 100), ("RankingButton", 640, 480, 100, 100),
        ("MarketButton", -860, 300, 140, 120), ("FigureButton", -860, 20, 140, 120), ("DrinkButton", -860, 160, 140, 120),
        ("TreasureButton", -860, -260, 140, 120), ("TaskButton", -860, -400, 140, 120), ("ChooseButton", 600, -380, 240, 160),
        ("UnilimitedButton", 300, -380, 240, 160), ("TrainButton", 0, -380, 240, 160), ("ChallengeButton", -300, -380, 240, 160),
        ("BagButton", -860, -120, 140, 120),
    };
    public const int Ground = 8, PlayerBody = 9, EnemyBody = 10, PropLayer = 11, Floor = 12, Trap = 13, Wall = 15;

    /// <summary>Resets the engine, fills the layer table, registers scenes and prefabs and loads the first scene.</summary>
    public static void Start(string scene = "Open")
    {
        Engine.Reset();
        string[] layers = LayerMask.names;
        // Clears every layer name; only the layers named below get names back.
        Array.Clear(layers);
        layers[0] = "Default"; layers[Ground] = "Ground"; layers[PlayerBody] = "PlayerBody"; layers[EnemyBody] = "EnemyBody";
        layers[PropLayer] = "Prop"; layers[Floor] = "Floor"; layers[Trap] = "Trap"; layers[Wall] = "Wall";
        // A hero on the Default layer drops through platforms, but not through the floor under them.
        Physics2D.IgnoreLayerCollision(0, Ground);
        // The flag is set only while prefabs and assets are built, and it is cleared before any
        // scene builder is registered or run.
        Engine.CreatingPrefabs = true;
        Prefabs();
        Engine.CreatingPrefabs = false;
        // Builders run when their scene is loaded by name. "Room" and "Train" build the same
        // endless-mode room, and only "Level" builds its speech UI active.
        SceneManager.Register("Open", OpenScene0);
        SceneManager.Register("OpenScene", OpenScene);
        SceneManager.Register("MainScene", MainScene);
        SceneManager.Register("Level", () => RoomScene(typeof(LevelManager), true));
        SceneManager.Register("Room", () => RoomScene(typeof(UnilimitedManager), false));
        SceneManager.Register("Train", () => RoomScene(typeof(UnilimitedManager), false));
        SceneManager.Register("Challenge", () => RoomScene(typeof(ChallengeManager), false));
        SceneManager.Register("Samples", SamplesScene);
        // Loads the scene the caller named, then runs one frame before the first command is read.
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    // ---- builders ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        // The parent does not keep world position, so x and y are local to the parent. The active
        // state is set last.
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }
    static GameObject UI(string name, Transform parent, bool active = true)
    {
        // A UI object gets a RectTransform from the start and keeps its default position.
        var g = new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }
    /// <summary>
    /// Adds the component, lets the caller set it at once, and returns the component so further
    /// calls can chain from it.
    /// </summary>
    static T With<T>(this GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }
    static Text Label(string name, Transform parent, string text = "") => UI(name, parent).With<Text>(t => t.text = text);
    static Button Btn(string name, Transform parent, Action onClick = null)
    {
        // Each button gets an Image before its Button. The optional action is wrapped as a runtime
        // listener.
        GameObject g = UI(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }
    static Toggle Tog(string name, Transform parent) => UI(name, parent).With<Toggle>();
    /// <summary>Toggles "Toggle0".. in one group under parent, each wired as the inspector would.</summary>
    static Toggle[] Radio(Transform parent, int n, Action<Toggle, int> wire)
    {
        // The group goes on the parent, so the toggles under it exclude each other. wire receives
        // each toggle with its index.
        ToggleGroup group = parent.gameObject.With<ToggleGroup>();
        return Enumerable.Range(0, n).Select(i => { Toggle tog = Tog("Toggle" + i, parent); tog.group = group; wire(tog, i); return tog; }).ToArray();
    }
    /// <summary>
    /// ox and oy shift the box from the object's centre. Hero and boss attack boxes use ox = 1 to
    /// reach ahead of the body.
    /// </summary>
    static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false, float ox = 0, float oy = 0) =>
        g.With<BoxCollider2D>(c => { c.size = new Vector2(w, h); c.isTrigger = trigger; c.offset = new Vector2(ox, oy); });
    static Rigidbody2D Body(GameObject g, float gravity = 1) => g.With<Rigidbody2D>(r => r.gravityScale = gravity);
    static SpriteRenderer Sprite(GameObject g) => g.With<SpriteRenderer>(s => s.sprite = Blank("sprite"));
    static Sprite Blank(string name) => new Sprite { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };
    /// <summary>
    /// Makes clips named name0 to name(n-1); for example, Clips("bg", 3) gives bg0, bg1 and bg2.
    /// </summary>
    static List<AudioClip> Clips(string name, int n) => Enumerable.Range(0, n).Select(i => Clip(name + i)).ToList();
    static GameObject Prefab(string path, GameObject g) { Resources.Register(path, g); return g; }

    /// <summary>A UI panel prefab: Animator, UIBind with uiObjs in the order the script indexes them, and the panel script.</summary>
    static GameObject Panel<T>(string path, Func<Transform, GameObject[]> children, Action<T, Transform> set = null) where T : Component
    {
        // The object is named after the last path part: "Room/VictoryPanel" becomes VictoryPanel
        // and is registered as "UI/Room/VictoryPanel".
        GameObject g = UI(path.Split('/').Last(), null);
        g.AddComponent<Animator>();
        UIBind bind = g.AddComponent<UIBind>();
        bind.objs = new List<Object>();
        // children runs before the panel script is added, so components it puts on the root come
        // before the script. set runs afterwards, so objects it builds are not in uiObjs.
        bind.uiObjs = children(g.transform).ToList();
        set?.Invoke(g.AddComponent<T>(), g.transform);
        return Prefab("UI/" + path, g);
    }

    // ---- prefabs and assets ----

    static void Prefabs()
    {
        Assets();
        HeroPrefabs();
        Enemies();
        Bosses();
        Rooms();
        Panels();
        Items();
    }

    static GameObject Particle(int pool)
    {
        // Only pool 1 gets a child with a TextMesh.
        GameObject g = Obj("particle" + pool);
        g.With<global::Particle>(p => p.poolNum = pool);
        if (pool == 1) Obj("text", g.transform).AddComponent<TextMesh>();
        return g;
    }

    static GameObject BoomPrefab(string path, float radius)
    {
        // The name is the part after the first '/', so "Particel/Boom" gives Boom. The trigger
        // circle's radius sets the blast area: 1.5 for Boom and 3 for BigBoom.
        GameObject g = Obj(path.Split('/')[1]);
        g.With<CircleCollider2D>(c => { c.radius = radius; c.isTrigger = true; });
        g.With<Boom>(b => b.boom = Clip("boom"));
        return Prefab(path, g);
    }

    static void Assets()
    {
        BoomPrefab("Particel/Boom", 1.5f);
        BoomPrefab("Particel/BigBoom", 3);
        // Slot 0 is null so that poolPrefabs[n] carries poolNum n for n from 1 to 4.
        poolPrefabs = new[] { null, Particle(1), Particle(2), Particle(3), Particle(4) };
        ManagerVars vars = ScriptableObject.CreateInstance<ManagerVars>();
        vars.Particle.Add(Obj("dizzy"));
        string[] tags = { "Gold", "Soda", "Drug", "Pill", "Gold2", "Gear" };
        // Six pickups, each tagged with its own name and placed on the Prop layer. A 0.5 solid box
        // rests on the ground while a 0.4 trigger circle detects overlaps.
        foreach (string tag in tags)
        {
            GameObject prop = Obj(tag);
            prop.tag = tag;
            prop.layer = PropLayer;
            Body(prop);
            Box(prop, 0.5f, 0.5f);
            prop.With<CircleCollider2D>(c => { c.radius = 0.4f; c.isTrigger = true; });
            Sprite(prop);
            vars.Prop.Add(prop);
        }
        // The counts are 5 drinks, 6 treasure icons (one per object from Treasures), 3 icons, 11
        // hero icons, 3 background tracks, and 7 groups of 18 sounds named sound{group}_{n}.
        for (int i = 0; i < 5; i++) vars.drink.Add(Blank("drink" + i));
        for (int i = 0; i < 6; i++) vars.TreasureIcon.Add(Blank("treasure" + i));
        for (int i = 0; i < 3; i++) vars.spriteIcon.Add(Blank("icon" + i));
        for (int i = 0; i < 11; i++) vars.player_icon.Add(Blank("player" + i));
        vars.bgAudio = Clips("bg", 3);
        for (int i = 0; i < 7; i++) vars.audioGroups.Add(Clips("sound" + i + "_", 18));
        vars.Treasure = Treasures();
        Resources.Register("ManagerVarsContainer", vars);
    }

    static List<GameObject> Treasures()
    {
        // Only the phone refers to the pig; the pig is not in the returned list.
        GameObject pig = Obj("pig");
        Body(pig);
        Box(pig, 0.8f, 0.8f, true);
        pig.AddComponent<PlayerBall>();
        GameObject phone = Obj("Phone");
        phone.With<Phone>(p => p.Pig = pig);
        GameObject chair = Obj("Chair");
        chair.AddComponent<Animator>();
        Box(chair, 3, 2, true);
        chair.AddComponent<Chair>();
        GameObject sugar = Obj("Sugar");
        Body(sugar);
        Box(sugar, 0.6f, 0.6f);
        // Sugar carries both a 0.6 solid box and a 0.8 trigger box on the same object.
        Box(sugar, 0.8f, 0.8f, true);
        sugar.AddComponent<PlayerAttackFather>();
        sugar.AddComponent<Sugar>();
        GameObject sugar2 = Obj("sugar2", sugar.transform);
        Box(sugar2, 0.6f, 0.6f);
        Sprite(sugar2);
        sugar2.With<Sugar2>(s => s.sprite = Blank("sugar"));
        GameObject star = Obj("LuckyStar");
        star.With<CircleCollider2D>(c => { c.radius = 2; c.isTrigger = true; });
        star.AddComponent<LuckyStar>();
        GameObject wand = Obj("Magicwand");
        wand.AddComponent<Magicwand>();
        GameObject cake = Obj("Pancake");
        cake.AddComponent<Pancake>();
        return new List<GameObject> { phone, chair, sugar, star, wand, cake };
    }

    /// <summary>
    /// A gravity below zero, which is the default, adds no Rigidbody2D. Zero or more adds one with
    /// that gravity scale. The trigger box is w wide and w high.
    /// </summary>
    static GameObject Ball(string name, Type type, float gravity = -1, float w = 0.6f)
    {
        GameObject g = Obj(name);
        if (gravity >= 0) Body(g, gravity);
        Box(g, w, w, true);
        g.AddComponent(type);
        return g;
    }

    static void HeroPrefabs()
    {
        // One shadow object serves every hero, and only Shenqi's pool refers to it.
        GameObject shadow = Obj("shadow");
        Sprite(shadow);
        for (int h = 0; h < Heroes.Length; h++)
        {
            GameObject g = Obj(Heroes[h]);
            g.tag = "Player";
            g.layer = PlayerBody;
            Body(g, 0);
            g.With<CapsuleCollider2D>(c => c.size = new Vector2(0.8f, 2));
            Obj("armature", g.transform).AddComponent<UnityArmatureComponent>();
            Obj("effect", g.transform, active: false);
            foreach (string coll in new[] { "attackColl", "skillOneColl", "skillTwoColl", "skillThreeColl" })
                Box(Obj(coll, g.transform), coll == "attackColl" ? 2 : 4, 2, true, 1).enabled = false;
            Obj("skonePoint", g.transform, 1);
            Obj("CastPoint", g.transform, 0, -1);
            Obj("left", g.transform, -0.5f);
            Obj("right", g.transform, 0.5f);
            var balls = new List<GameObject>();
            // The gravity comes from the type. PlayerBall and Excavator get no body (-1),
            // GaliSkOne and YifeiSkThree get a body with gravity 0, and the rest get gravity 1. So
            // Gali's first ball floats while Haitang's GaliSkTwo ball falls.
            if (heroTypes[h] != null) balls.Add(Ball(Heroes[h] + "Ball", heroTypes[h], heroTypes[h] == typeof(PlayerBall) || heroTypes[h] == typeof(Excavator) ? -1 : heroTypes[h] == typeof(GaliSkOne) || heroTypes[h] == typeof(YifeiSkThree) ? 0 : 1));
            // Extra balls are appended after the type's ball, and their order is the index order
            // of PlayerMaterial.PlayerBall.
            switch (Heroes[h])
            {
                case "Dali":
                    balls[0].transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    balls[0].GetComponent<Excavator>().au = Clip("excavator");
                    // Driven along y -0.8, its box reaches the bodies standing on the floor.
                    balls[0].GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
                    break;
                case "Yida": balls.Add(Ball("YidaBall2", typeof(PlayerBall))); break;
                case "Gali":
                    balls.Add(Ball("GaliBall2", typeof(GaliSkTwo), 1));
                    break;
                // Only Xiaoxian's third skill box gets a script, with dizzyTime 2.
                case "Xiaoxian": g.transform.Find("skillThreeColl").gameObject.With<XiaoxianSkThree>(x => x.dizzyTime = 2); break;
                case "Zhanbo":
                    GameObject back = Ball("ZhanboBall2", typeof(PlayerBall));
                    // The turning trigger is a child of the back ball.
                    Box(Obj("turn", back.transform), 0.6f, 0.6f, true).gameObject.AddComponent<ZhanboSkTwo>();
                    // The mountain is reached only through the rock's field and is not in the ball
                    // list.
                    GameObject mountain = Obj("Mountion");
                    mountain.layer = Ground;
                    Body(mountain);
                    Box(mountain, 4, 1.4f, true);
                    Box(Obj("body", mountain.transform), 4, 1.4f, true);
                    mountain.AddComponent<Mountion>();
                    GameObject rock = Ball("ZhanboBall3", typeof(ZhanboSkThree), 1);
                    rock.GetComponent<ZhanboSkThree>().mountion = mountain;
                    balls.Add(back);
                    balls.Add(rock);
                    break;
                case "Shenqi": g.With<ShenqiPool>(p => p.shadowPrefab = shadow); break;
                case "Youyou":
                    GameObject decoy = Obj("YouyouDecoy");
                    decoy.AddComponent<YouyouSkOne>();
                    balls.Add(decoy);
                    // Youyou's list ends up as: the PlayerBall object named YouyouBall, the decoy,
                    // then a second object also named YouyouBall that carries the YouyouBall
                    // script.
                    balls.Add(Ball("YouyouBall", typeof(YouyouBall), 1));
                    break;
            }
            foreach (GameObject b in balls)
                if (b.GetComponent<GaliSkTwo>() is GaliSkTwo two) { two.spriteRenderer = Sprite(b); two.sprite = new[] { Blank("gali") }; }
            // The setter runs immediately, so h is still this hero's index when the clip names are
            // built.
            g.With<PlayerMaterial>(m =>
            {
                m.SkillThreeBG = Blank("bg");
                m.skIcon = new[] { Blank("sk1"), Blank("sk2"), Blank("sk3") };
                m.skillAC = Clips(Heroes[h] + "skill", 4);
                m.speakAC = Clips(Heroes[h] + "speak", 2);
                m.PlayerBall = balls;
            });
            Prefab("Player/" + Heroes[h], g);
        }
    }

    /// <summary>
    /// Shared by every enemy and boss: the given tag, the EnemyBody layer, a body with the given
    /// gravity, a solid 1 by 1.6 box and an armature child.
    /// </summary>
    static GameObject EnemyBase(string name, string tag, Type type, float gravity)
    {
        GameObject g = Obj(name);
        g.tag = tag;
        g.layer = EnemyBody;
        Body(g, gravity);
        Box(g, 1, 1.6f);
        Obj("armature", g.transform).AddComponent<UnityArmatureComponent>();
        return g;
    }

    // A shot its script moves still carries a body (gravity 0), so it meets the floor as in Unity.
    static GameObject EnemyBall(string name, Type type, float gravity = 0)
    {
        GameObject g = Ball(name, type, gravity);
        Sprite(g);
        return g;
    }

    static void Enemies()
    {
        for (int i = 0; i < minions.Length; i++)
        {
            // Only the ghost has gravity 0.
            GameObject g = EnemyBase("enemy" + i, "Enemy", minions[i], minions[i] == typeof(EnemyGhost) ? 0 : 1);
            GameObject attack = Obj("attack", g.transform);
            // The attack area starts disabled, is 2 wide and is shifted 0.8 forward.
            attack.With<PolygonCollider2D>(c => { c.size = new Vector2(2, 1.6f); c.offset = new Vector2(0.8f, 0); c.isTrigger = true; c.enabled = false; });
            attack.AddComponent<EnemyAttack>();
            // The hp bar starts hidden, 1 above the body.
            GameObject hp = Obj("hp", g.transform, 0, 1, false);
            Transform point = Obj("point", g.transform, 0.5f, 0.5f).transform;
            var enemy = (EnemyFather)g.AddComponent(minions[i]);
            enemy.moveSpeed = 2;
            enemy.sliderHp = hp;
            // The beer's lobbed shot lives past its 2 s flight.
            if (enemy is EnemyBeer beer) { beer.point = point; enemy.enemyBall = EnemyBall("beerBall", typeof(BeerBall)); enemy.enemyBall.GetComponent<BeerBall>().liveTime = 3; }
            // The computer's shot falls with gravity 1, while the ghost's keeps gravity 0.
            if (enemy is EnemyComputer) enemy.enemyBall = EnemyBall("computerBall", typeof(RigibodyEnemyBall), 1);
            if (enemy is EnemyGhost) enemy.enemyBall = EnemyBall("ghostBall", typeof(PointEnemyBall));
            if (enemy is EnemyBoomPepper pepper) pepper.au = Clip("pepper");
            Prefab("Enemy/enemy" + i, g);
        }
    }

    /// <summary>
    /// A disabled 3 by 2 trigger shifted 1 ahead, carrying the BossAttack script.
    /// </summary>
    static GameObject BossAttackChild(GameObject boss, string name)
    {
        GameObject a = Obj(name, boss.transform);
        Box(a, 3, 2, true, 1).enabled = false;
        a.AddComponent<BossAttack>();
        return a;
    }

    static void Bosses()
    {
        var types = new Dictionary<string, Type> { ["PepperKing"] = typeof(BossPepperKing), ["VirusKing"] = typeof(BossVirusKing), ["ToothbrushKing"] = typeof(BossToothbrushKing), ["Tiger"] = typeof(BossTiger), ["Mouse"] = typeof(BossMouse), ["Qiye"] = typeof(NPCqiye) };
        foreach (var pair in types)
        {
            // Bosses are tagged "Boss" rather than "Enemy", and only VirusKing has gravity 0.
            GameObject g = EnemyBase(pair.Key, "Boss", pair.Value, pair.Key == "VirusKing" ? 0 : 1);
            BossAttackChild(g, "attack");
            // Only Tiger gets a second attack area.
            if (pair.Key == "Tiger") BossAttackChild(g, "attack2");
            var boss = (BossFather)g.AddComponent(pair.Value);
            boss.moveSpeed = 3;
            switch (boss)
            {
                case BossPepperKing _:
                    // Peppers keep gravity 0; red envelopes fall slowly with gravity 0.2.
                    boss.bossBall.Add(EnemyBall("pepper", typeof(Pepper), 0));
                    boss.bossBall.Add(EnemyBall("redEnvelope", typeof(Redenvelopes), 0.2f));
                    break;
                case BossVirusKing _:
                    // The virus shot is built by hand with a polygon trigger and a gravity-0 body
                    // instead of the usual trigger box.
                    GameObject shot = Obj("virusBall");
                    shot.With<PolygonCollider2D>(c => { c.size = new Vector2(0.5f, 0.5f); c.isTrigger = true; });
                    Sprite(shot);
                    Body(shot, 0);
                    shot.AddComponent<ShotgunEnemyBall>();
                    boss.bossBall.Add(shot);
                    break;
                case BossToothbrushKing _:
                    boss.bossBall.Add(EnemyBall("bubble", typeof(PaoPao)));
                    boss.bossBall[0].GetComponent<PaoPao>().image = new[] { Blank("bubble") };
                    break;
                case BossMouse mouse:
                    // Both effects start hidden under the boss.
                    mouse.partic_fly = Obj("fly", g.transform, active: false);
                    mouse.partic_attack = Obj("calling", g.transform, active: false);
                    GameObject small = EnemyBall("smollMouse", typeof(SmollMouse));
                    small.GetComponent<SmollMouse>().speed = 0.1f;
                    small.GetComponent<SmollMouse>().partic = Obj("partic", small.transform);
                    mouse.smollMouse = small;
                    break;
                case NPCqiye qiye:
                    // Qiye's fire starts from a point 1 ahead and 0.5 up.
                    qiye.point = Obj("point", g.transform, 1, 0.5f).transform;
                    qiye.bossBall.Add(EnemyBall("fire", typeof(QiyeFire)));
                    qiye.SpeakAC = Clips("qiyeSpeak", 2).ToArray();
                    qiye.AttackAC = Clips("qiyeAttack", 2).ToArray();
                    break;
            }
            Prefab("Boss/" + pair.Key, g);
        }
    }

    /// <summary>
    /// Solid pieces have non-trigger boxes, and the tag defaults to Ground.
    /// </summary>
    static GameObject Solid(string name, Transform parent, float x, float y, float w, float h, int layer, string tag = "Ground")
    {
        GameObject g = Obj(name, parent, x, y);
        g.layer = layer;
        g.tag = tag;
        Box(g, w, h);
        return g;
    }

    /// <summary>
    /// Trap areas are triggers on the Trap layer and keep the default tag.
    /// </summary>
    static GameObject Trigger(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject g = Obj(name, parent, x, y);
        g.layer = Trap;
        Box(g, w, h, true);
        return g;
    }

    static void Rooms()
    {
        // Builds rooms 0 to 6 and room 10, each registered as "Room/room" + n.
        foreach (int n in new[] { 0, 1, 2, 3, 4, 5, 6, 10 })
        {
            Transform room = Obj("room" + n).transform;
            // The ground spans y -1 to 0. The floor sits 0.1 lower and spans -1.1 to -0.1, so it
            // sits just under the ground.
            Solid("ground", room, 0, -0.5f, 60, 1, Ground);
            Solid("floor", room, 0, -0.6f, 60, 1, Floor);
            // Bodies up to 2 tall fit under the platform; a double jump reaches its top.
            Solid("platform", room, 10, 3.25f, 6, 0.5f, Ground);
            // The walls' inner faces are at x -14.5 and 14.5, exactly where the 29-wide ceiling (y
            // 14 to 15) ends.
            Solid("wallLeft", room, -15, 5, 1, 20, Wall, "Wall");
            Solid("wallRight", room, 15, 5, 1, 20, Wall, "Wall");
            Solid("ceiling", room, 0, 14.5f, 29, 1, Wall, "Wall");
            // The player starts at (0, 1), 1 above the ground's top.
            Obj("playerPoint", room, 0, 1);
            Transform em = Obj("EnemyManager", room).transform;
            Obj("point1", em, -8, 1.5f);
            Obj("point2", em, 8, 1.5f);
            // point3 stands 1 above the platform's top, which is at 3.5.
            Obj("point3", em, 10, 4.5f);
            // Rooms 1 to 5 each add one trap; rooms 0, 6 and 10 have none.
            switch (n)
            {
                case 1: Trigger("Boom", room, 3, 0.5f, 2, 2).With<Boom>(b => b.hurt = 20); break;
                case 2: Trigger("Dian", room, -6, 0.5f, 2, 2).AddComponent<Animator>().gameObject.AddComponent<Dian>(); break;
                case 3: Trigger("DeleteBlue", room, -3, 0.5f, 2, 2).With<DeleteBlue>(d => d.deleteBlue = 20); break;
                case 4:
                    // The totem starts at y 8 with a body, so it falls toward the ground.
                    GameObject totem = Obj("Totem", room, 2, 8);
                    totem.layer = Trap;
                    Body(totem);
                    totem.With<CircleCollider2D>(c => { c.radius = 0.5f; c.isTrigger = true; });
                    totem.AddComponent<Totem>();
                    break;
                case 5: Trigger("Wind", room, -6, 1, 2, 4).AddComponent<Wind>(); break;
            }
            Prefab("Room/room" + n, room.gameObject);
        }
    }

    static void Panels()
    {
        Panel<SetPanelUI>("SetPanelUI", t => new[] { Btn("close", t).gameObject, Btn("reset", t).gameObject, Btn("save", t).gameObject, UI("audio", t).With<Slider>().gameObject, UI("music", t).With<Slider>().gameObject });
        // Filled by the ActiveUI setter, which Panel runs before it returns, so they are set by
        // the time of the AddRange below.
        GameObject active = null, sign = null, question = null;
        GameObject activeUI = Panel<ActiveUI>("ActiveUI", t => new[] { Tog("activeToggle", t).gameObject, Tog("signToggle", t).gameObject, Tog("questionToggle", t).gameObject, Btn("close", t).gameObject }, (a, t) =>
        {
            active = UI("activePage", t);
            // The sign and question pages start hidden; only the activity page shows.
            sign = UI("signPage", t, false);
            Label("goldText", sign.transform);
            Label("Text", Btn("signButton", sign.transform).transform);
            sign.AddComponent<SignPanelUI>();
            question = UI("questionPage", t, false);
        });
        // objs holds the three pages in the same order as the three toggles in uiObjs.
        activeUI.GetComponent<UIBind>().objs.AddRange(new Object[] { active, sign, question });
        // The lucky text sits in a turntable panel outside uiObjs, and the wheel starts hidden.
        Panel<MarketUI>("MarketUI", t => { Label("luckyText", UI("turntablePanel", t).transform); return new[] { Btn("close", t).gameObject, UI("wheel", t, false).With<Image>().gameObject }; });
        Panel<FigureUI>("FigureUI", t => new[] { Btn("close", t).gameObject }, (f, t) =>
        {
            Transform info = UI("informationPanel", t).transform;
            UI("playerImage", info).AddComponent<Image>();
            Label("infoText", info);
            Label("dataText", info);
            // Eleven toggles, one per hero. Each calls FigurePlayer with its index as a persistent
            // listener, the way the inspector stores it.
            f.btn_choose = Radio(t, 11, (tog, i) => UnityEventTools.AddIntPersistentListener(tog.onValueChanged, f.FigurePlayer, i));
        });
        Panel<DrinkUI>("DrinkUI", t => new[] { Btn("close", t).gameObject }, (d, t) => { d.drinkText = Label("drinkText", t); d.drinkImage = UI("drinkImage", t).With<Image>(); });
        Panel<TreasureUI>("TreasureUI", t => new[] { Btn("close", t).gameObject }, (u, t) =>
        {
            Label("TreasureInformationText", UI("informationPanel", t).transform);
            // Toggle0 calls NullButtonClick; Toggle1 to Toggle6 call ButtonClick with 0 to 5, so
            // Toggle3 calls ButtonClick(2).
            u.btn = Radio(t, 7, (tog, i) =>
            {
                if (i == 0) UnityEventTools.AddVoidPersistentListener(tog.onValueChanged, u.NullButtonClick);
                else UnityEventTools.AddIntPersistentListener(tog.onValueChanged, u.ButtonClick, i - 1);
            });
        });
        Panel<TaskUI>("TaskUI", t => new[] { Btn("close", t).gameObject }, (u, t) =>
        {
            u.taskText = Label("taskText", t);
            u.acceptBtn = Btn("acceptButton", t);
            // AcceptTask is wired to the accept button as a persistent listener.
            UnityEventTools.AddVoidPersistentListener(u.acceptBtn.onClick, u.AcceptTask);
            u.acceptBtnText = Label("Text", u.acceptBtn.transform);
        });
        Panel<ChooseUI>("ChooseUI", t => new[] { Btn("close", t).gameObject });
        Panel<UnilimitedUI>("UnilimitedUI", t => new[] { Btn("close", t).gameObject, Btn("easy", t).gameObject, Btn("hell", t).gameObject, Btn("extreme", t).gameObject, Label("info", t).gameObject });
        // ChallengeUI's level selector is a legacy Dropdown, which the choose command tries first.
        Panel<ChallengeUI>("ChallengeUI", t => new[] { Btn("close", t).gameObject, UI("level", t).With<Dropdown>().gameObject, Btn("start", t).gameObject, Label("npcText", t).gameObject, Tog("npc", t).gameObject, Label("dropText", t).gameObject });
        // The bag slot template is not registered; it reaches BagManager only through slotPrefab.
        GameObject slot = UI("slot", null);
        slot.AddComponent<Image>();
        slot.AddComponent<Button>();
        Panel<BagUI>("BagUI", t =>
        {
            Transform grid = UI("Grid", t).transform;
            // Because it is added inside children, BagManager comes before BagUI on the panel
            // root.
            t.gameObject.With<BagManager>(m => { m.slotGrid = grid; m.slotPrefab = slot; });
            return new[] { Btn("close", t).gameObject, Label("itemInfo", UI("infoPanel", t).transform).gameObject, Btn("equip", t).gameObject, Btn("upgrade", t).gameObject, UI("armor", t).With<Image>().gameObject, UI("weapon", t).With<Image>().gameObject };
        });
        Panel<RankingUI>("RankingUI", t => { Label("UnilimiteText", t); return new[] { Btn("close", t).gameObject, UI("Content", t) }; });
        Panel<VictoryPanel>("Room/VictoryPanel", t => new[] { Label("result", t).gameObject, Btn("back", t).gameObject, Btn("next", t).gameObject });
        // Each buff button carries a Text child, and the again button follows the three buffs. The
        // panel root also gets NotTimeScale.
        Panel<BuffPanel>("Room/BuffPanel", t => new[] { "buff1", "buff2", "buff3" }.Select(b => { Button x = Btn(b, t); Label("Text", x.transform); return x.gameObject; }).Append(Btn("again", t).gameObject).ToArray(),
            (b, t) => t.gameObject.AddComponent<NotTimeScale>());

        GameObject guide = UI("GuidePanel", null);
        // Each step's target covers the menu buttons its line speaks of; the first and last cover the middle.
        string[][] stepButtons = { new string[0], new[] { "TrainButton" }, new[] { "UnilimitedButton" }, new[] { "ChooseButton" }, new[] { "ChallengeButton" },
            new[] { "MarketButton" }, new[] { "DrinkButton" }, new[] { "FigureButton" }, new[] { "BagButton" }, new[] { "TreasureButton" }, new[] { "TaskButton" },
            new[] { "RankingButton", "ActiveButton", "SetButton" }, new string[0] };
        // Thirteen steps, all hidden at first, one per stepButtons row.
        for (int i = 0; i < 13; i++)
        {
            GameObject step = UI("step" + i, guide.transform, false);
            RectTransform target = (RectTransform)UI("target", step.transform).transform;
            // A step with no buttons falls back to a 400 by 400 box at the centre. For step 11,
            // the Ranking, Active and Set buttons span x 590 to 930 and y 430 to 530, giving
            // centre (760, 480) and size (340, 100).
            var covered = menu.Where(m => stepButtons[i].Contains(m.name)).DefaultIfEmpty(("", 0, 0, 400, 400)).ToArray();
            Vector2 min = new Vector2(covered.Min(m => m.x - m.w / 2), covered.Min(m => m.y - m.h / 2));
            Vector2 max = new Vector2(covered.Max(m => m.x + m.w / 2), covered.Max(m => m.y + m.h / 2));
            target.localPosition = (min + max) / 2;
            target.sizeDelta = max - min;
            // guideType alternates between its first two values by step parity, and every step
            // uses TranslateType.Slow with scale 2.
            step.With<GuideStep>(s => { s.target = target; s.guideType = (GuideType)(i % 2); s.translateType = TranslateType.Slow; s.scale = 2; });
        }
        RectTransform highlight = (RectTransform)UI("Highlight", guide.transform).transform;
        Text guideText = Label("GuideText", guide.transform);
        guide.With<GuideController>(c => c.highlight = highlight);
        guide.With<NoviceGuideTipsUI>(n => n.guideText = guideText);
        Prefab("UI/GuidePanel", guide);
    }

    static void Items()
    {
        // The pickup icon is an Image with a count label.
        GameObject icon = UI("GetPropIcon", null);
        icon.AddComponent<Image>();
        Label("count", icon.transform);
        Prefab("Item/GetPropIcon", icon);
        Prefab("Item/AtlasItem", UI("AtlasItem", null));
    }

    // ---- scenes ----

    static void OpenScene0()
    {
        // The first scene holds the game-wide managers and the loading bar, and it has no camera.
        GameObject manager = Obj("StaticManager");
        Label("TipText", manager.transform);
        manager.AddComponent<GameManager>();
        manager.AddComponent<TaskManager>();
        GameObject canvas = UI("Canvas", null);
        GameObject load = UI("loadPanel", canvas.transform, false);
        canvas.With<Open>(o => { o.loadPanel = load; o.loadSlider = UI("loadSlider", load.transform).With<Slider>(); o.num = Label("num", load.transform); });
    }

    static void OpenScene()
    {
        GameObject canvas = UI("Canvas", null);
        GameObject load = UI("loadPanel", canvas.transform, false);
        // The three buttons below call OpenUI's methods through runtime listeners.
        OpenUI open = canvas.With<OpenUI>(o => { o.loadPanel = load; o.loadSlider = UI("loadSlider", load.transform).With<Slider>(); });
        UI("DailyPenal", canvas.transform).AddComponent<Animator>();
        Btn("GoButton", canvas.transform, open.Go);
        Btn("DailyButton", canvas.transform, open.OpenDaily);
        Btn("DailyQuit", canvas.transform, open.QuitDaily);
        Camera();
    }

    static void Camera()
    {
        // Built by every scene except the first. Its z of -10 keeps it in front of objects at z 0.
        GameObject cam = Obj("Main Camera", null, 0, 0);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<UnityEngine.Camera>();
        cam.With<CameraFallow>(c => { c.smoothing = 0.1f; c.minPosition = new Vector2(-10, 0); c.maxPosition = new Vector2(10, 5); });
        cam.AddComponent<CameraShakeEffect>();
    }

    static void MainScene()
    {
        GameObject canvas = UI("Canvas", null);
        canvas.AddComponent<Canvas>();
        // Buttons are made in menu order and MainUI.Buttons keeps that order; each one is placed
        // and sized from its row.
        Button[] buttons = menu.Select(m =>
        {
            Button b = Btn(m.name, canvas.transform);
            b.transform.localPosition = new Vector3(m.x, m.y);
            ((RectTransform)b.transform).sizeDelta = new Vector2(m.w, m.h);
            return b;
        }).ToArray();
        // The reward panel starts hidden.
        GameObject getPanel = UI("GetPanel", canvas.transform, false);
        UI("panel", getPanel.transform);
        getPanel.AddComponent<Text>();
        getPanel.AddComponent<GetPropUI>();
        GameObject gold = UI("GoldUI", canvas.transform);
        Label("goldText", gold.transform);
        Label("gearText", gold.transform);
        GoldUI goldUI = gold.AddComponent<GoldUI>();
        Btn("GoldButton", gold.transform, goldUI.Gold);
        Btn("GearButton", gold.transform, goldUI.Gear);
        Label("Version", canvas.transform).gameObject.AddComponent<GetVersion>();
        RectTransform bubble = (RectTransform)UI("Bubble", canvas.transform).transform;
        Text tip = Label("tip", bubble);
        Button peopleBtn = Btn("button", bubble);
        MainUI main = canvas.With<MainUI>(m => { m.Buttons = buttons; m.getPanel = getPanel; m.peopleBtn = peopleBtn; });
        // The bubble's button belongs to PeopleManager and also calls MainUI.AddgoldBtn.
        peopleBtn.onClick.AddListener(main.AddgoldBtn);
        // left and right are root objects 12 units on either side of the centre.
        canvas.With<PeopleManager>(p => { p.left = Obj("left", null, -12, 0).transform; p.right = Obj("right", null, 12, 0).transform; p.rec = bubble; p.btn = peopleBtn; p.tip = tip; });
        canvas.AddComponent<UIManager>();
        GameObject walker = Obj("PeopleAI", null, 5, -2);
        Sprite(Obj("sprite", walker.transform));
        walker.AddComponent<PeopleAI>();
        Camera();
    }

    static void RoomScene(Type manager, bool level)
    {
        GameObject canvas = UI("Canvas", null);
        canvas.AddComponent<Canvas>();
        Transform c = canvas.transform;
        // The joystick and move buttons start hidden.
        UI("Joystick", c, false).AddComponent<FloatingJoystick>();
        UI("MoveButtons", c, false);
        Button[] skillButtons = new[] { "One", "Two", "Three" }.Select(s => Btn("Skill" + s + "Button", c)).ToArray();
        for (int i = 0; i < 3; i++) Label("Text" + (i + 1), skillButtons[i].transform);
        Button treasureButton = Btn("TreasureButton", c);
        // The cooldown overlay is a child of the treasure button, found by name.
        UI("cdImage", c.Find("TreasureButton")).With<Image>(i => i.fillAmount = 0);
        Label("ComboText", c);
        Label("StateText", c);
        Label("TipText", c);
        UI("RedStar", c).With<Image>().gameObject.AddComponent<RedStar>();
        // The speech panel starts active only when level is true.
        GameObject speak = UI("SpeakUI", c, level);
        Label("SpeakText", speak.transform);
        Label("TipSpeakText", speak.transform);
        speak.AddComponent<ScriptData>();
        speak.AddComponent<SpeakUI>();
        canvas.AddComponent<RoomUI>();
        canvas.AddComponent<UIManager>();
        FightPanel fight = canvas.AddComponent<FightPanel>();
        skillButtons[0].onClick.AddListener(fight.SkillOneButton);
        skillButtons[1].onClick.AddListener(fight.SkillTwoButton);
        skillButtons[2].onClick.AddListener(fight.SkillThreeButton);
        treasureButton.onClick.AddListener(fight.TreasureCD);
        // The skill-three background is a root object outside the canvas.
        GameObject bg = UI("SkillThreeBG", null);
        bg.AddComponent<Image>();
        bg.AddComponent<UnityEngine.Animation>();
        Camera();
        // The manager object comes last, after the canvas, UI and camera exist. Its PlayPool gets
        // the shared pool prefabs before the scene's manager script is added.
        GameObject gm = Obj("GameManager");
        gm.With<PlayPool>(p => p.prefabs = poolPrefabs);
        gm.AddComponent(manager);
    }

    static void SamplesScene()
    {
        GameObject canvas = UI("Canvas", null);
        DropdownSample sample = canvas.AddComponent<DropdownSample>();
        // The sample's fields are private and serialized, set as the inspector would.
        void Set(string field, object value) => typeof(DropdownSample).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(sample, value);
        Set("text", UI("Result", canvas.transform).With<TextMeshProUGUI>());
        Set("dropdownWithoutPlaceholder", UI("DropdownA", canvas.transform).With<TMP_Dropdown>());
        // DropdownB's value is set to -1 before it is handed to the sample.
        Set("dropdownWithPlaceholder", UI("DropdownB", canvas.transform).With<TMP_Dropdown>(d => d.value = -1));
        Btn("Button", canvas.transform, sample.OnButtonClick);
    }
}
