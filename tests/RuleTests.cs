/*
 * Tests the game's rules by driving the shared game state in M, from store costs and achievement
 * checks to combos, damage, freezing, enemy lanes, shuffles, input locking, saved scores, crystals
 * and purchases. Most tests first enter a battle with ToBattle or the map with ToMap, then set
 * fields of M directly, call game methods, and advance frames with Player.Step, Player.Run or
 * scripted Do commands. Results are read back from M, from PlayerPrefs, from UI texts and from
 * logged output checked with Said.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Uses the helpers reached through Play (ToBattle, ToMap, Do, Said, Move, WinWithAMove,
/// WaitForTouch, NoErrors, Player, Commands, Out) together with the global M.
/// </summary>
public class RuleTests : Play
{
    /// <summary>
    /// These three types form the cycle checked in the type-advantage test, and they are the
    /// palette that NoLineBoard paints with.
    /// </summary>
    static readonly unit[] Melee = { unit.sword, unit.barbarian, unit.spear };

    /// <summary>
    /// Looks up the player unit at a grid cell through the dictionary indexer, so an empty cell
    /// throws KeyNotFoundException instead of returning null.
    /// </summary>
    static Unit At(int x, int y) { return M.Units[new Vector2(x, y)]; }

    static Enemy EnemyAt(int x, int y) { return M.EnemyUnits[new Vector2(x, y)]; }

    /// <summary>
    /// Paints the board so that no two neighbours in a row or column match, which leaves no line
    /// anywhere: row 0 reads sword, barbarian, spear, sword from x = 0 to 3. Tests then set single
    /// cells to build the exact line they need.
    /// </summary>
    static void NoLineBoard()
    {
        foreach (Unit u in M.Units.Values) u.Become(Melee[((int)u.cords.x + (int)u.cords.y) % 3]);
    }

    /// <summary>
    /// Puts an upgrade's stat where it would be after buying it steps times: starting value plus
    /// steps times the step size. Items with no case are left untouched.
    /// </summary>
    static void SetSteps(storeItem item, int steps)
    {
        switch (item)
        {
            case storeItem.Line: M.ArmyHeight = M.startingArmyHeight + steps * M.lineStep; break;
            case storeItem.HeroChance: M.HeroChance = M.startingHeroChance + steps * M.heroChanceStep; break;
            case storeItem.Life: M.Life = M.startingLife + steps * M.lifeStep; break;
            case storeItem.CoinRate: M.CoinRate = M.startingCoinRate + steps * M.coinRateStep; break;
            case storeItem.CrystalMax: M.CrystalsMax = M.startingCrystalsMax + steps * M.crystalMaxStep; break;
        }
    }

    /// <summary>
    /// Each cost after the first two is the sum of the two before it, for example 200 + 350 = 550
    /// and 350 + 550 = 900. CrystalMax lists one more step than the other items.
    /// </summary>
    [Fact]
    public void StoreCostsFollowTheFibonacciSeries()
    {
        var costs = new Dictionary<storeItem, int[]>
        {
            { storeItem.Line, new[] { 500, 900, 1400, 2300 } },
            { storeItem.HeroChance, new[] { 200, 350, 550, 900 } },
            { storeItem.Life, new[] { 200, 350, 550, 900 } },
            { storeItem.CoinRate, new[] { 400, 700, 1100, 1800 } },
            { storeItem.CrystalMax, new[] { 200, 350, 550, 900, 1450 } },
        };
        foreach (var item in costs)
            for (int steps = 0; steps < item.Value.Length; steps++)
            {
                // The cost asked for here is that of the next purchase after steps buys.
                SetSteps(item.Key, steps);
                Assert.Equal(item.Value[steps], M.Lvls.StorePopUpCost(item.Key));
            }
    }

    [Fact]
    public void UpgradeLocksOpenWithTheLevelBandsAndCrystalMaxCapsAtTen()
    {
        // Each pair is a level and a step count. With one step fewer the Life upgrade is open and
        // LockLvl is 0. At that step count it is locked and LockLvl reports the level. One level
        // higher it opens again.
        foreach (var band in new[] { new[] { 4, 1 }, new[] { 9, 2 }, new[] { 14, 3 } })
        {
            M.Level = band[0];
            SetSteps(storeItem.Life, band[1] - 1);
            Assert.False(M.Lvls.IsLocked(storeItem.Life));
            Assert.Equal(0, M.Lvls.LockLvl(storeItem.Life));
            SetSteps(storeItem.Life, band[1]);
            Assert.True(M.Lvls.IsLocked(storeItem.Life));
            Assert.Equal(band[0], M.Lvls.LockLvl(storeItem.Life));
            M.Level = band[0] + 1;
            Assert.False(M.Lvls.IsLocked(storeItem.Life));
        }
        // Line is maxed after four steps. A maxed item is not reported as locked, and its LockLvl
        // is -1.
        SetSteps(storeItem.Line, 3);
        Assert.False(M.Lvls.IsMax(storeItem.Line));
        SetSteps(storeItem.Line, 4);
        Assert.True(M.Lvls.IsMax(storeItem.Line));
        Assert.False(M.Lvls.IsLocked(storeItem.Line));
        Assert.Equal(-1, M.Lvls.LockLvl(storeItem.Line));
        // CrystalMax is maxed by the crystal cap itself, at 10, not by a step count.
        M.Level = 1;
        M.CrystalsMax = 9;
        Assert.False(M.Lvls.IsMax(storeItem.CrystalMax));
        M.CrystalsMax = 10;
        Assert.True(M.Lvls.IsMax(storeItem.CrystalMax));
        Assert.False(M.Lvls.IsLocked(storeItem.CrystalMax));
    }

    [Fact]
    public void AchievementChecksReadTheBattleState()
    {
        // The achievement predicates only read battle fields of M, so each case sets those fields
        // and checks the answer. Executionare(3) holds at turn 3 but not at turn 4. Rogue needs a
        // win with no hit from archers.
        ToBattle(1);
        LevelManager l = M.Lvls;
        M.won = true;
        M.turn = 3;
        Assert.True(l.Executionare(3));
        Assert.True(l.Rogue(unit.archer));
        M.turn = 4;
        Assert.False(l.Executionare(3));
        M.won = false;
        Assert.False(l.Rogue(unit.archer));
        M.won = true;
        M.AttackedByUnit.Add(unit.archer);
        Assert.False(l.Rogue(unit.archer));

        // Knight(n) allows at most n life lost: losing 5 passes Knight(5), and losing 6 fails.
        M.life = M.baseLife;
        Assert.True(l.Knight(0));
        M.life = M.baseLife - 6;
        Assert.False(l.Knight(5));
        M.life = M.baseLife - 5;
        Assert.True(l.Knight(5));

        M.maxComboStreak = 4;
        Assert.False(l.Assassin(5));
        M.maxComboStreak = 5;
        Assert.True(l.Assassin(5));

        Assert.False(l.BountyHunter(1, unit.mage));
        M.KilledUnits[unit.mage] = 4;
        Assert.False(l.BountyHunter(5, unit.mage));
        M.KilledUnits[unit.mage] = 5;
        Assert.True(l.BountyHunter(5, unit.mage));

        // With one 5-combo and one 6-combo, Barbarian(3) is still false. Adding one huge combo
        // makes three combos of 5 or more, and it passes.
        M.combo5Counter = M.combo6Counter = 1;
        Assert.False(l.Barbarian(3));
        M.comboHugeCounter = 1;
        Assert.True(l.Barbarian(3));

        M.heroesUsed = 4;
        Assert.False(l.Legionare(5));
        M.heroesUsed = 5;
        Assert.True(l.Legionare(5));
        M.doubleHeroesUsed = 0;
        Assert.False(l.Tactical(1));
        M.doubleHeroesUsed = 1;
        Assert.True(l.Tactical(1));
    }

    [Fact]
    public void GlobalAchievementNeedsEveryLevelThatOffersItAndTheHeroEveryType()
    {
        foreach (achievement type in Enum.GetValues(typeof(achievement)))
        {
            // Collects every level from 1 to 20 that offers this achievement and marks each as
            // earned under the key "lvl" + level + type. Removing the last mark must turn the
            // global achievement off again.
            var levels = Enumerable.Range(1, 20).Where(n => M.Lvls.LevelAchievements(n).Any(a => a.type == type)).ToList();
            foreach (int n in levels) PlayerPrefs.SetInt("lvl" + n + type, 1);
            Assert.True(M.Lvls.CheckGlobalAchievement(type), type.ToString());
            PlayerPrefs.DeleteKey("lvl" + levels.Last() + type);
            Assert.False(M.Lvls.CheckGlobalAchievement(type), type.ToString());
        }
        var types = Enum.GetValues(typeof(achievement)).Cast<achievement>().ToList();
        // The hero achievement needs the flag of every achievement type, stored under the names
        // given by GoogleGame. Leaving out only the first type keeps it false.
        foreach (achievement type in types.Skip(1)) PlayerPrefs.SetInt(M.Lvls.GoogleGame[type.ToString()], 1);
        Assert.False(M.Lvls.CheckHeroAchievement());
        PlayerPrefs.SetInt(M.Lvls.GoogleGame[types[0].ToString()], 1);
        Assert.True(M.Lvls.CheckHeroAchievement());
    }

    [Fact]
    public void AchievementLabelsOnTheLevelPopUpAndTheResultLabels()
    {
        // Level 5 is reached, so the level pop-up can be paged from level 1 forward with
        // NextLevel. The three taps lead to level 4, and the next one to level 5.
        M.Level = 5;
        ToMap();
        Do("tap Lvl#1", "wait 1");
        Assert.Equal(new[] { "~ Don't lose any life", "~ Make 7 combo in a row", "~ Win in 1 turn" },
            M.PopUp.achievementLabels.Select(t => t.text));
        Do("tap NextLevel", "tap NextLevel", "tap NextLevel", "wait 1");
        Assert.Equal(new[] { "~ Use 3 Champions", "~ Avoid being hit by any archer unit", "~ Win in 2 turns" },
            M.PopUp.achievementLabels.Select(t => t.text));
        Do("tap NextLevel", "wait 1");
        Assert.Equal(new[] { "~ Don't lose more than 10 life", "~ Make 5 combo in a row", "~ Perform 3x 5+ sized combo" },
            M.PopUp.achievementLabels.Select(t => t.text));
        // Result labels differ by type. Knight shows one more than its limit, so 10 becomes "Less
        // than: 11", while BountyHunter names the unit type.
        Assert.Equal(" Life lost (Less than: 11)", M.Lvls.AchievementResultLabel(achievement.Knight, 10, unit.sword));
        Assert.Equal(" Last turn (Goal: 2)", M.Lvls.AchievementResultLabel(achievement.Executioner, 2, unit.sword));
        Assert.Equal("mage units killed", M.Lvls.AchievementResultLabel(achievement.BountyHunter, 10, unit.mage));
        NoErrors();
    }

    [Fact]
    public void LineOfThreeIsAComboAndTwoIsNot()
    {
        ToBattle(1);
        // On the painted board, cell (1,0) becomes a second sword beside (0,0), and two in a row
        // make no combo. Then (2,0) turns sword and (3,0), a sword before, turns barbarian, so the
        // run stops at exactly three.
        NoLineBoard();
        At(1, 0).Become(unit.sword);
        At(0, 0).FillComboList(false);
        Assert.Empty(M.ComboList);
        At(2, 0).Become(unit.sword);
        At(3, 0).Become(unit.barbarian);
        At(0, 0).FillComboList(false);
        Assert.Equal(new[] { At(0, 0), At(1, 0), At(2, 0) }, M.ComboList.OrderBy(u => u.cords.x));
        Assert.Empty(M.HeroList);
    }

    [Fact]
    public void ASwapThatMakesNoLineGoesAndComesBack()
    {
        // A swap that makes no line plays the Stupid sound and does not use a turn. The grid
        // dictionary is unchanged, and one second of running brings the unit back to its start
        // with input open again.
        ToBattle(1);
        NoLineBoard();
        M.CheckComboInAllUnits();
        Unit a = At(0, 0), b = At(1, 0);
        Vector3 home = a.transform.position;
        Player.Tap(a.gameObject);
        Player.Tap(b.gameObject);
        Player.Step();
        Assert.True(Said("sound Stupid"));
        Assert.Equal(0, M.turn);
        Assert.Same(a, At(0, 0));
        Player.Run(1);
        Assert.True(M.V3Equal(home, a.transform.position));
        Assert.True(M.canTouch);
    }

    [Fact]
    public void RunOfFourMakesTheMoverAChampion()
    {
        ToBattle(1);
        // Here (3,0) stays a sword from the painting, so (0,0) through (3,0) are four swords. The
        // unit checked first becomes the champion, the other three form the combo, and
        // combo4Counter counts it.
        NoLineBoard();
        At(1, 0).Become(unit.sword);
        At(2, 0).Become(unit.sword);
        Unit mover = At(0, 0);
        mover.FillComboList(false);
        Assert.True(mover.hero);
        Assert.Equal(new[] { mover }, M.HeroList);
        Assert.Equal(new[] { At(1, 0), At(2, 0), At(3, 0) }, M.ComboList.OrderBy(u => u.cords.x));
        Assert.Equal(1, M.combo4Counter);
    }

    [Fact]
    public void ChampionInALineDoublesItsUnitsPower()
    {
        ToBattle(1);
        // A champion at (1,0) in a line of three raises every unit in that line from power 1 to
        // power 2. A sword of power 2 then takes an archer with 10 life down to 8.
        NoLineBoard();
        At(1, 0).Become(unit.sword);
        At(2, 0).Become(unit.sword);
        At(3, 0).Become(unit.barbarian);
        At(1, 0).BecomeHero();
        Assert.Equal(1, At(0, 0).Power());
        At(0, 0).FillComboList(false);
        Assert.Equal(3, M.ComboList.Count);
        Assert.All(M.ComboList, u => Assert.Equal(2, u.Power()));
        Enemy e = EnemyAt(0, 0);
        e.Become(unit.archer);
        e.life = e.baseLife = 10;
        e.GotAttacked(At(0, 0));
        Assert.Equal(8, e.life);
    }

    [Fact]
    public void BarbarianBeatsSwordSwordBeatsSpearSpearBeatsBarbarian()
    {
        ToBattle(1);
        // Maps each attacker to the type it beats. All nine pairings are tried: damage is 2 when
        // the attacker beats the enemy's type and 1 otherwise.
        var beats = new Dictionary<unit, unit> { { unit.barbarian, unit.sword }, { unit.sword, unit.spear }, { unit.spear, unit.barbarian } };
        Enemy e = EnemyAt(0, 0);
        Unit u = At(0, 0);
        foreach (unit enemyType in Melee)
            foreach (unit attacker in Melee)
            {
                e.Become(enemyType);
                e.life = e.baseLife = 10;
                u.Become(attacker);
                e.GotAttacked(u);
                Assert.Equal(beats[attacker] == enemyType ? 2 : 1, 10 - e.life);
            }
    }

    [Fact]
    public void HitIsSimpleAboveHalfLifeBrokenBelowAndFatalAtZero()
    {
        // With 4 life, the first hit leaves 3, above half, and is simple. The second leaves 2,
        // exactly half, and is already broken. A hit at 1 life is fatal: it removes the enemy and
        // counts the kill.
        ToBattle(1);
        Enemy e = EnemyAt(0, 0);
        e.Become(unit.archer);
        e.life = e.baseLife = 4;
        Assert.Equal(hitType.simple, e.GotAttacked(At(0, 0)));
        Assert.Equal(hitType.broken, e.GotAttacked(At(0, 0)));
        Assert.True(M.EnemyUnits.ContainsValue(e));
        e.life = 1;
        Assert.Equal(hitType.fatal, e.GotAttacked(At(0, 0)));
        Assert.False(M.EnemyUnits.ContainsValue(e));
        Assert.Equal(1, M.KilledUnits[unit.archer]);
        Assert.Equal(1, M.scoreKilledUnits);
        // With the opponent's own life at 1, one more attack ends the battle. After two seconds
        // the battle is won and the enemy life label reads 0.
        M.AI.life = M.AI.tempLife = 1;
        At(0, 0).Become(unit.archer);
        At(0, 0).Attack();
        Player.Run(2);
        Assert.True(M.won);
        Assert.Equal("0", M.UI.enemyLife.text);
    }

    [Fact]
    public void UnitFrozenByAnEnemyMageCannotMoveAndThawsAfterOneMove()
    {
        ToBattle(1);
        // An enemy mage freezes one player unit during the enemy turn. A frozen unit is left out
        // of CapableForCombo, and tapping it selects nothing but plays the Crystal sound.
        EnemyAt(0, 0).Become(unit.mage);
        M.AI.Play();
        Player.Run(3);
        Unit frozen = M.Units.Values.Single(u => u.type == unit.frozen);
        Assert.True(M.canTouch);
        Assert.DoesNotContain(frozen, M.CapableForCombo);
        Out.Clear();
        Player.Tap(frozen.gameObject);
        Player.Step();
        Assert.Null(M.source);
        Assert.True(Said("sound Crystal"));
        // One player move thaws the unit back to its base type and records it in UnfrozedUnits.
        Move();
        Assert.Equal(frozen.baseType, frozen.type);
        Assert.Contains(frozen, M.UnfrozedUnits);
        Assert.True(Said("sound UnFroze"));
        NoErrors();
    }

    [Fact]
    public void EnemyFrozenByAPlayerMageSkipsItsAttackAndThawsAtTheEndOfTheEnemyTurn()
    {
        ToBattle(1);
        Enemy e = EnemyAt(0, 0);
        // A player mage at (0,2) freezes the enemy at (0,0) at once. In the enemy turn the frozen
        // enemy does not attack, so life drops by width minus one, and it thaws when that turn
        // ends.
        At(0, 2).Become(unit.mage);
        At(0, 2).Attack();
        Assert.Equal(unit.frozen, e.type);
        Assert.Contains(e, M.AI.FrozenEnemies);
        int life = M.life;
        M.AI.Play();
        Player.Run(3);
        Assert.Equal(life - (M.width - 1), M.life);
        Assert.Equal(e.baseType, e.type);
        Assert.Empty(M.AI.FrozenEnemies);
        Assert.True(M.canTouch);
        NoErrors();
    }

    [Fact]
    public void EnemyLaneWalksDownAndEmptyCellsRespawn()
    {
        // The front enemy in column 0 is killed. In the enemy turn the one behind it walks to
        // (0,0) and lands on that cell's grid position. A new enemy of an allowed type spawns at
        // (0,1), so the enemy grid is full again.
        ToBattle(2);
        Enemy front = EnemyAt(0, 0), rear = EnemyAt(0, 1);
        front.life = 1;
        At(0, 2).Attack();
        Assert.False(M.EnemyUnits.ContainsValue(front));
        M.AI.Play();
        Player.Run(3);
        Assert.Same(rear, EnemyAt(0, 0));
        Assert.True(M.V3Equal(M.enemyGridPositions[Vector2.zero], rear.transform.position));
        Enemy spawned = EnemyAt(0, 1);
        Assert.NotSame(front, spawned);
        Assert.Contains(spawned.type, M.enemyRestriction);
        Assert.Equal(M.width * M.enemyHeight, M.EnemyUnits.Count);
        Assert.True(Said("sound Spawn"));
        Assert.True(M.canTouch);
        NoErrors();
    }

    [Fact]
    public void EnemyMedicsHealTheEnemyUpToItsBaseLife()
    {
        ToBattle(1);
        // Two medics heal 2 life in one enemy turn, from base minus 3 to base minus 1. In the next
        // turn the heal is cut off at baseLife, for both life and tempLife.
        EnemyAt(0, 0).Become(unit.medic);
        EnemyAt(1, 0).Become(unit.medic);
        M.AI.life = M.AI.tempLife = M.AI.baseLife - 3;
        M.AI.Play();
        Player.Run(3);
        Assert.Equal(M.AI.baseLife - 1, M.AI.life);
        M.AI.Play();
        Player.Run(3);
        Assert.Equal(M.AI.baseLife, M.AI.life);
        Assert.Equal(M.AI.baseLife, M.AI.tempLife);
        NoErrors();
    }

    [Fact]
    public void StuckBoardIsShuffledThroughTheBag()
    {
        ToBattle(1);
        // The painted board has no swap that makes a line. The type restriction set before
        // AIFinished is what the shuffle refills with.
        NoLineBoard();
        M.CheckComboInAllUnits();
        Assert.Empty(M.CapableForCombo);
        var units = M.Units.Values.ToList();
        M.unitRestriction = new List<unit> { unit.sword, unit.barbarian };
        M.AIFinished();
        Assert.False(M.canTouch);
        Assert.True(Said("sound Sloop"));
        // During the shuffle, objects whose names start with "Shuffle" exist, and input is locked
        // until they are gone.
        Assert.Contains(Player.Objects, o => o.name.StartsWith("Shuffle"));
        Player.Run(3);
        Assert.DoesNotContain(Player.Objects, o => o.name.StartsWith("Shuffle"));
        // The shuffle keeps the same unit objects and moves each to its initCords. It leaves no
        // ready-made line, yet it leaves at least one swap that makes one.
        Assert.True(new HashSet<Unit>(units).SetEquals(M.Units.Values));
        Assert.All(units, u => Assert.True(M.V3Equal(u.initCords, u.transform.position)));
        Assert.All(units, u => Assert.False(u.CheckAroundForCombo(u)));
        Assert.NotEmpty(M.CapableForCombo);
        Assert.True(M.canTouch);
        // Every unit is frozen for five turns before another stuck check. After it, no unit is
        // still frozen and input is open.
        foreach (Unit u in units) u.Froze(5);
        M.AIFinished();
        Player.Run(6);
        Assert.DoesNotContain(units, u => u.type == unit.frozen);
        Assert.True(M.canTouch);
        NoErrors();
    }

    [Fact]
    public void AGuideOrPopUpClosedDuringAMoveOrAfterTheLevelEndLeavesTheBoardLocked()
    {
        ToBattle(1);
        PlayerPrefs.DeleteKey("firstAchievement");
        Move();
        // After one move, the turn counter shows one fewer than enemyWaitTurns.
        Assert.Equal((M.enemyWaitTurns - 1).ToString(), M.UI.turns.text);
        // The next move ends with the enemy's turn: the guide closes while it still runs.
        Action swap = () => { Unit s = M.CapableForCombo[0]; Player.Tap(s.gameObject); Player.Tap(s.swapPotention.gameObject); };
        // This move ends the player's turn. The guide is opened and closed while the enemy turn
        // still runs, and touch must stay locked.
        swap();
        Player.Step();
        M.Guide(first.Wounded);
        Do("tap Guide", "tap Guide", "wait 0.8");
        Assert.False(M.canTouch);
        // Picks any unit with a right-hand neighbour for a plain swap. The turn count, the enemy
        // tab's Attack animation and the reset waitTurns show that the enemy turn ran.
        Unit a = M.Units.Values.First(x => M.Units.ContainsKey(x.cords + new Vector2(1, 0)));
        Player.Tap(a.gameObject);
        Player.Tap(M.Units[a.cords + new Vector2(1, 0)].gameObject);
        WaitForTouch();
        Assert.Equal(2, M.turn);
        Assert.Equal("Attack", M.UI.enemyTab.GetComponent<Animator>().Last);
        Assert.Equal(M.enemyWaitTurns, M.AI.waitTurns);
        // A move that ends under the achievement list or the surrender pop-up: a swap is taken only
        // once the pop-up is closed, not when a guide over it closes. A surrender cancelled during a
        // move leaves the board locked.
        foreach (string[] popUp in new[] { new[] { "ShowAchievements", "AchievementList" }, new[] { "MenuFromBattle", "CancelSurrender" } })
        {
            // Tapping the pop-up's button during a move and stepping up to 1500 frames reaches the
            // point where the game waits for the move to finish.
            Move();
            swap();
            Do("tap " + popUp[0]);
            for (int i = 0; i < 1500 && !M.waitingForMove; i++) Player.Step();
            Assert.False(M.canTouch);
            M.Guide(first.Wounded);
            Do("tap Guide", "tap Guide", "wait 0.8");
            swap();
            // A swap while the pop-up is open is held as waitingForMove, even after a guide over
            // the pop-up is closed. Only closing the pop-up itself reopens touch.
            Assert.True(M.waitingForMove);
            Do("tap " + popUp[1]);
            Assert.True(M.canTouch);
            swap();
            // Cancelling a surrender in the middle of a move leaves input locked until the move
            // finishes.
            Do("tap MenuFromBattle", "tap CancelSurrender");
            Assert.False(M.canTouch);
            WaitForTouch();
        }
        // After a win, the result pop-up stays visible once the guides close. A tap on a unit then
        // selects nothing.
        WinWithAMove();
        Do("wait 3", "tap Guide", "tap Guide", "wait 1");
        Assert.True(M.PopUp.visible);
        Player.Tap(M.Units.Values.First().gameObject);
        Assert.Null(M.source);
        NoErrors();
    }

    [Fact]
    public void SavedScoreIsEncryptedPerLevelAndATamperedOneIsHackBusted()
    {
        // A score is encrypted with its level name. The same text stored for level 2 does not
        // decrypt as level 2's score, so that level shows "Hack Busted!". Level 3 has no score
        // written here, and its score label is hidden.
        string saved = M.Encrypt(1234, "Level1");
        Assert.NotEqual("1234", saved);
        PlayerPrefs.SetString("Level1Score", saved);
        PlayerPrefs.SetString("Level2Score", saved);
        M.Level = 3;
        ToMap();
        Do("tap Lvl#1", "wait 1");
        Assert.Equal("Score: 1234", M.PopUp.score.text);
        Do("tap NextLevel", "wait 1");
        Assert.Equal("Hack Busted!", M.PopUp.score.text);
        Do("tap NextLevel", "wait 1");
        Assert.False(M.PopUp.score.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void CrystalsRefillOnePerCrystalTimeUpToTheMax()
    {
        ToMap();
        M.Crystals = 1;
        M.Map.ShowCrystalCounter();
        // The last refill is dated 2.5 crystal intervals ago, which is two whole intervals. On
        // resume, 1 crystal becomes 3, and the stamp is moved to within a minute of now.
        PlayerPrefs.SetString("LastCrystal", DateTime.Now.AddMinutes(-2.5 * M.crystalTime).ToBinary().ToString());
        Do("pause", "resume");
        Assert.Equal(3, M.Crystals);
        Assert.Equal("3x", M.Map.crystals.text);
        long stamp = Convert.ToInt64(PlayerPrefs.GetString("LastCrystal"));
        Assert.True((DateTime.Now - DateTime.FromBinary(stamp)).TotalMinutes < 1);
        // Ten intervals would overfill the counter, so crystals stop at CrystalsMax. The timer is
        // moved below the bottom of the screen.
        PlayerPrefs.SetString("LastCrystal", DateTime.Now.AddMinutes(-10 * M.crystalTime).ToBinary().ToString());
        Do("pause", "resume");
        Assert.Equal(M.CrystalsMax, M.Crystals);
        Assert.Equal(M.CrystalsMax + "x", M.Map.crystals.text);
        Assert.True(M.Map.crystalTimer.position.y < Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 9)).y);
    }

    [Fact]
    public void FirstStartOfADayRefillsAllCrystalsWithAWelcome()
    {
        // A start on the same day keeps 1 crystal. Once the saved day and year are set to
        // yesterday, a start refills to CrystalsMax, and the welcome pop-up after Play locks
        // touch.
        M.Crystals = 1;
        Commands.Start();
        Assert.Equal(1, M.Crystals);
        Do("tap ButtonPlay", "wait 1");
        Assert.Null(Commands.Find("CrystalRefilled"));
        DateTime yesterday = DateTime.Now.AddDays(-1);
        PlayerPrefs.SetInt("DayOfYear", yesterday.DayOfYear);
        PlayerPrefs.SetInt("Year", yesterday.Year);
        Commands.Start();
        Assert.Equal(M.CrystalsMax, M.Crystals);
        Do("tap ButtonPlay", "wait 1");
        Assert.NotNull(Commands.Find("CrystalRefilled"));
        Assert.False(M.canTouch);
    }

    [Fact]
    public void CoinPacksAndAdRemovalAreUnpaidUntilTheMarketPays()
    {
        ToMap();
        // Buying opens the market, but the billing log says not paid and nothing is granted. Only
        // the market's payment for Tier1 credits 2200 coins and updates the store label.
        Do("tap SlideMenu", "wait 1", "tap Store", "wait 1", "tap BuyCoins", "wait 1", "tap Tier1", "tap AdBlock");
        Assert.True(Said("billing: Tier1 not paid"));
        Assert.True(Said("billing: AdBlock not paid"));
        Assert.Equal(0, M.Coins);
        Assert.Equal(0, M.AdBlock);
        Soomla.StoreInventory.TestPays("Tier1");
        Assert.Equal(2200, M.Coins);
        Assert.Equal("2200", M.Store.myCoins.text);
        NoErrors();
    }

    [Fact]
    public void PaidAdRemovalTurnsTheAdsOff()
    {
        ToMap();
        Assert.True(M.adsOn);
        // Paying for AdBlock sets the flag, turns ads off, destroys the banner and clears the
        // bottom offset. The log must show the banner loaded exactly once.
        Soomla.StoreInventory.TestPays("AdBlock");
        Do("wait 1");
        Assert.Equal(1, M.AdBlock);
        Assert.False(M.adsOn);
        Assert.True(Said("ads: banner destroyed"));
        Assert.Equal(0, M.bottomOffset);
        Assert.Null(Commands.Find("MyAdd"));
        Assert.Single(Out, l => l == "ads: banner loaded");
        NoErrors();
    }
}
