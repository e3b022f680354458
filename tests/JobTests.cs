/*
 * Plays the game end to end from the main menu and checks what each feature does to the game
 * state. Every test starts from the fresh state that the Play constructor builds: PlayerPrefs are
 * cleared, the random seed is 5, and printed lines are captured in Out. A test drives the game
 * with text commands through Do, or with the Player host hooks, and sometimes sets GameManager
 * fields or PlayerPrefs keys first to reach a state quickly. It then asserts on M, on saved keys
 * and on the captured lines. Every test ends with NoErrors, which fails on any line starting with
 * "error" or "?".
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played from the main menu as a player would.
/// </summary>
public class JobTests : Play
{
    /// <summary>
    /// Looks the object up by path with Commands.Find and calls GetComponent on the result. A path
    /// that finds nothing throws a NullReferenceException instead of returning null.
    /// </summary>
    static T Find<T>(string path) where T : Component
    {
        return Commands.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// Keeps only the objects active in their hierarchy, in the creation order of Player.Objects,
    /// and takes at most one component of type T from each. Objects without one are dropped.
    /// </summary>
    static T[] All<T>() where T : Component
    {
        return Player.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    /// <summary>
    /// Reads the text of a TextMesh at a path; it throws the same way Find does when nothing
    /// matches.
    /// </summary>
    static string Text(string path)
    {
        return Find<TextMesh>(path).text;
    }

    /// <summary>
    /// The service lines come from the Commands.Start call in the constructor, so they are in Out
    /// before any command runs. Said accepts them anywhere in a line.
    /// </summary>
    [Fact]
    public void MainMenuStartsTheServicesAndPlayOpensTheMap()
    {
        Assert.True(Said("billing: store initialized") && Said("facebook: initialized") && Said("play games: activated"));
        Assert.True(Said("play MenuMusic"));
        Do("tap ButtonPlay");
        Assert.Equal("Map", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void MapShowsReachedLevelsAndTheLevelPopUp()
    {
        // Both values are set before the map is built, so it shows levels 1 to 3 as reached and
        // the achievement saved for level 2.
        M.Level = 3;
        PlayerPrefs.SetInt("lvl2Barbarian", 1);
        ToMap();
        Lvl[] lvls = All<Lvl>().OrderBy(l => l.lvl).ToArray();
        // Sorted by lvl, the first three levels are Active, the fourth shows as Boss and the fifth
        // is still Inactive.
        Assert.Equal(new[] { lvlState.Active, lvlState.Active, lvlState.Active, lvlState.Boss, lvlState.Inactive },
            lvls.Take(5).Select(l => l.state));
        // Level 2 is the one whose achievement key was saved, so its copper marker is enabled.
        Assert.True(lvls[1].copper.enabled);
        float x = M.Map.transform.position.x;
        // The drag moves the mouse 300 px left in ten frames of 30 px each, so the map's x must
        // decrease.
        Do("drag Map -300", "wait 1");
        Assert.True(M.Map.transform.position.x < x);
        Do("tap Lvl#2", "wait 1");
        Assert.Equal("Level 2", M.PopUp.levelLabel.text);
        // The Color32 converts to a Color by dividing each channel by 255. The label's color is
        // then compared exactly.
        Assert.Equal((Color)new Color32(83, 56, 53, 255), M.PopUp.achievementLabels[0].color);
        Do("tap NextLevel", "wait 1");
        Assert.Equal("Level 3", M.PopUp.levelLabel.text);
        Do("tap Battle", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void ABattlePlayedToAWinSavesTheScoreAndReachesTheNextLevel()
    {
        // Set before the battle starts, so the builder lays out the narrower board.
        M.widthPercent = 0.8f;
        ToBattle(1);
        Assert.Equal(15, M.Units.Count);
        // A board narrowed by its side margins ends as far from the right edge as it starts from the left.
        Vector3 right = Camera.main.WorldToScreenPoint(M.Units[new Vector2(M.width - 1, 0)].transform.position);
        // With the stub's 640 px screen, the right edge (unit centre plus half a unit) must sit at
        // 640 minus sideOffset. The comparison is rounded to one decimal place.
        Assert.Equal(Screen.width - M.Builder.sideOffset, right.x + M.Builder.unitWidth / 2, 1);
        Assert.Equal(5, M.EnemyUnits.Count);
        Do("wait 4.5");
        // Animator.Last records the last trigger set, so this finds an effect that was sent "Tip"
        // during the 4.5 s wait.
        Assert.Contains(All<Effect>(), e => e.anim.Last == "Tip");
        // Plays up to 60 moves until gameIsOver, then runs 3 more seconds for the end-of-level
        // screen.
        PlayUntilOver();
        Assert.True(M.won);
        Assert.True(M.turn >= 2 && Said("sound Spawn"));
        Assert.Equal(2, M.Level);
        Assert.True(M.PopUp.victory.enabled && Said("sound Victory"));
        // The score is saved encrypted under "Level1Score" with "Level1" as the second argument,
        // and Decrypt with the same argument must give it back.
        Assert.Equal(M.score, M.Decrypt(PlayerPrefs.GetString("Level1Score"), "Level1"));
        Assert.Equal("Score: " + M.score, M.PopUp.score.text);
        // The coin reward arrives over the 10 s wait, with its last coin sound.
        Do("wait 10");
        Assert.True(M.Coins > 0 && Said("sound CoinLast"));
        NoErrors();
    }

    [Fact]
    public void ABattleLostBreaksACrystalAndRetryNeedsOne()
    {
        ToBattle(1);
        // Crystals is set after ToBattle, so the loss has exactly one crystal to break, leaving 0.
        M.Crystals = 1;
        // The troops' blows leave one life and an archer's arrow takes it.
        M.life = M.width;
        M.EnemyUnits[Vector2.zero].Become(unit.archer);
        M.AI.Play();
        Do("wait 5");
        Assert.False(M.won);
        Assert.Equal(0, M.Crystals);
        Assert.True(M.PopUp.defeat.enabled && Said("sound CrystalBreak"));
        // Unlike Said, this requires exactly one line equal to "sound Defeat", so the defeat sound
        // is not played twice.
        Assert.Single(Out, l => l == "sound Defeat");
        Assert.Equal(1, M.Level);
        Do("tap Deny", "wait 1");
        Assert.True(Said("sound Deny"));
        Assert.Equal("Map", Application.loadedLevelName);
        // Denying the retry goes back to the map and leaves its crystalPopUp shown.
        Assert.True(M.Map.crystalPopUp.vissible);
        NoErrors();
    }

    [Fact]
    public void LevelEndRewardsNewAchievementsWithFlyingBadgesThenUnlocksAUnit()
    {
        ToBattle(4);
        // Takes away all the AI's life without a move; Move then plays the winning move without
        // the 2 s wait of WinWithAMove.
        M.AI.LooseLife(M.AI.life);
        Move();
        // The first NextLevel tap, 1.5 s after the win, only moves the end screen on; the scene
        // stays Game.
        Do("wait 1.5", "tap NextLevel(Game)", "wait 0.1");
        Assert.Equal("Game", Application.loadedLevelName);
        Do("wait 12");
        // The level 4 win saved the Rogue and Executioner achievements but not Legionaire, and
        // scored silver and gold without bronze, so two badges fly.
        Assert.True(PlayerPrefs.HasKey("lvl4Rogue") && PlayerPrefs.HasKey("lvl4Executioner"));
        Assert.False(PlayerPrefs.HasKey("lvl4Legionaire"));
        Assert.True(M.scoreSilver && M.scoreGold && !M.scoreBronze);
        Assert.Equal(2, All<Badge>().Length);
        Assert.True(Said("sound Badge2") && Said("sound Bagde3"));
        // Coins are at least the rewards for achievement indices 1 and 2; the score reward may add
        // more.
        Assert.True(M.Coins >= M.Lvls.AchievementReward(1) + M.Lvls.AchievementReward(2));
        Do("tap NextLevel(Game)", "wait 1");
        Assert.Equal("Map", Application.loadedLevelName);
        // The second tap leads to the map, where a Scroll unlocks the archer. If there were no
        // scroll, FirstOrDefault would give null and the next line would throw.
        Scroll scroll = All<Scroll>().FirstOrDefault();
        Assert.Equal(unit.archer, scroll.unlocked);
        Assert.False(M.PopUp.visible);
        // Two taps and 2 s close the scroll, remove it and give touch back.
        Do("tap Scroll", "tap Scroll", "wait 2");
        Assert.Empty(All<Scroll>());
        Assert.True(M.canTouch);
        // Level 20 is the last level played here; winning it leads to EndScene instead of the map.
        M.Level = 20;
        Do("tap Menu", "wait 1", "tap Lvl#20", "wait 1", "tap Battle", "wait 1");
        WinWithAMove();
        Do("wait 12", "tap NextLevel(Game)", "wait 1");
        Assert.Equal("EndScene", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void SurrenderBreaksACrystalAndRestartPlaysTheLevelAgain()
    {
        ToBattle(1);
        // Cancelling closes the surrender pop-up and clears SurrenderPop.
        Do("tap MenuFromBattle", "wait 1", "tap CancelSurrender", "wait 1");
        Assert.Null(M.SurrenderPop);
        Do("tap Restart", "wait 1", "tap Surrender", "wait 1");
        // Each confirmed surrender breaks one crystal. After Restart it rebuilds the same battle
        // with 15 units; from the menu it goes to the map, leaving 3.
        Assert.Equal(4, M.Crystals);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(15, M.Units.Count);
        Do("tap MenuFromBattle", "wait 1", "tap Surrender", "wait 1");
        Assert.Equal(3, M.Crystals);
        Assert.Equal("Map", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void StoreUpgradeCostsCoinsAndLocksUntilTheLevel()
    {
        M.Coins = 1000;
        ToMap();
        Do("tap SlideMenu", "wait 1", "tap Store", "wait 1");
        Assert.True(Said("play Store") && Said("billing: service started"));
        // The hero upgrade takes 200 coins (1000 to 800), sets HeroChance to 5 and shows the hero
        // lock with its level, "lvl 4".
        Do("tap 2)Hero", "wait 1", "tap 10)Upgrade", "tap 11)Accept", "wait 1");
        Assert.Equal(5, M.HeroChance);
        Assert.Equal(800, M.Coins);
        Assert.Equal("800", M.Store.myCoins.text);
        Assert.True(M.Store.heroLock.activeSelf);
        Assert.Equal("lvl 4", M.Store.heroLockLvl.text);
        // The Line4 upgrade takes 500 more (800 to 300) and raises ArmyHeight to 4.
        Do("tap Line4", "wait 1", "tap 10)Upgrade", "tap 11)Accept", "wait 1");
        Assert.Equal(300, M.Coins);
        Assert.Equal(4, M.ArmyHeight);
        Do("tap BuyCoins", "wait 1", "tap Tier1", "wait 1");
        // An unpaid purchase leaves the 300 coins as they are.
        Assert.True(Said("billing: Tier1 not paid"));
        Assert.Equal(300, M.Coins);
        NoErrors();
    }

    [Fact]
    public void CrystalsAreBoughtWithCoinsOnTheMap()
    {
        M.Coins = 150;
        ToMap();
        // Set after ToMap, so the purchases start from 2 crystals.
        M.Crystals = 2;
        Do("tap CrystalIcon", "wait 1", "tap 7)BuyCrystal", "wait 1");
        Assert.Equal(3, M.Crystals);
        Assert.Equal(50, M.Coins);
        // With 50 coins left, under the 100 the first purchase cost, the second one leaves 3
        // crystals and plays the Invalid sound.
        Do("tap CrystalIcon", "wait 1", "tap 7)BuyCrystal", "wait 1");
        Assert.Equal(3, M.Crystals);
        Assert.True(Said("sound Invalid"));
        NoErrors();
    }

    [Fact]
    public void FacebookLikeShareRequestAndBragGiveTheirRewards()
    {
        ToMap();
        Do("tap SlideMenu", "wait 1", "tap Store", "wait 1", "tap FreeGold", "wait 1");
        // A closed login, request or feed dialog gives nothing and asks for no other login.
        FB.TestCloses();
        Do("tap FBShare", "wait 2");
        Assert.False(Said("facebook: signed in"));
        Do("tap FBRequest", "wait 1");
        Assert.True(Said("facebook: signed in") && Said("facebook: request"));
        // Counts the request lines so far. The two taps after closed dialogs must add none.
        int requests = Out.Count(l => l.StartsWith("facebook: request"));
        FB.TestCloses();
        Do("tap FBRequest", "wait 1");
        FB.TestCloses();
        Do("tap FBShare", "wait 2");
        Assert.Equal(requests, Out.Count(l => l.StartsWith("facebook: request")));
        Assert.Equal(0, M.Coins);
        // Only a completed post pays: 300 coins.
        Do("tap FBShare", "wait 2");
        Assert.True(Said("facebook: posted"));
        Assert.Equal(300, M.Coins);
        // A like pays 300 once the game is paused and resumed after the page opens, giving 600. A
        // second like and share add nothing.
        Do("tap FBLike", "pause", "resume", "wait 2");
        Assert.True(Said("url https://www.facebook.com/"));
        Assert.Equal(600, M.Coins);
        Do("tap FBLike", "tap FBShare", "pause", "resume", "wait 2");
        Assert.Equal(600, M.Coins);
        Do("tap FBBrag", "wait 1");
        Assert.True(M.brag);
        Assert.Equal("Active", M.Store.FreeGold.bragActive.text);
        Do("tap SlideMenu", "wait 1", "tap Menu", "wait 1", "tap Lvl#1", "wait 1", "tap Battle", "wait 1");
        WinWithAMove();
        Do("wait 12", "tap FbHiShare", "tap NextLevel(Game)", "wait 2");
        // Three posts in all: the earlier share plus the two made at the level end.
        Assert.Equal(3, Out.Count(l => l.StartsWith("facebook: posted")));
        Assert.Equal(1, PlayerPrefs.GetInt("FBBrags"));
        M.haveToBrag = true;
        FB.TestCloses();
        // A closed dialog for the pending brag leaves FBBrags at 1.
        M.GotoMap();
        Do("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("FBBrags"));
        NoErrors();
    }

    [Fact]
    public void PlayGamesSignsInSyncsScoresAndReportsCompletedAchievements()
    {
        PlayerPrefs.SetString("Level1Score", M.Encrypt(500, "Level1"));
        // Signed out, the report of a type done on all its levels fails and is not kept as made.
        foreach (int lvl in new[] { 2, 6, 10, 15, 19 }) PlayerPrefs.SetInt("lvl" + lvl + "Rogue", 1);
        ToBattle(4);
        WinWithAMove();
        Do("wait 3");
        Assert.True(Said("achievement ACHIEVEMENT_ID_ROGUE not reported"));
        Assert.False(PlayerPrefs.HasKey("ACHIEVEMENT_ID_ROGUE"));
        M.GotoMap();
        // Opening the leaderboards signs in and uploads the saved level 1 score of 500.
        Do("wait 1", "tap Scroll", "tap Scroll", "wait 2", "tap SlideMenu", "wait 1", "tap LeaderBoard", "wait 1");
        Assert.True(Said("play games: signed in") && Said("play games: leaderboards shown"));
        Assert.Equal(500, Social.Scores["LEADERBOARD_ID_LEVEL1"]);
        // Saves Executioner on its other levels and marks the listed types as reported under their
        // GoogleGame ids. The next win must then report Executioner and THEHERO at 100.
        foreach (int lvl in new[] { 4, 7, 9, 11, 13, 16, 18, 20 }) PlayerPrefs.SetInt("lvl" + lvl + "Executioner", 1);
        foreach (string type in new[] { "Knight", "Assassin", "BountyHunter", "Barbarian", "Rogue", "Legionaire", "Tactical" })
            PlayerPrefs.SetInt(M.Lvls.GoogleGame[type], 1);
        Do("tap SlideMenu", "wait 1", "tap Lvl#1", "wait 1", "tap Battle", "wait 1");
        WinWithAMove();
        Do("wait 3");
        Assert.Equal(100, Social.Achievements["ACHIEVEMENT_ID_EXECUTIONER"]);
        Assert.Equal(100, Social.Achievements["ACHIEVEMENT_ID_THEHERO"]);
        // The bronze badge flies above its slot's static badge.
        Badge bronze = All<Badge>().Single(b => b.index == 0);
        Assert.True(bronze.sprite.sortingOrder > M.PopUp.badges[0].GetComponent<SpriteRenderer>().sortingOrder);
        NoErrors();
    }

    [Fact]
    public void AdsShowABannerOrTheHouseAdUntilBlocked()
    {
        ToMap();
        Assert.True(Said("ads: banner loaded"));
        Assert.False(M.Ads.myAd.theAd.activeSelf);
        Assert.True(Camera.main.rect.y > 0);
        // Blocking ads sets AdBlock to 1, destroys the banner and moves the camera's viewport back
        // to y 0.
        Do("tap Panty", "wait 1");
        Assert.Equal(1, M.AdBlock);
        Assert.True(Said("ads: banner destroyed"));
        Assert.Equal(0, Camera.main.rect.y);
        Assert.False(M.Ads.myAd.theAd.activeSelf);
        PlayerPrefs.DeleteKey("AdBlock");
        // With the key deleted, the game starts again as the constructor does, and no internet
        // makes the map show the house ad.
        Commands.Start();
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("tap ButtonPlay", "wait 1");
        Assert.True(M.Ads.myAd.theAd.activeSelf);
        Do("tap MyAdd");
        Assert.True(Said("url https://play.google.com/"));
        NoErrors();
    }

    [Fact]
    public void GuidesShowOnceInTurnAndTheGuideListShowsSeenOnes()
    {
        // SeenGuides is not called here, so the map's guide opens first.
        Do("tap ButtonPlay", "wait 1", "tap CrystalRefilled", "wait 1");
        Assert.Equal("Map", Text("Guide/Title"));
        Do("tap Guide", "tap Guide", "wait 1");
        Assert.Equal(1, M.firstMap);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.False(M.canTouch);
        // Wounded is asked for twice. The loop, capped at five guides, checks that each title
        // shows once and that the first is "First Battle".
        M.Guide(first.Wounded);
        M.Guide(first.Wounded);
        var titles = new System.Collections.Generic.List<string>();
        while (Commands.Find("Guide") != null && titles.Count < 5)
        {
            titles.Add(Text("Guide/Title"));
            Do("tap Guide", "tap Guide", "wait 1");
        }
        Assert.Equal("First Battle", titles[0]);
        Assert.Single(titles, "Units");
        Assert.Equal(titles.Count, titles.Distinct().Count());
        Assert.True(M.canTouch);
        Assert.Null(Commands.Find("InfoBook"));
        // InfoBook is absent in battle and found on the map after surrendering. Its list has no
        // entry for the unseen mage guide but reopens the Map guide.
        Do("tap MenuFromBattle", "wait 1", "tap Surrender", "wait 1", "tap InfoBook", "wait 1");
        Assert.Null(Commands.Find("GuideListMage"));
        Do("tap GuideListMap", "wait 1");
        Assert.Equal("Map", Text("Guide/Title"));
        NoErrors();
    }

    [Fact]
    public void AchievementListShowsTheTypesDoneOnAllTheirLevels()
    {
        // Five saved levels are enough for BountyHunter's badge to show it. Knight, with none,
        // shows "None".
        foreach (int lvl in new[] { 3, 8, 12, 15, 18 }) PlayerPrefs.SetInt("lvl" + lvl + "BountyHunter", 1);
        ToMap();
        Do("tap SlideMenu", "wait 1", "tap ShowAchievements", "wait 1");
        Assert.Equal("BountyHunter", M.AchievementProgress.badges[(int)achievement.BountyHunter].Last);
        Assert.Equal("None", M.AchievementProgress.badges[(int)achievement.Knight].Last);
        Do("tap AchievementList", "wait 1");
        Assert.Null(M.AchievementProgress);
        Assert.True(M.canTouch);
        Do("tap Lvl#1", "wait 1", "tap Battle", "wait 1");
        WinWithAMove();
        // Opening the list during a level end and closing it leaves touch disabled.
        Do("tap ShowAchievements", "wait 1", "tap AchievementList", "wait 1");
        Assert.False(M.canTouch);
        NoErrors();
    }

    [Fact]
    public void BenchmarkRunsTheLoopsWithTheBotAndShowsTheResults()
    {
        ToMap();
        Do("tap SlideMenu", "wait 1", "tap Benchmark", "wait 1");
        // The "toggle" commands flip GUI toggles and "gui 2 3" sets the second GUI call's text to
        // "3". The run then yields three results and their win count.
        Do("tap EnemyUnits/mage", "toggle 1", "gui 2 3", "toggle 11", "tap BecnhmarkStart", "wait 1");
        Assert.Equal("Results", Application.loadedLevelName);
        Assert.Equal(3, M.Benchmark.Stats.Count);
        Assert.Equal(M.Benchmark.wins + "/3", Text("Wins"));
        Assert.True(M.Benchmark.Stats.All(s => s.turns > 0) && M.Benchmark.combos > 0);
        Assert.True(Find<SpriteRenderer>("Units/sword").enabled);
        Assert.False(Find<SpriteRenderer>("Units/mage").enabled);
        Assert.True(Find<SpriteRenderer>("Enemies/mage").enabled);
        // A field 2 of "x" and a field 3 of "17" give a single result and a hero chance shown as
        // 15%.
        Do("tap Benchmark", "wait 1", "gui 2 x", "gui 3 17", "tap BecnhmarkStart", "wait 1");
        Assert.Equal("Results", Application.loadedLevelName);
        Assert.Single(M.Benchmark.Stats);
        Assert.Equal("15%", Text("HeroChance"));
        NoErrors();
    }

    [Fact]
    public void NavigationLinksAndCheats()
    {
        ToMap();
        Do("tap SlideMenu", "wait 1");
        Assert.True(M.slideMenu.transform.position.x > M.slideMenu.initCords.x);
        Do("tap About", "wait 1", "tap RalvenorLink", "tap CreditScene", "wait 1");
        Assert.True(Said("url https://www.example.com/ralvenor"));
        Assert.Equal("Map", Application.loadedLevelName);
        // The three cheats set Level to 20, ArmyHeight to 7 and Coins to 1000.
        Do("tap Pork", "wait 1", "tap HeroFire", "tap Burger");
        Assert.Equal(20, M.Level);
        Assert.Equal(7, M.ArmyHeight);
        Assert.Equal(1000, M.Coins);
        M.Level = 21;
        // With Level at 21, Pouch sets it back to 1; Crown, Magnet and Bomb do the same with the
        // Smash sound.
        Do("tap Pouch", "wait 1");
        Assert.Equal(1, M.Level);
        M.Level = 21;
        Do("tap Crown", "wait 1");
        // After the tap, the crown's Rigidbody2D is no longer kinematic, so the stub's physics
        // moves it again.
        Assert.False(Find<Rigidbody2D>("Crown").isKinematic);
        Do("tap Magnet", "tap Bomb", "wait 4");
        Assert.True(Said("sound Smash"));
        Assert.Equal(1, M.Level);
        M.Level = 21;
        // A Level of 21 makes MapDoor lead to EndScene, and tapping that goes on to Credits.
        Do("tap Menu", "wait 1", "tap MapDoor", "wait 1");
        Assert.Equal("EndScene", Application.loadedLevelName);
        Do("tap EndScene", "wait 1");
        Assert.Equal("Credits", Application.loadedLevelName);
        M.GotoShowCase();
        Do("wait 1");
        Assert.Equal("ShowCase", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void AnalyticsLogsTheStartLevelsAndTimePlayedWithMusicPerScene()
    {
        // The start line, percent-encoded, reads "loged in. Lvl Reached: 1" and is sent before any
        // command.
        Assert.True(Said("cd=loged%20in.%20Lvl%20Reached%3A%201"));
        ToBattle(1);
        Assert.True(Said("play Battle"));
        WinWithAMove();
        // Pausing after the win logs the level reached and the time played; the map's music is
        // also played.
        Do("wait 2", "pause");
        Assert.True(Said("Reached%3A%20lvl1"));
        Assert.True(Said("GameTime"));
        Assert.True(Said("play Map"));
        NoErrors();
    }
}
