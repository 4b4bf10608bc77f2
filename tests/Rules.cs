/*
 * Unit tests that drive the game through a Game harness and check its rules from the outside. Most
 * tests build a Game, often go to the menu with ToMenu, script clicks and waits through Do, then
 * set fields on the live player, enemy or managers and read the results. Game.GM and Game.Room
 * expose the current manager and room, so each test disposes its Game through using before the
 * next one starts.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, with their branches and error paths.</summary>
public class Rules
{
    [Fact]
    public void ConfigDataKeysRowsByFirstColumnSkipsRowOneAndRejectsRepeatedIds()
    {
        // The first row names the columns and the second row is skipped. The rows that follow are
        // keyed by their first cell, so only "0" and "7" become keys.
        var data = new ConfigData("ID\tname\n编号\t名字\n0\tA\n7\tB");
        Assert.Equal(new[] { "0", "7" }, data.dataDic.Keys);
        Assert.Equal("B", data.GetOneById("7")["name"]);
        Assert.Null(data.GetOneById("1"));
        // The repeated id "0" makes construction throw rather than keep one of the rows.
        Assert.Throws<ArgumentException>(() => new ConfigData("ID\tname\nx\tx\n0\tA\n0\tB"));
    }

    [Fact]
    public void EncryptionRoundTripsAndAWrongKeyGivesEmptyText()
    {
        using var g = new Game();
        string secret = EncryptionTool.EncryptString("{\"gold\":5}", "key1");
        Assert.NotEqual("{\"gold\":5}", secret);
        Assert.Equal("{\"gold\":5}", EncryptionTool.DecryptString(secret, "key1"));
        // A wrong key and input that is not base64 both come back as an empty string instead of
        // throwing.
        Assert.Equal("", EncryptionTool.DecryptString(secret, "key2"));
        Assert.Equal("", EncryptionTool.DecryptString("not base64!", "key1"));
    }

    [Fact]
    public void SavesSurviveARestart()
    {
        string dir;
        using (var g = new Game().ToMenu())
        {
            Game.GM.Save.gold = 321;
            Game.GM.savePlayer.savePlayer[4] = 1;
            Game.GM.savePlayer.highLevel = 9;
            Game.GM.savePlayer.chooseWeapon = 19;
            Game.GM.savePlayerLevel.gali_Level = 7;
            g.Do("save");
            dir = g.SaveDir;
        }
        // The second Game reads the directory the first one wrote to, so these checks only pass if
        // the values were stored by "save".
        using (new Game(saveDir: dir))
        {
            Assert.Equal(321, Game.GM.Save.gold);
            Assert.Equal(1, Game.GM.savePlayer.savePlayer[4]);
            Assert.Equal(9, Game.GM.savePlayer.highLevel);
            Assert.Equal(7, Game.GM.savePlayerLevel.gali_Level);
            // Setting chooseWeapon to 19 before saving is what puts item 19 in the bag after the
            // restart. No armor was chosen, so Armor stays null.
            Assert.Equal(19, Game.GM.Bag.Weapon.id);
            Assert.Null(Game.GM.Bag.Armor);
        }
    }

    /// <summary>
    /// Starts a training room, waits three seconds for enemies to spawn, and returns the first
    /// enemy that is not null.
    /// </summary>
    static EnemyFather Minion(Game g)
    {
        g.ToMenu().Do("click Canvas/TrainButton", "wait 3");
        return (EnemyFather)Game.Room.enemyManager.EnemyList.First(e => e != null);
    }

    [Fact]
    public void EnemyDamageIsCutByDefenceUpTo80PercentWithAFloorOf5CritsAndPiercing()
    {
        using var g = new Game();
        EnemyFather e = Minion(g);
        int Hurt(int goard, int num, int kind)
        {
            e.goard = goard;
            e.health = 10000;
            e.Hit(num, e.transform, 0, 0, kind);
            return 10000 - e.health;
        }
        // Defence 30 cuts 100 down to 70. Defence 95 still lets 20 through, so the cut stops at
        // 80%. A hit of 6 drops to 4.2 and is raised to the floor of 5. Kind 1 turns the 70 into
        // 105, which is 1.5 times as much. Kind 2 ignores defence.
        Assert.Equal(70, Hurt(30, 100, 0));
        Assert.Equal(20, Hurt(95, 100, 0));
        Assert.Equal(5, Hurt(30, 6, 0));
        Assert.Equal(105, Hurt(30, 100, 1));
        Assert.Equal(5, Hurt(90, 20, 1));
        Assert.Equal(100, Hurt(95, 100, 2));
    }

    [Fact]
    public void HeroHitsAreBlockedByGoardUpTo90PercentAndTheReviveIsUsedOnce()
    {
        using var g = new Game().ToMenu();
        g.Do("click Canvas/TrainButton", "wait 1");
        PlayerFather p = Game.Room.player;
        int Hurt(float goard, int num, bool trueHit = false)
        {
            p.goard = goard;
            p.health = 1000;
            p.health_max = 1000;
            p.Hit(num, p.transform, 0, 0, trueHit);
            return 1000 - p.health;
        }
        // Goard 25 cuts 40 down to 30, and goard 95 is capped at 90%, so 10 of 100 gets through. A
        // raw 4 is raised to the floor of 5. A true hit ignores goard.
        Assert.Equal(30, Hurt(25, 40));
        Assert.Equal(10, Hurt(95, 100));
        Assert.Equal(5, Hurt(25, 4));
        Assert.Equal(40, Hurt(95, 40, true));
        p.Resurrection = true;
        p.Hit(5000, p.transform, 0, 0, true);
        // The first lethal hit spends the revive: health goes back to health_max and the flag is
        // cleared. The second lethal hit kills.
        Assert.Equal((1000, false, false), (p.health, p.isDie, p.Resurrection));
        p.Hit(5000, p.transform, 0, 0, true);
        Assert.True(p.isDie);
    }

    [Fact]
    public void LoadDataGrowsStatsByLevelThenAppliesArmorBeforeWeaponAndCapsAt100()
    {
        using var g = new Game().ToMenu();
        Game.GM.savePlayerLevel.xiaobu_Level = 5;
        Game.GM.savePlayer.saveEquip[5] = 1;
        Game.GM.savePlayer.saveEquip[19] = 1;
        Game.GM.Bag.Armor = BagManager.GetItem(5);
        Game.GM.Bag.Weapon = BagManager.GetItem(19);
        g.Do("click Canvas/TrainButton", "wait 1");
        PlayerFather p = Game.Room.player;
        // Level 5: 100 + 12 * 4 health, 20 + 3 * 4 power; armor +15% health and +2 goard; weapon +16% power and +2 roit.
        Assert.Equal((170, 170, 37, 7, 7f), (p.health_max, p.health, p.power, p.roit, p.goard));
        // LoadData clamps a level above 100 back to 100. The test only checks that health_max is
        // still 170 afterwards.
        p.level = 101;
        p.LoadData();
        Assert.Equal((100, 170), (p.level, p.health_max));
    }

    [Fact]
    public void BuffKindsChangeTheirOwnStatAndUnknownKindsNothing()
    {
        using var g = new Game().ToMenu();
        g.Do("click Canvas/TrainButton", "wait 1");
        ManagerFather m = Game.Room;
        PlayerFather p = m.player;
        // Kind 1 heals 15 of 100 health_max, so health goes from 50 to 65 before kind 2 raises
        // health_max to 110. Kind 0 adds 10% to a power of 57, giving 62.7, and the result is
        // truncated to 62.
        p.power = 57;
        p.health = 50;
        m.roomLevel = 4;
        m.BuffAdd(new Vector2(0, 10));
        m.BuffAdd(new Vector2(1, 15));
        m.BuffAdd(new Vector2(2, 10));
        m.BuffAdd(new Vector2(3, 7));
        m.BuffAdd(new Vector2(4, 3));
        m.BuffAdd(new Vector2(5, 9));
        m.BuffAdd(new Vector2(6, 11));
        m.BuffAdd(new Vector2(7, 0));
        m.BuffAdd(new Vector2(8, 4));
        m.BuffAdd(new Vector2(9, 6));
        m.BuffAdd(new Vector2(12, 6));
        Assert.Equal((62, 65, 110), (p.power, p.health, p.health_max));
        Assert.Equal((100 + 7, 8, 9, 9f), (p.blue, p.roit, p.exp, p.goard));
        Assert.Equal((11, 6, 3), (Game.GM.Save.gold, Game.GM.Save.room, m.roomLevel));
        // Kind 12 has no effect. It only writes the "meiyou" log line.
        Assert.True(g.Logged("meiyou"));
        Assert.StartsWith("【攻击力+10%】\n【恢复生命值15%】", m.buffStr);
    }

    [Fact]
    public void RareDrawRerollsOwnedPrizesUntilTheGoldPack()
    {
        using var g = new Game().ToMenu();
        // With every hero and every treasure already owned, each roll is redrawn until it lands on
        // the gold pack. Gold ends at exactly 200, and the luck counter goes back to zero.
        for (int i = 0; i < 11; i++) Game.GM.savePlayer.savePlayer[i] = 1;
        for (int i = 0; i < 6; i++) Game.GM.savePlayer.saveTreasure[i] = 1;
        Game.GM.savePlayer.luckyNum = 99;
        Game.GM.Save.gold = 30;
        g.Do("click Canvas/MarketButton", "call Canvas/MarketUI MarketUI.OneTurnTable", "wait 2");
        Assert.Equal(200, Game.GM.Save.gold);
        Assert.Equal(0, Game.GM.savePlayer.luckyNum);
        Assert.Equal("恭喜获得200金币大礼包", Game.Find<UnityEngine.UI.Text>("Canvas/GetPanel").text);
    }

    [Fact]
    public void TaskCompletesOnlyWhenActiveForTheRightHeroAndBossAndOnlyOnce()
    {
        using var g = new Game();
        var task = Game.Find<TaskManager>("StaticManager");
        task.TaskInformation("Dali", "Tiger", 30, "x");
        task.isSuccessTask = 0;
        task.TaskAddListener();
        // State 0 means the task is inactive, so a matching broadcast is ignored. In state 1, a
        // broadcast with the wrong hero changes nothing, while the right hero and boss pair, with
        // the "(Clone)" names, moves it to 2.
        EventCenter.Broadcast(EventType.Task, "Dali(Clone)", "Tiger(Clone)");
        Assert.Equal(0, task.isSuccessTask);
        task.isSuccessTask = 1;
        EventCenter.Broadcast(EventType.Task, "Gali(Clone)", "Tiger(Clone)");
        Assert.Equal(1, task.isSuccessTask);
        EventCenter.Broadcast(EventType.Task, "Dali(Clone)", "Tiger(Clone)");
        Assert.Equal(2, task.isSuccessTask);
        task.isSuccessTask = 1;
        // The listener has already acted once, so a later matching broadcast does not complete the
        // task again.
        EventCenter.Broadcast(EventType.Task, "Dali(Clone)", "Tiger(Clone)");
        Assert.Equal(1, task.isSuccessTask);
    }

    [Fact]
    public void OnlyAFirstStoryClearPays50AndOpensTheNextStage()
    {
        using var g = RoomJobs.Level(0, true, 1, false, 0);
        GameManager.SceneIndex = SceneIndex.剧情六;
        Game.GM.savePlayer.ChooseLevel[5] = 1;
        SpeakUI speak = Game.Find<SpeakUI>("Canvas/SpeakUI");
        // The first clear pays 50, marks stage 5 as 2 and opens stage 6. A repeat clear pays
        // between 5 and 10 and leaves the stages as they are.
        Assert.Equal(50, speak.SaveLevel());
        Assert.Equal(new[] { 2, 1 }, Game.GM.savePlayer.ChooseLevel.Skip(5));
        Assert.InRange(speak.SaveLevel(), 5, 10);
        Assert.Equal(new[] { 2, 1 }, Game.GM.savePlayer.ChooseLevel.Skip(5));
    }

    [Fact]
    public void PhoneValidatorFormatsDigitsRejectsOthersAndStopsAt14Characters()
    {
        var v = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = "";
        int pos = 0;
        // A letter is rejected by returning char 0, and the text is left as it was.
        Assert.Equal((char)0, v.Validate(ref text, ref pos, 'a'));
        Assert.Equal("", text);
        foreach (char c in "555") v.Validate(ref text, ref pos, c);
        Assert.Equal(("(555) ", 6), (text, pos));
        // Digits past the 14-character limit are ignored.
        foreach (char c in "1234567999") v.Validate(ref text, ref pos, c);
        Assert.Equal("(555) 123-4567", text);
    }
}
