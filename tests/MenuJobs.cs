/*
 * Drives the menu scenes through xUnit facts. Each fact builds a fresh Game with a fixed seed and
 * a temporary save folder, then issues the host's text commands (click, wait, key, toggle, slide,
 * call) and asserts on scene objects, GameManager state and the captured log. Several facts
 * dispose one Game and start another on the same SaveDir to check what survives a restart, so the
 * first block must finish before the second reads the folder. Save fields are written straight
 * through Game.GM before commands run, so a fact can start with chosen gold, luck or owned items.
 * Disposal asserts that Engine.Errors is empty, so any engine error also fails the fact.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 14: the menu, run through the host's scenes with its own commands.</summary>
public class MenuJobs
{
    /// <summary>
    /// Reads the clip name from the GameManager's AudioSource, so the checks can tell the opening
    /// track (bg0) from the main menu track (bg1) by name alone.
    /// </summary>
    static string Bg => Game.GM.GetComponent<AudioSource>().clip.name;

    [Fact]
    public void Job01_StartUpLoadsOpenSceneThenMainSceneWithMusicAndDailyPanel()
    {
        using var g = new Game();
        // At 0.52 s the loading panel must still be up; the next 0.5 s lets OpenUI load, so
        // splitting the wait checks both moments in one run.
        g.Do("wait 0.52");
        Assert.True(Commands.Find("Canvas/loadPanel").activeSelf);
        g.Do("wait 0.5");
        Assert.NotNull(Game.Find<OpenUI>("Canvas"));
        Assert.Equal("bg0", Bg);
        // Animator.lastState records which animation was triggered last, so opening and then
        // closing the daily panel shows up as two different states.
        g.Do("click Canvas/DailyButton");
        Assert.Equal("daily_appear", Game.Find<Animator>("Canvas/DailyPenal").lastState);
        g.Do("click Canvas/DailyQuit");
        Assert.Equal("daily_quit", Game.Find<Animator>("Canvas/DailyPenal").lastState);
        g.Do("click Canvas/GoButton", "wait 1");
        Assert.NotNull(Game.Find<MainUI>("Canvas"));
        Assert.Equal("当前版本：1.0", Game.Find<Text>("Canvas/Version").text);
        Assert.Equal("bg1", Bg);
    }

    [Fact]
    public void Job02_TutorialStepsOneKeyEachThenRemovesItselfAndIsSavedSeen()
    {
        string dir;
        using (var g = new Game())
        {
            // These are ToMenu's first steps written out by hand, because ToMenu keeps pressing
            // Space until the guide is gone and the steps could no longer be checked.
            g.Do("wait 1", "click Canvas/GoButton", "wait 1");
            var guide = Game.Find<NoviceGuideTipsUI>("Canvas/GuidePanel(Clone)");
            g.Do("key Space");
            // One Space press takes currentStep from 0 to 1 and hides step0, so each key advances
            // exactly one step.
            Assert.Equal(1, guide.currentStep);
            Assert.StartsWith("这里是训练模式", guide.guideText.text);
            Assert.False(Commands.Find("Canvas/GuidePanel(Clone)/step0").activeSelf);
            // The highlight moves over the button each line speaks of.
            Transform highlight = Commands.Find("Canvas/GuidePanel(Clone)/Highlight").transform;
            // The wait lets the highlight finish its move before the positions are compared within
            // 0.01 units.
            g.Do("wait 1");
            Assert.True((Commands.Find("Canvas/TrainButton").transform.position - highlight.position).magnitude < 0.01f);
            g.Do("key Space", "wait 1");
            Assert.True((Commands.Find("Canvas/UnilimitedButton").transform.position - highlight.position).magnitude < 0.01f);
            // With the two presses above, this makes 13 Space presses in total, after which the
            // cloned guide panel must have destroyed itself.
            for (int i = 2; i < 13; i++) g.Do("key Space");
            Assert.Null(GameObject.Find("Canvas/GuidePanel(Clone)"));
            dir = g.SaveDir;
        }
        // The new Game reads the folder written above, so the guide stays away and savePlayer
        // entry 0 keeps the 1 saved by the first run.
        using (var g = new Game(saveDir: dir))
        {
            g.Do("wait 1", "click Canvas/GoButton", "wait 1");
            Assert.Null(GameObject.Find("Canvas/GuidePanel(Clone)"));
            Assert.Equal(1, Game.GM.savePlayer.savePlayer[0]);
        }
    }

    [Fact]
    public void Job03_SettingsSlidersSaveAndThreeClickReset()
    {
        string dir;
        using (var g = new Game().ToMenu())
        {
            // The short wait lets the sliders' handlers run: music acts on the GameManager's
            // AudioSource volume at once, while audio is read back from Save.
            g.Do("click Canvas/SetButton", "slide Canvas/SetPanelUI/audio 0.3", "slide Canvas/SetPanelUI/music 0.2", "wait 0.1");
            Assert.Equal(0.3f, Game.GM.Save.isAudio);
            Assert.Equal(0.2f, Game.GM.GetComponent<AudioSource>().volume);
            g.Do("click Canvas/SetPanelUI/save");
            dir = g.SaveDir;
        }
        using (var g = new Game(saveDir: dir).ToMenu())
        {
            Assert.Equal(0.2f, Game.GM.Save.isMusic);
            // Reset needs three clicks: after two, the log holds the repeat prompt and no quit is
            // requested; the third click requests quit.
            g.Do("click Canvas/SetButton", "click Canvas/SetPanelUI/reset", "click Canvas/SetPanelUI/reset");
            Assert.True(g.Logged("请重复点击1次进行存档重置"));
            Assert.False(Engine.QuitRequested);
            g.Do("click Canvas/SetPanelUI/reset");
            Assert.True(Engine.QuitRequested);
        }
        // Opened without ToMenu, this run only reads the reset save: music back to 1 and
        // savePlayer entry 0, which Job02 shows finishing the guide sets to 1, back to 0.
        using (var g = new Game(saveDir: dir))
        {
            Assert.Equal(1f, Game.GM.Save.isMusic);
            Assert.Equal(0, Game.GM.savePlayer.savePlayer[0]);
        }
    }

    [Fact]
    public void Job04_InfoPanelPagesAndDailySignInPaysOnce()
    {
        string dir;
        using (var g = new Game().ToMenu())
        {
            // The page toggles act as a group: turning one on shows its page and hides the page
            // shown before.
            g.Do("click Canvas/ActiveButton", "toggle Canvas/ActiveUI/questionToggle on");
            Assert.True(Commands.Find("Canvas/ActiveUI/questionPage").activeSelf);
            Assert.False(Commands.Find("Canvas/ActiveUI/activePage").activeSelf);
            g.Do("toggle Canvas/ActiveUI/signToggle on");
            Assert.True(Commands.Find("Canvas/ActiveUI/signPage").activeSelf);
            Assert.False(Commands.Find("Canvas/ActiveUI/questionPage").activeSelf);
            // Clicked twice on purpose: gold ending at 40 shows that only the first click pays.
            g.Do("click Canvas/ActiveUI/signPage/signButton", "click Canvas/ActiveUI/signPage/signButton");
            Assert.Equal(40, Game.GM.Save.gold);
            Assert.Equal("签到成功，金币+40", Game.Find<Text>("Canvas/ActiveUI/signPage/goldText").text);
            g.Do("click Canvas/ActiveUI/close", "wait 1", "click Canvas/ActiveButton", "toggle Canvas/ActiveUI/signToggle on");
            Assert.False(Game.Find<Button>("Canvas/ActiveUI/signPage/signButton").interactable);
            dir = g.SaveDir;
        }
        // After a restart the day stays signed and the gold is kept.
        using (new Game(saveDir: dir)) Assert.Equal(40, Game.GM.Save.gold);
    }

    [Fact]
    public void Job05_WheelSpinsCostGoldAndFullLuckForcesTheRareTable()
    {
        using var g = new Game().ToMenu();
        // Luck starts at 98, so this spin brings it to 99 and the next spin is the hundredth.
        Game.GM.Save.gold = 300;
        Game.GM.savePlayer.luckyNum = 98;
        g.Do("click Canvas/MarketButton", "call Canvas/MarketUI MarketUI.OneTurnTable");
        Assert.Equal(99, Game.GM.savePlayer.luckyNum);
        int afterOne = Game.GM.Save.gold;
        // 300 gold less the spin's cost of 30 gives 270; the upper bound lets the prize itself add
        // up to 15 gold back.
        Assert.InRange(afterOne, 270, 270 + 15);
        // The wait and the Space press close the reward pop-up before the next spin is called.
        g.Do("wait 2", "key Space", "call Canvas/MarketUI MarketUI.OneTurnTable");
        // The hundredth spin draws from the rare table, which resets luck.
        Assert.Equal(0, Game.GM.savePlayer.luckyNum);
        Game.GM.Save.gold = 270;
        g.Do("wait 2", "key Space", "call Canvas/MarketUI MarketUI.TenTurnTable", "wait 2");
        Assert.Equal(10, Commands.Find("Canvas/GetPanel/panel").transform.childCount);
        Game.GM.Save.gold = 29;
        // 29 gold is one short of a single spin's 30, so the spin is refused, gold is untouched
        // and the shortage is logged.
        g.Do("call Canvas/MarketUI MarketUI.OneTurnTable");
        Assert.Equal(29, Game.GM.Save.gold);
        Assert.True(g.Logged("金币不足"));
    }

    [Fact]
    public void Job06_HeroesAreBoughtAtTheirPriceOnce()
    {
        using var g = new Game().ToMenu();
        // Cargo1 takes 120 down to 70, so that hero costs 50 and is marked owned in savePlayer
        // entry 1.
        Game.GM.Save.gold = 120;
        g.Do("click Canvas/MarketButton", "call Canvas/MarketUI MarketUI.Cargo1");
        Assert.Equal(70, Game.GM.Save.gold);
        Assert.Equal(1, Game.GM.savePlayer.savePlayer[1]);
        g.Do("call Canvas/MarketUI MarketUI.Cargo1");
        Assert.True(g.Logged("已拥有该角色"));
        // With 70 gold left, Cargo2 is refused and its entry stays 0; Job07 buys it with 100, so
        // its price is above 70 and at most 100.
        g.Do("call Canvas/MarketUI MarketUI.Cargo2");
        Assert.True(g.Logged("金币不足"));
        Assert.Equal(70, Game.GM.Save.gold);
        Assert.Equal(0, Game.GM.savePlayer.savePlayer[2]);
    }

    [Fact]
    public void Job07_HeroSelectOnlyOwnedAndShowsTheHerosData()
    {
        string dir;
        using (var g = new Game().ToMenu())
        {
            Game.GM.Save.gold = 100;
            // Buying the second hero makes Toggle2 usable; Toggle5 is still unowned, so the toggle
            // command only logs that it could not switch it.
            g.Do("click Canvas/MarketButton", "call Canvas/MarketUI MarketUI.Cargo2", "click Canvas/MarketUI/close", "wait 1");
            g.Do("click Canvas/FigureButton", "toggle Canvas/FigureUI/Toggle5 on");
            Assert.True(g.Logged("toggle not interactable"));
            g.Do("toggle Canvas/FigureUI/Toggle2 on");
            Assert.Equal("Yida", Game.GM.Save.choosename);
            Assert.Contains("角色：猪益达", Game.Find<Text>("Canvas/FigureUI/informationPanel/dataText").text);
            dir = g.SaveDir;
        }
        using (new Game(saveDir: dir)) Assert.Equal("Yida", Game.GM.Save.choosename);
    }

    [Fact]
    public void Job08_DrinkIsBoughtAppliedInTheNextRoomAndUsedUp()
    {
        using var g = new Game().ToMenu();
        Game.GM.Save.gold = 60;
        g.Do("click Canvas/DrinkButton", "call Canvas/DrinkUI DrinkUI.Drink4");
        // 60 less 30 for Drink4 leaves just enough for the second drink bought after returning to
        // the menu.
        Assert.Equal(30, Game.GM.Save.gold);
        Assert.Equal(4, Game.GM.savePlayer.drink);
        Assert.StartsWith("鸡尾酒", Game.Find<DrinkUI>("Canvas/DrinkUI").drinkText.text);
        g.Do("click Canvas/TrainButton", "wait 1");
        Assert.True(Game.Room.player.Resurrection);
        Assert.Equal(4, Game.GM.savePlayer.drink);
        // LoadLevel is called directly on StaticManager to leave the room.
        g.Do("call StaticManager GameManager.LoadLevel MainScene", "wait 1", "click Canvas/DrinkButton", "call Canvas/DrinkUI DrinkUI.Drink2");
        g.Do("click Canvas/UnilimitedButton", "click Canvas/UnilimitedUI/easy", "wait 1");
        // The easy endless floor applies the newly bought Drink2, seen as a roit of 15, and uses
        // it up, so the saved drink returns to 0.
        Assert.Equal(15, Game.Room.player.roit);
        Assert.Equal(0, Game.GM.savePlayer.drink);
    }

    [Fact]
    public void Job09_TreasureWorkshopChoosesAndUpgrades()
    {
        // Seed 3 fixes which upgrade rolls succeed, so the success count read from the log repeats
        // from run to run.
        using var g = new Game(seed: 3).ToMenu();
        Game.GM.savePlayer.saveTreasure[1] = 1;
        g.Do("click Canvas/TreasureButton");
        // Owning treasure 1 unlocks button 2 but not button 3, so button and toggle indices run
        // one above the treasure index; Toggle2 choosing treasure 1 below shows the same.
        Assert.True(Game.Find<TreasureUI>("Canvas/TreasureUI").btn[2].interactable);
        Assert.False(Game.Find<TreasureUI>("Canvas/TreasureUI").btn[3].interactable);
        // With no treasure chosen, strengthening only logs a message and spends nothing.
        g.Do("call Canvas/TreasureUI TreasureUI.StrengthenByGoldButton");
        Assert.True(g.Logged("强化了个寂寞"));
        g.Do("toggle Canvas/TreasureUI/Toggle2 on");
        Assert.False(Game.Find<Toggle>("Canvas/TreasureUI/Toggle0").isOn);
        Assert.Equal(1, Game.GM.Save.chooseTreasure);
        Assert.StartsWith("【爱情椅】", Game.Find<Text>("Canvas/TreasureUI/informationPanel/TreasureInformationText").text);
        Game.GM.Save.gold = 100;
        Game.GM.Save.room = 50;
        // One gold upgrade uses up the 100 gold and one gear upgrade the 50 gear; the second gear
        // upgrade finds none left and logs the shortage.
        g.Do("call Canvas/TreasureUI TreasureUI.StrengthenByGoldButton", "call Canvas/TreasureUI TreasureUI.StrengthenByGearButton", "call Canvas/TreasureUI TreasureUI.StrengthenByGearButton");
        Assert.Equal(0, Game.GM.Save.gold);
        Assert.Equal(0, Game.GM.Save.room);
        Assert.True(g.Logged("零件不足"));
        // Any attempt may fail, so the expected level is 1 plus the number of logged successes
        // rather than a fixed value.
        int successes = g.Log.Count(l => l.EndsWith("强化成功"));
        Assert.Equal(1 + successes, Game.GM.savePlayer.saveTreasure[1]);
    }

    [Fact]
    public void Job10_TaskIsRefreshedAcceptedCompletedByTheBossKillAndPaid()
    {
        using var g = new Game().ToMenu();
        Game.GM.Save.gold = 10;
        // Refreshing costs 10 gold, taking the balance from 10 to 0.
        g.Do("click Canvas/TaskButton", "call Canvas/TaskUI TaskUI.RefreshTask");
        Assert.Equal(0, Game.GM.Save.gold);
        TaskManager task = Game.Find<TaskManager>("StaticManager");
        g.Do("click Canvas/TaskUI/acceptButton");
        Assert.Equal(1, task.isSuccessTask);
        Game.GM.Save.choosename = task.t_player;
        // The task's boss name is looked up in this six-name list, and its position becomes the
        // boss index passed to SetLevel; Array.IndexOf gives -1 for a name that is not listed.
        Game.GM.SetLevel(0, new[] { 1, 1, 12 }, true, false, System.Array.IndexOf(new[] { "PepperKing", "VirusKing", "ToothbrushKing", "Tiger", "Mouse", "Qiye" }, task.t_boss), 0, 0);
        GameManager.SceneIndex = SceneIndex.剧情一;
        g.Do("call StaticManager GameManager.LoadLevel Level", "wait 2", "key Space", "wait 1");
        // Killing the task's boss while playing the task's hero moves isSuccessTask from 1, set on
        // accepting, to 2.
        RoomJobs.Kill(g, Game.Room.enemyManager.Boss.GetComponent<BossFather>());
        Assert.Equal(2, task.isSuccessTask);
        g.Do("call StaticManager GameManager.LoadLevel MainScene", "wait 1", "click Canvas/TaskButton");
        // Gold and reward are read just before the claim, so the expected total does not depend on
        // what the fight paid.
        int gold = Game.GM.Save.gold, reward = task.t_gold;
        g.Do("click Canvas/TaskUI/acceptButton");
        // Claiming pays the reward, then draws the next task for 10 gold.
        Assert.Equal(gold + reward - 10, Game.GM.Save.gold);
        Assert.Equal(0, task.isSuccessTask);
    }

    [Fact]
    public void Job11_BagShowsPicksEquipsAndUpgradesEquipmentThatRaisesStats()
    {
        string dir;
        using (var g = new Game(seed: 2).ToMenu())
        {
            Game.GM.savePlayer.saveEquip[5] = 1;
            Game.GM.Save.room = 1000;
            g.Do("click Canvas/BagButton", "click Canvas/BagUI/Grid/slot5");
            Assert.StartsWith("【短裤】", Game.Find<Text>("Canvas/BagUI/infoPanel/itemInfo").text);
            g.Do("click Canvas/BagUI/equip");
            while (Game.GM.savePlayer.saveEquip[5] < 3) g.Do("click Canvas/BagUI/upgrade");
            Assert.Equal(5, Game.GM.Bag.Armor.id);
            // Reaching level 3 must have cost at least 100 gear; the exact price is not pinned.
            Assert.True(Game.GM.Save.room <= 1000 - 100);
            dir = g.SaveDir;
        }
        // After a restart the level is kept and the armor still worn; picked again in the bag and
        // upgraded once more, it gives the next room the new level's stats.
        using (var g = new Game(seed: 2, saveDir: dir).ToMenu())
        {
            // The second Game reuses the folder and the seed, and reads back the level 3 written
            // by the upgrades above.
            Assert.Equal(3, Game.GM.savePlayer.saveEquip[5]);
            g.Do("click Canvas/BagButton", "click Canvas/BagUI/Grid/slot5");
            while (Game.GM.savePlayer.saveEquip[5] < 4) g.Do("click Canvas/BagUI/upgrade");
            g.Do("click Canvas/TrainButton", "wait 1");
            // 短裤 at level 4: 15% + 3 * 2% more max health, and 2 + 3 * 1 more on the base block of 5.
            Assert.Equal(100 + 21, Game.Room.player.health_max);
            Assert.Equal(5 + 5, Game.Room.player.goard);
        }
    }

    [Fact]
    public void Job12_BossAtlasListsEveryEnemyRowAndTheBestFloor()
    {
        using var g = new Game().ToMenu();
        Game.GM.savePlayer.highLevel = 7;
        // The short wait lets the atlas fill its rows; six children under Content are its rows,
        // and one enemy name is found in the log.
        g.Do("click Canvas/RankingButton", "wait 0.1");
        Assert.Equal(6, Commands.Find("Canvas/RankingUI/Content").transform.childCount);
        Assert.True(g.Logged("猪七爷"));
        Assert.Equal("无尽模式最高通关层数：7", Game.Find<Text>("Canvas/RankingUI/UnilimiteText").text);
    }

    [Fact]
    public void Job13_GoldLabelsButtonsAndTheWalkersBubblePaysOnce()
    {
        using var g = new Game().ToMenu();
        g.Do("click Canvas/GoldUI/GoldButton", "click Canvas/GoldUI/GearButton", "wait 0.1");
        Assert.Equal("100", Game.Find<Text>("Canvas/GoldUI/goldText").text);
        Assert.Equal("100", Game.Find<Text>("Canvas/GoldUI/gearText").text);
        g.Do("wait 4");
        // After four seconds exactly one scene object carries both PlayerMove and UIFollow, the
        // menu walker.
        Assert.Single(Engine.SceneObjects(), o => o.GetComponent<PlayerMove>() != null && o.GetComponent<UIFollow>() != null);
        Assert.NotEqual("", Game.Find<Text>("Canvas/Bubble/tip").text);
        // Clicked twice, the bubble adds just 1 to the 100 shown by the label, so the second click
        // pays nothing.
        g.Do("click Canvas/Bubble/button", "click Canvas/Bubble/button");
        Assert.Equal(101, Game.GM.Save.gold);
        g.Do("wait 27");
        Assert.True(Game.Find<Button>("Canvas/Bubble/button").interactable);
    }

    [Fact]
    public void Job14_RewardPopUpClosesOnAKeyAfterOneSecond()
    {
        using var g = new Game().ToMenu();
        Game.GM.Save.gold = 30;
        // At 1.7 seconds after the spin the first Space comes too early and the pop-up stays; one
        // second later the same key closes it and clears its children.
        g.Do("click Canvas/MarketButton", "call Canvas/MarketUI MarketUI.OneTurnTable", "wait 1.7", "key Space");
        Assert.True(Commands.Find("Canvas/GetPanel").activeSelf);
        g.Do("wait 1", "key Space");
        Assert.False(Commands.Find("Canvas/GetPanel").activeSelf);
        Assert.Equal(0, Commands.Find("Canvas/GetPanel/panel").transform.childCount);
    }
}
