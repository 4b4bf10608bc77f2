/*
 * Runs the fight rooms (training, story stages, endless floors, challenges) and checks each hero,
 * minion, boss, treasure and trap. Each fact builds a Game, reaches the menu through ToMenu or a
 * story room through Level, and moves time on with wait commands or single Engine.Step frames.
 * Shared helpers cover the common moves: Kill hits a target until Unity reports it destroyed,
 * Alive drops destroyed entries from the enemy list, Face turns the hero toward the nearest enemy
 * for one frame, and Attacking reads a private flag by reflection. Many checks first write player
 * or save fields such as health, blue or gold, so those writes must come before the commands that
 * read them.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 15 to 25: the rooms, run through the host's scenes with its own commands.</summary>
public class RoomJobs
{
    /// <summary>Hits an enemy or boss through its own Hit until it has died and is gone.</summary>
    public static void Kill(Game g, Enemy e)
    {
        // Each pass deals 100000 damage and waits half a second so death and removal can finish;
        // Unity's destroyed-object equality makes e compare equal to null, which ends the loop,
        // and after 100 passes the assertion below stops the fact.
        for (int i = 0; i < 100 && e != null; i++)
        {
            // A boss takes BossFather's Hit; any other enemy is cast to EnemyFather, so an enemy
            // of neither kind throws InvalidCastException here.
            if (e is BossFather boss) boss.Hit(100000, e.transform, 0, 0, 2);
            else ((EnemyFather)e).Hit(100000, e.transform, 0, 0, 2);
            g.Do("wait 0.5");
        }
        Assert.True(e == null);
    }

    /// <summary>A story room set up as ChooseUI's stage buttons set one: room, script, boss and minions.</summary>
    public static Game Level(int room, bool boss, int bossIndex, bool enemy, int enemyIndex, string hero = "Xiaobu", int seed = 1)
    {
        // The hero and the SetLevel arguments are written before LoadLevel runs, so the room is
        // built from them; the two-second wait and the Space press leave callers at the start of
        // the fight.
        Game g = new Game(seed).ToMenu();
        Game.GM.Save.choosename = hero;
        Game.GM.SetLevel(room, new[] { 1, 1, 12 }, boss, enemy, bossIndex, enemyIndex, 3);
        GameManager.SceneIndex = SceneIndex.剧情一;
        g.Do("call StaticManager GameManager.LoadLevel Level", "wait 2", "key Space");
        return g;
    }

    /// <summary>
    /// Builds a new array on every read, so loops that kill enemies walk a copy rather than the
    /// live list.
    /// </summary>
    static Enemy[] Alive => Game.Room.enemyManager.EnemyList.Where(e => e != null).ToArray();

    /// <summary>
    /// Joins the text of every active TextMesh, so one Contains can search all floating fight
    /// messages at once.
    /// </summary>
    static string FloatingTexts => string.Join(",", Engine.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TextMesh>()?.text).Where(t => t != null));

    [Fact]
    public void Job15_StoryStageDialogueFightAndFirstClearReward()
    {
        using var g = new Game().ToMenu();
        // Stage two is locked on a fresh save, so Bt2 only logs a message; Bt1 then opens stage
        // one.
        g.Do("click Canvas/ChooseButton", "call Canvas/ChooseUI ChooseUI.Bt2");
        Assert.True(g.Logged("尚未解锁该剧情"));
        g.Do("call Canvas/ChooseUI ChooseUI.Bt1", "wait 2");
        SpeakUI speak = Game.Find<SpeakUI>("Canvas/SpeakUI");
        // The dialogue pauses the game by holding timeScale at 0 until its last line is closed.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("第一关：猪大力的冠军之路", Game.Find<Text>("Canvas/SpeakUI/SpeakText").text);
        Assert.IsType<PlayerDali>(Game.Room.player);
        // During the first ten lines the boss object has no BossFather yet; the next key ends the
        // dialogue, and the six-second wait lets the boss and minions appear.
        for (int i = 0; i < 10; i++) g.Do("key Space");
        Assert.Null(Game.Room.enemyManager.Boss.GetComponent<BossFather>());
        g.Do("key Space", "wait 6");
        Assert.False(speak.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        BossFather boss = Game.Room.enemyManager.Boss.GetComponent<BossVirusKing>();
        Assert.NotNull(boss);
        Assert.NotEmpty(Alive);
        Kill(g, boss);
        // The boss's death opens the dialogue panel again, before the victory panel.
        Assert.True(speak.gameObject.activeSelf);
        g.Do("wait 1", "key Space", "wait 1");
        Assert.StartsWith("胜利", Game.Find<Text>("Canvas/Room/VictoryPanel/result").text);
        // A first clear of stage one pays 50 gold and writes 2 for stage one and 1 for stage two;
        // the next test writes that same 1 to open stage two.
        Assert.Equal(50, Game.GM.Save.gold);
        Assert.Equal(new[] { 2, 1 }, Game.GM.savePlayer.ChooseLevel.Take(2));
        g.Do("click Canvas/Room/VictoryPanel/back", "wait 1");
        Assert.NotNull(Game.Find<MainUI>("Canvas"));
    }

    [Fact]
    public void Job15_StageTwoIsWonThoughPeppersExplodeAndOpensStageThree()
    {
        using var g = new Game().ToMenu();
        // Writing 1 into ChooseLevel entry 1 unlocks Bt2 without playing stage one.
        Game.GM.savePlayer.ChooseLevel[1] = 1;
        g.Do("click Canvas/ChooseButton", "call Canvas/ChooseUI ChooseUI.Bt2", "wait 2");
        while (Commands.Find("Canvas/SpeakUI").activeSelf) g.Do("key Space", "wait 0.5");
        PlayerFather p = Game.Room.player;
        // Huge health keeps the hero alive while the peppers walk up to him on their own.
        p.health = p.health_max = 100000;
        // The first pepper to reach the hero explodes, and that counts as a kill.
        for (int i = 0; i < 300 && Game.Room.killNum == 0; i++) g.Do("wait 0.1");
        Assert.Equal(1, Game.Room.killNum);
        // Up to 60 rounds kill every live minion and wait a second for more to spawn, stopping
        // once ten kills are counted.
        for (int i = 0; i < 60 && Game.Room.killNum < 10; i++)
        {
            foreach (Enemy e in Alive) Kill(g, e);
            g.Do("wait 1");
        }
        while (GameObject.Find("Canvas/SpeakUI") != null) g.Do("key Space", "wait 0.5");
        g.Do("wait 1");
        Assert.StartsWith("胜利", Game.Find<Text>("Canvas/Room/VictoryPanel/result").text);
        // Winning stage two writes 1 into ChooseLevel entry 2, unlocking stage three.
        Assert.Equal(1, Game.GM.savePlayer.ChooseLevel[2]);
    }

    [Fact]
    public void Job16_EndlessFloorVictoryBuffsAndNextFloorSaved()
    {
        using var g = new Game().ToMenu();
        // A saved best floor of 3 makes the endless run start on floor 3.
        Game.GM.savePlayer.highLevel = 3;
        Game.GM.Save.gold = 20;
        g.Do("click Canvas/UnilimitedButton");
        Assert.StartsWith("开局层数=历史最高层数3", Game.Find<Text>("Canvas/UnilimitedUI/info").text);
        g.Do("click Canvas/UnilimitedUI/hell", "wait 1");
        Assert.Equal(3, Game.Room.roomLevel);
        // Each round kills every live minion and waits a second, until the victory panel exists or
        // 60 rounds have passed.
        for (int i = 0; i < 60 && GameObject.Find("Canvas/Room/VictoryPanel") == null; i++)
        {
            foreach (Enemy e in Alive) Kill(g, e);
            g.Do("wait 1");
        }
        // Destroyed minions stay in EnemyList as null entries, so its count of 15 is how many the
        // floor spawned in all, not how many are left.
        Assert.Equal(15, Game.Room.enemyManager.EnemyList.Count);
        // Hell doubles the floor's minion health: (100 + 3 * 20) * 2.
        Assert.Equal(320, Game.Room.enemyManager.enemyhealth);
        // Next opens the buff panel and pauses time; the first reroll is clicked before gold is
        // read, so only the second one is measured, at 10 gold.
        g.Do("click Canvas/Room/VictoryPanel/next", "click Canvas/Room/BuffPanel/again");
        Assert.Equal(0f, Time.timeScale);
        int gold = Game.GM.Save.gold;
        g.Do("click Canvas/Room/BuffPanel/again");
        Assert.Equal(gold - 10, Game.GM.Save.gold);
        g.Do("click Canvas/Room/BuffPanel/buff1", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        // The buff that keeps monster levels leaves the floor at 3; any other buff moves to floor
        // 4, and either way the new floor is saved as the best.
        Assert.Equal(Game.Room.buffStr.Contains("下层怪物等级不变") ? 3 : 4, Game.Room.roomLevel);
        Assert.Equal(Game.Room.roomLevel, Game.GM.savePlayer.highLevel);
        Assert.Empty(Game.Room.enemyManager.EnemyList);
    }

    [Fact]
    public void Job17_TrainingKeepsTheDrinkAndDoesNotSaveHeroLevels()
    {
        using var g = new Game().ToMenu();
        // Drink 3 adds 1.2 to the base move speed of 5.5, compared to three decimals.
        Game.GM.savePlayer.drink = 3;
        g.Do("click Canvas/TrainButton", "wait 1");
        Assert.Equal(5.5f + 1.2f, Game.Room.player.moveSpeed, 3);
        // 250 experience lifts the hero to level 3 within a tenth of a second.
        Game.Room.player.exp = 250;
        g.Do("wait 0.1");
        Assert.Equal(3, Game.Room.player.level);
        // NextRoom is called directly; after training the saved hero level stays 1 and the drink
        // is not used up.
        Game.Room.NextRoom();
        Assert.Equal(1, Game.GM.savePlayerLevel.xiaobu_Level);
        Assert.Equal(3, Game.GM.savePlayer.drink);
    }

    [Fact]
    public void Job18_ChallengeQiyeWithMinionsPaysByLevel()
    {
        string dir;
        using (var g = new Game(seed: 13).ToMenu())
        {
            // Dropdown level 2 with the npc toggle on gives an 8% drop chance on the second line
            // of the drop text and room level 30.
            g.Do("click Canvas/ChallengeButton", "choose Canvas/ChallengeUI/level 2", "toggle Canvas/ChallengeUI/npc on");
            Assert.Equal("装备掉落几率：8%", Game.Find<Text>("Canvas/ChallengeUI/dropText").text.Split('\n')[1]);
            g.Do("click Canvas/ChallengeUI/start", "wait 1");
            Assert.Equal(30, Game.Room.roomLevel);
            Game.Room.player.health = Game.Room.player.health_max = 100000;
            NPCqiye qiye = Game.Room.enemyManager.Boss.GetComponent<NPCqiye>();
            // Qiye's health is 1000 plus 100 per room level: 1000 + 30 * 100 = 4000.
            Assert.Equal(1000 + 30 * 100, qiye.health);
            g.Do("wait 5");
            // After five seconds only Qiye is alive; thirty seconds later EnemyList holds two
            // entries, so one minion has been added.
            Assert.Single(Alive);
            g.Do("wait 30");
            Assert.Equal(2, Game.Room.enemyManager.EnemyList.Count);
            Kill(g, qiye);
            g.Do("wait 1");
            // The win pays 18 gold to a fresh save, so the balance equals the reward.
            Assert.Contains("金币+18", Game.Find<Text>("Canvas/Room/VictoryPanel/result").text);
            Assert.Equal(18, Game.GM.Save.gold);
            // This seed's win gives equipment 5, kept after a restart.
            Assert.Contains("获得装备5", Game.Find<Text>("Canvas/Room/VictoryPanel/result").text);
            dir = g.SaveDir;
        }
        using (new Game(saveDir: dir)) Assert.Equal(1, Game.GM.savePlayer.saveEquip[5]);
    }

    [Fact]
    public void Job19_HeroControlsMoveJumpDropAttackSkillsAndTreasure()
    {
        using var g = new Game().ToMenu();
        // Treasure 4 at level 1 is chosen so the treasure button near the end raises roit by 11;
        // Job23 shows 17 at level 5.
        Game.GM.Save.chooseTreasure = 4;
        Game.GM.savePlayer.saveTreasure[4] = 1;
        g.Do("click Canvas/TrainButton", "wait 1");
        PlayerFather p = Game.Room.player;
        // Half a second left on the joystick moves the hero to between -3.2 and -2.5 and turns
        // him, flipping localScale.x to -1.
        g.Do("drag Canvas/Joystick -100 0", "wait 0.5", "release Canvas/Joystick", "wait 0.1");
        Assert.InRange(p.transform.position.x, -3.2f, -2.5f);
        Assert.Equal(-1, p.transform.localScale.x);
        g.Do("call Canvas FightPanel.UpButton", "wait 0.2");
        float once = p.transform.position.y;
        // The second UpButton in the air is a double jump and lifts him more than a unit above the
        // height after the first jump.
        g.Do("call Canvas FightPanel.UpButton", "wait 0.2");
        Assert.True(p.transform.position.y > once + 1);
        g.Do("wait 2");
        Assert.True(p.isGround);
        // Walking into the left wall stops the hero there.
        g.Do("drag Canvas/Joystick -100 0", "wait 3");
        // Three seconds left are enough to reach the wall, where x settles between -14.15 and
        // -14.05.
        Assert.InRange(p.transform.position.x, -14.15f, -14.05f);
        // A double jump on the run lands on the platform, and a drop goes back through it.
        g.Do("drag Canvas/Joystick 100 0", "wait 3.2", "call Canvas FightPanel.UpButton", "wait 0.2", "call Canvas FightPanel.UpButton", "wait 1.2", "release Canvas/Joystick", "wait 0.5");
        Assert.Equal(4.5f, p.transform.position.y, 2);
        // Walking off its edge leaves the second jump; a double jump and a turn bring him back on top.
        g.Do("drag Canvas/Joystick 100 0", "wait 0.45", "release Canvas/Joystick");
        float off = p.transform.position.y;
        Assert.False(p.isGround);
        g.Do("call Canvas FightPanel.UpButton", "wait 0.1");
        Assert.True(p.transform.position.y > off);
        g.Do("wait 2", "call Canvas FightPanel.UpButton", "wait 0.2", "call Canvas FightPanel.UpButton", "wait 0.3", "drag Canvas/Joystick -100 0", "wait 0.4", "release Canvas/Joystick", "wait 1");
        Assert.Equal(4.5f, p.transform.position.y, 2);
        // FallBtn puts the hero on layer 0 for a moment so he passes through the platform; half a
        // second later he is back on World.PlayerBody at floor height 1.
        g.Do("call Canvas FightPanel.FallBtn", "wait 0.3");
        Assert.Equal(0, p.gameObject.layer);
        g.Do("wait 0.5");
        Assert.Equal(World.PlayerBody, p.gameObject.layer);
        Assert.Equal(1f, p.transform.position.y, 2);
        p.blue = 40;
        // Skill three costs 35 energy, 40 down to 5; three seconds later 5 is too little, and the
        // floating texts show the shortage.
        g.Do("click Canvas/SkillThreeButton");
        Assert.Equal(5, p.blue);
        g.Do("wait 3");
        p.blue = 5;
        g.Do("click Canvas/SkillThreeButton");
        Assert.Contains("能量不足", FloatingTexts);
        g.Do("click Canvas/TreasureButton", "wait 1");
        // After the one-second wait the cooldown image is still almost full, between 0.95 and
        // 0.98.
        Assert.InRange(Game.Find<Image>("Canvas/TreasureButton/cdImage").fillAmount, 0.95f, 0.98f);
        Assert.Equal(5 + 11, p.roit);
        Vector3 cam = GameObject.Find("Main Camera").transform.position;
        Assert.True(cam.x > 1);
    }

    [Fact]
    public void Job19_HitsDeathReviveDefeatPickupsLevelUpAndCombo()
    {
        using var g = new Game().ToMenu();
        Game.GM.savePlayer.drink = 4;
        g.Do("click Canvas/TrainButton", "wait 1");
        PlayerFather p = Game.Room.player;
        // With drink 4 the first lethal hit is absorbed: health returns to the maximum and
        // Resurrection is spent.
        p.Hit(1000, p.transform, 0, 0, true);
        Assert.Equal(p.health_max, p.health);
        Assert.False(p.Resurrection);
        // The hit shakes the camera, read through the host's quoted path.
        g.Do("get \"Main Camera\" CameraShakeEffect.shakeTime");
        Assert.True(g.Logged("Main Camera CameraShakeEffect.shakeTime = 0.25"));
        foreach (string tag in new[] { "Gold", "Gear" })
        {
            // One prop of each tag is spawned on the hero and must be picked up and destroyed
            // within 0.1 seconds.
            GameObject prop = Object.Instantiate(GameManager.vars.Prop.First(x => x.tag == tag), p.transform.position, Quaternion.identity);
            g.Do("wait 0.1");
            Assert.True(prop == null);
        }
        // Both totals are read after both pickups: the Gold prop gave 1 gold and the Gear prop 2
        // gear.
        Assert.Equal((1, 2), (Game.GM.Save.gold, Game.GM.Save.room));
        p.exp = 100;
        g.Do("wait 0.1");
        // 100 experience is exactly one level here: level 2, experience back to 0, and maximum
        // health up 12 from 100 to 112.
        Assert.Equal((2, 0, 112), (p.level, p.exp, p.health_max));
        p.comboNum = 6;
        g.Do("wait 0.1");
        Assert.Equal("6连击", Game.Find<Text>("Canvas/ComboText").text);
        // No drink is left for the second lethal hit, so the hero dies, the result panel shows the
        // loss and the next button stays hidden.
        p.Hit(1000, p.transform, 0, 0, true);
        g.Do("wait 2");
        Assert.True(p.isDie);
        Assert.Equal("失败", Game.Find<Text>("Canvas/Room/VictoryPanel/result").text);
        Assert.False(Commands.Find("Canvas/Room/VictoryPanel/next").activeSelf);
    }

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
    [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)]
    public void Job20_EachHerosAttackAndSkillsSpendEnergyAndHurtMinions(int hero)
    {
        // Each hero fights in room 0 with kind-0 minions and no boss; the six-second wait lets the
        // minions arrive.
        using var g = Level(0, false, 0, true, 0, World.Heroes[hero]);
        PlayerFather p = Game.Room.player;
        g.Do("wait 6");
        p.health = p.health_max = 100000;
        int blue = 100;
        string[] buttons = { "AttackButton", "SkillOneButton", "SkillTwoButton", "SkillThreeButton" };
        // Costs are read from the hero's own fields, so changing a skill's cost does not change
        // this test.
        int[] costs = { 0, p.skillOneBlue, p.skillTwoBlue, p.skillThreeBlue };
        for (int i = 0; i < 4; i++)
        {
            // Energy is refilled to 100 before every action, so each cost is measured from the
            // same start.
            p.blue = blue = 100;
            Face(p);
            // Total minion health before the action; only Dali's excavator check below compares
            // against it.
            int health = Alive.Sum(e => e.health);
            // The attack has no button in the host; the skills are clicked.
            g.Do(i == 0 ? "call Canvas FightPanel.AttackButton" : "click Canvas/" + buttons[i]);
            // Diaochan's first skill costs health and gives 100 energy, capped at the maximum.
            if (hero != 3 || i != 1) Assert.Equal(blue - costs[i], p.blue);
            // A second press during Shenqi's dash is ignored.
            if (hero == 9 && i == 2) { g.Do("click Canvas/SkillTwoButton"); Assert.Equal(blue - costs[i], p.blue); }
            // Dali's excavator drives along the floor from the room's far edge through the minions.
            g.Do(i == 3 ? "wait 5" : "wait 3");
            if (hero == 1 && i == 3) Assert.True(Alive.Sum(e => e.health) < health);
        }
        // After all four actions at least one minion must be hurt or already destroyed.
        Assert.Contains(Game.Room.enemyManager.EnemyList, e => e == null || e.health < e.health_max);
    }

    [Fact]
    public void Job20_YouyousDecoyAndBombsExplodeWhereTheyAre()
    {
        using var g = Level(0, false, 0, true, 0, "Youyou");
        PlayerFather p = Game.Room.player;
        g.Do("wait 6");
        p.health = p.health_max = 100000;
        p.blue = 100;
        // The decoy is dropped after a step left and its position is read at once; 5.05 seconds
        // later the big explosion must sit exactly there.
        g.Do("drag Canvas/Joystick -100 0", "wait 0.5", "release Canvas/Joystick", "click Canvas/SkillOneButton");
        Vector3 decoy = GameObject.Find("YouyouDecoy(Clone)").transform.position;
        g.Do("wait 5.05");
        Assert.Equal(decoy, GameObject.Find("BigBoom(Clone)").transform.position);
        // A bomb that meets a minion explodes where it was destroyed.
        p.blue = 100;
        g.Do("drag Canvas/Joystick 100 0", "wait 0.1", "release Canvas/Joystick", "click Canvas/SkillTwoButton");
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        for (int i = 0; i < 180; i++)
        {
            // Bomb positions are captured before each frame; a bomb destroyed during the frame
            // keeps its last position in the dictionary under a key that now compares equal to
            // null.
            var bombs = Engine.SceneObjects().Select(o => o.GetComponent<YouyouBall>()).Where(b => b != null).ToDictionary(b => b, b => b.transform.position);
            Engine.Step();
            // Each new Boom after a frame must lie within 0.5 of a bomb that vanished in that
            // frame; seen keeps a boom from being checked twice.
            foreach (GameObject boom in Engine.SceneObjects().Where(o => o.name == "Boom(Clone)" && seen.Add(o)).ToList())
                Assert.Contains(bombs, b => b.Key == null && (b.Value - boom.transform.position).magnitude < 0.5f);
        }
        Assert.NotEmpty(seen);
    }

    /// <summary>
    /// Reads Enemy's private isAttack field by reflection; if the field were absent, GetField would
    /// return null and GetValue would throw NullReferenceException.
    /// </summary>
    static bool Attacking(Enemy e) => (bool)typeof(Enemy).GetField("isAttack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e);

    static void Face(PlayerFather p)
    {
        // Picks the enemy with the smallest horizontal distance; with none alive the hero keeps
        // his facing, but the frame still runs.
        Enemy near = Alive.OrderBy(e => Mathf.Abs(e.transform.position.x - p.transform.position.x)).FirstOrDefault();
        if (near != null) p.h = near.transform.position.x > p.transform.position.x ? 1 : -1;
        // One frame with h set turns the hero, and resetting h to 0 keeps him from walking on.
        Engine.Step();
        p.h = 0;
    }

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
    public void Job21_MinionsChaseAttackGetStunnedHurtAndDieDroppingAProp(int kind)
    {
        using var g = Level(3, false, 0, true, kind);
        PlayerFather p = Game.Room.player;
        g.Do("wait 5");
        Enemy e = Alive.First();
        float start = Mathf.Abs(e.transform.position.x);
        bool shot = false;
        // Runs 540 frames and notes whether any EnemyBallFather object ever existed, which is how
        // a shooting minion shows.
        for (int i = 0; i < 540; i++, Engine.Step()) shot |= Engine.SceneObjects().Any(o => o.GetComponent<EnemyBallFather>() != null);
        // Walkers close in and hit; the throwers and the ghost fire projectiles.
        Assert.True(p.health < p.health_max || Mathf.Abs(e.transform.position.x) < start - 2 || shot);
        // A minion already gone leaves nothing to stun or hit, so the case ends here.
        if (e == null) return;
        // Dizzy adds a dizzy(Clone) child to the minion's transform.
        e.Dizzy(1);
        Assert.Contains(e.transform.Cast<Transform>(), c => c.name == "dizzy(Clone)");
        int hp = e.health;
        ((EnemyFather)e).Hit(10, p.transform, 0, 0, 0);
        Assert.True(e.health < hp);
        // Knocked back again and again, a minion stays inside the room's walls and ceiling.
        for (int i = 0; i < 20; i++)
        {
            ((EnemyFather)e).Hit(1, p.transform, 300, 100, 0);
            g.Do("wait 0.3");
            Assert.InRange(e.transform.position.x, -14.5f, 14.5f);
            Assert.InRange(e.transform.position.y, 0.7f, 13.2f);
        }
        // killNum is copied before the kill so it can be checked to rise by exactly one, and a
        // prop clone must then be in the scene.
        float kills = Game.Room.killNum;
        Kill(g, e);
        Assert.Contains(Engine.SceneObjects(), o => GameManager.vars.Prop.Any(x => x.name + "(Clone)" == o.name));
        Assert.Equal(kills + 1, Game.Room.killNum);
    }

    [Fact]
    public void Job21_AMinionHitMidAttackShowsItsHurtAndItsDeathToTheEnd()
    {
        using var g = Level(3, false, 0, true, 0);
        PlayerFather p = Game.Room.player;
        p.health = p.health_max = 100000;
        foreach (string anim in new[] { "Dumplings_hurt", "Dumplings_die" })
        {
            Enemy e = null;
            // Steps up to 900 frames until some minion is mid-attack; the first pass hurts it with
            // 1 damage, the second kills it.
            for (int i = 0; i < 900 && e == null; i++, Engine.Step()) e = Alive.FirstOrDefault(Attacking);
            Assert.NotNull(e);
            var armature = e.GetComponentInChildren<DragonBones.UnityArmatureComponent>();
            ((EnemyFather)e).Hit(anim == "Dumplings_die" ? 100000 : 1, p.transform, 0, 0, 2);
            // The hurt or death animation must replace the attack on the same frame as the hit.
            Assert.Equal(anim, armature.animation.lastAnimationName);
            // The death shows until the minion is gone.
            for (; anim == "Dumplings_die" && e != null; Engine.Step()) Assert.Equal(anim, armature.animation.lastAnimationName);
        }
    }

    [Theory]
    [InlineData(6)] [InlineData(8)]
    public void Job21_ShotsLandOnTheHeroOrVanishOnTheFloor(int kind)
    {
        using var g = Level(3, false, 0, true, kind);
        PlayerFather p = Game.Room.player;
        p.health = p.health_max = 100000;
        g.Do("wait 5");
        if (kind == 6)
        {
            // The beer's lobbed shot comes down where the hero stood when it was thrown, and hurts him there.
            BeerBall ball = null;
            // Searches up to 600 frames for the first beer shot; the hero's position is taken on
            // the frame it is found.
            for (int i = 0; i < 600 && ball == null; i++) { Engine.Step(); ball = Engine.SceneObjects().Select(o => o.GetComponent<BeerBall>()).FirstOrDefault(b => b != null); }
            Assert.NotNull(ball);
            Vector3 target = p.transform.position, last = ball.transform.position;
            int health = p.health;
            // Follows the shot frame by frame until it is destroyed, keeping its last position.
            while (ball != null) { last = ball.transform.position; Engine.Step(); }
            Assert.True((last - target).magnitude < 1.6f, last.ToString());
            Assert.True(p.health < health);
            return;
        }
        // The ghost's shots that miss the running hero vanish on the floor rather than falling through it.
        float lowest = float.MaxValue;
        for (int i = 0; i < 900; i++)
        {
            // Every 120 frames the run changes direction: right at multiples of 240, left in
            // between.
            if (i % 120 == 0) g.Do(i % 240 == 0 ? "drag Canvas/Joystick 100 0" : "drag Canvas/Joystick -100 0");
            Engine.Step();
            foreach (PointEnemyBall b in Engine.SceneObjects().Select(o => o.GetComponent<PointEnemyBall>()).Where(b => b != null))
                lowest = System.Math.Min(lowest, b.transform.position.y);
        }
        // The lowest point any shot reached must lie between -0.45 and 0.5, at floor level.
        Assert.InRange(lowest, -0.45f, 0.5f);
    }

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
    public void Job22_BossesCycleResistWhileAttackingGetStunnedAndDie(int index)
    {
        using var g = Level(0, true, index, false, 0);
        BossFather boss = Game.Room.enemyManager.Boss.GetComponent<BossFather>();
        g.Do("wait 0.1");
        int hp = boss.health;
        bool resisted = false;
        // Polls every 0.05 seconds, at most 200 times, until the boss is mid-attack, then hits it
        // once for 50.
        for (int i = 0; i < 200 && !resisted; i++)
        {
            g.Do("wait 0.05");
            if (Attacking(boss)) { boss.Hit(50, boss.transform, 0, 0, 0); resisted = true; }
        }
        Assert.True(resisted);
        Assert.Equal(hp, boss.health);
        Assert.Contains("抵抗", FloatingTexts);
        // Through its attack cycle the boss stays inside the room's walls and ceiling.
        for (int i = 0; i < 100; i++)
        {
            g.Do("wait 0.1");
            Assert.InRange(boss.transform.position.x, -14.5f, 14.5f);
            Assert.InRange(boss.transform.position.y, 0.7f, 13.2f);
        }
        // Stunned, the boss takes the same 50 damage in full.
        boss.Dizzy(2);
        boss.Hit(50, boss.transform, 0, 0, 2);
        Assert.Equal(hp - 50, boss.health);
        Kill(g, boss);
        // No minions were spawned, so the boss is the only kill.
        Assert.Equal(1, Game.Room.killNum);
    }

    [Fact]
    public void Job22_TheMousesDashCutShortLeavesItsHitColliderOff()
    {
        using var g = Level(0, true, 4, false, 0);
        BossFather boss = Game.Room.enemyManager.Boss.GetComponent<BossMouse>();
        // Child 1 of the mouse holds the collider that deals damage during its dash.
        Collider2D hit = boss.transform.GetChild(1).GetComponent<Collider2D>();
        // Steps until the dash turns the collider on; stunning must then turn it off on the spot.
        for (int i = 0; i < 900 && !hit.enabled; i++) Engine.Step();
        Assert.True(hit.enabled);
        boss.Dizzy(2);
        Assert.False(hit.enabled);
    }

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
    public void Job23_TreasuresInBattle(int treasure)
    {
        using var g = new Game().ToMenu();
        Game.GM.Save.chooseTreasure = treasure;
        // Level 5 treasure with energy 0 and health 10, so any gain from the treasure shows
        // directly.
        Game.GM.savePlayer.saveTreasure[treasure] = 5;
        g.Do("click Canvas/TrainButton", "wait 1");
        PlayerFather p = Game.Room.player;
        p.blue = 0;
        p.health = 10;
        int roit = p.roit;
        // TreasureCD is called on FightPanel to use the treasure without clicking its button.
        g.Do("call Canvas FightPanel.TreasureCD");
        TreasureFather t = Engine.SceneObjects().Select(o => o.GetComponent<TreasureFather>()).First(x => x != null);
        Assert.Equal(5, t.lv);
        switch (treasure)
        {
            // Level 5 of treasure 0 makes four pig clones within 0.8 seconds.
            case 0: g.Do("wait 0.8"); Assert.Equal(4, Engine.SceneObjects().Count(o => o.name == "pig(Clone)")); break;
            // Treasure 1 gives 5 energy, starting from 0.
            case 1: g.Do("wait 0.1"); Assert.Equal(5, p.blue); break;
            // Treasure 2's attack stuns for 3 seconds at level 5.
            case 2: Assert.Equal(3f, t.GetComponent<PlayerAttackFather>().dizzyTime); break;
            case 3:
                // A ghost's shot flying at the hero from 3 units away is removed before it reaches it.
                var ghost = new GameObject("ghost");
                ghost.transform.position = p.transform.position + new Vector3(3, 0);
                // The shot is parented to a bare object 3 units right of the hero and sent left
                // with 50 power.
                var shot = Object.Instantiate(Resources.Load<GameObject>("Enemy/enemy8").GetComponent<EnemyGhost>().enemyBall, ghost.transform).GetComponent<PointEnemyBall>();
                shot.Power = 50;
                shot.vector2 = new Vector2(-1, 0);
                g.Do("wait 1");
                Assert.True(shot == null);
                Assert.Equal(10, p.health);
                break;
            // Treasure 4 raises roit by 17 at level 5 and takes it back within 10.5 seconds.
            case 4: Assert.Equal(roit + 17, p.roit); g.Do("wait 10.5"); Assert.Equal(roit, p.roit); break;
            // Treasure 5 adds 11 health for each of the three seconds: 10 + 3 * 11 = 43.
            case 5: g.Do("wait 3"); Assert.Equal(10 + 3 * 11, p.health); break;
        }
    }

    [Theory]
    [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
    public void Job24_RoomTraps(int room)
    {
        using var g = new Game().ToMenu();
        // The training room is drawn with the first Random.Range(0, 6) after this seed.
        UnityEngine.Random.InitState(Enumerable.Range(0, 100).First(s => new System.Random(s).Next(0, 6) == room));
        g.Do("click Canvas/TrainButton", "wait 0.6");
        Assert.NotNull(GameObject.Find("room" + room + "(Clone)"));
        PlayerFather p = Game.Room.player;
        switch (room)
        {
            // Room 1's trap takes 19 of 100 health within half a second of walking right.
            case 1: g.Do("drag Canvas/Joystick 100 0", "wait 0.5"); Assert.Equal(100 - 19, p.health); break;
            case 2:
                // Room 2's trap takes 11 health and keeps the hero right of x = -4.
                g.Do("drag Canvas/Joystick -100 0", "wait 1");
                Assert.Equal(100 - 11, p.health);
                Assert.True(p.transform.position.x > -4);
                break;
            // After walking left in room 3, energy must read 80.
            case 3: g.Do("drag Canvas/Joystick -100 0", "wait 0.6"); Assert.Equal(80, p.blue); break;
            case 4:
                // Three seconds in, the totem falls with gravity scale 8 and is more than a unit
                // away from x = 2.
                g.Do("wait 3");
                Totem totem = Engine.SceneObjects().Select(o => o.GetComponent<Totem>()).First(t => t != null);
                Assert.Equal(8, totem.GetComponent<Rigidbody2D>().gravityScale);
                Assert.True(Mathf.Abs(totem.transform.position.x - 2) > 1);
                break;
            // Walking left in room 5 lifts the hero above y = 2.5.
            case 5: g.Do("drag Canvas/Joystick -100 0", "wait 1.2"); Assert.True(p.transform.position.y > 2.5f); break;
        }
    }

    [Fact]
    public void Job24_ZhanbosRockBecomesAMountainPlatform()
    {
        using var g = new Game().ToMenu();
        Game.GM.Save.choosename = "Zhanbo";
        // Skill three is called through FightPanel; the two waits, five seconds in all, let the
        // rock settle before its colliders are read.
        g.Do("click Canvas/TrainButton", "wait 1", "call Canvas FightPanel.SkillThreeButton", "wait 2");
        Mountion m = Engine.SceneObjects().Select(o => o.GetComponent<Mountion>()).First(x => x != null);
        g.Do("wait 3");
        Assert.False(m.groundColl.isTrigger);
        Assert.False(m.bodyColl.isTrigger);
        Assert.InRange(m.transform.position.y, 0.55f, 0.75f);
        // Stopped by its side, the hero jumping straight up falls back to the floor beside it.
        PlayerFather p = Game.Room.player;
        g.Do("drag Canvas/Joystick 100 0", "wait 1", "release Canvas/Joystick");
        // Walking into the rock stops the hero 2.4 units left of its centre.
        Assert.Equal(m.transform.position.x - 2.4f, p.transform.position.x, 2);
        g.Do("call Canvas FightPanel.UpButton", "wait 1.5");
        Assert.Equal(1f, p.transform.position.y, 2);
        // Jumping towards it, he lands on the fallen mountain and stays on top.
        g.Do("drag Canvas/Joystick 100 0", "call Canvas FightPanel.UpButton", "wait 1", "release Canvas/Joystick", "wait 2");
        // He ends on top at y 2.4, grounded and within 2.4 units of the rock's centre.
        Assert.Equal(2.4f, p.transform.position.y, 2);
        Assert.True(p.isGround);
        Assert.InRange(p.transform.position.x, m.transform.position.x - 2.4f, m.transform.position.x + 2.4f);
    }

    [Fact]
    public void Job25_TextMeshProSamples()
    {
        // Starts the Samples scene instead of Open, so no ToMenu is needed.
        using var g = new Game(scene: "Samples");
        g.Do("click Canvas/Button");
        Assert.Equal("Error: Please make a selection", Game.Find<TextMeshProUGUI>("Canvas/Result").text);
        // With the dropdowns at 2 and 1 the result text changes, and the phone command's ten
        // digits are logged in the formatted form.
        g.Do("choose Canvas/DropdownA 2", "choose Canvas/DropdownB 1", "click Canvas/Button", "phone 5551234567");
        Assert.Equal("Selected values:\n2 - 1", Game.Find<TextMeshProUGUI>("Canvas/Result").text);
        Assert.True(g.Logged("phone: (555) 123-4567"));
    }
}
