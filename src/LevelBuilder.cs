/*
 * Lays out the battle board by sizing grid cells to the screen and spawning the enemy and player
 * grids. It also runs board-wide chores: reshuffling, idle combo hints, coin collection and
 * delayed effects. Build is the entry point: FixGraphicsSize sets the margins, the cell width is
 * fitted to the screen width and then to its height, the two parents are positioned, and units are
 * placed and finalised in a fixed order. Shared state lives on Game.Manager, which this component
 * registers with in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelBuilder : MonoBehaviour
{
    public GameObject unitPrefab;
    public GameObject enemyPrefab;
    public float unitScale;
    public float unitWidth;
    public int botomOffset;
    public int topOffset;
    public int sideOffset;
    bool diferentScale = false;
    public float unitWidthInUnits;
    public float scale;
    int armyGap = 50;
    public Transform enemyParent;
    public Transform unitsParent;

    void Awake()
    {
        Game.Manager.Builder = this;

        enemyParent = GameObject.Find("Enemy").transform;
        unitsParent = GameObject.Find("Units").transform;

    }

    void Start()
    {
        // The level flow starts only after Awake has registered this builder on Game.Manager.
        if(!Game.Manager.benchmark)
        { Game.Manager.Start(); }
        else{Game.Manager.Benchmark.Start();}

    }

    public void Build(int width, int myHeight, int enemyHeight)
    {

        // Margins must be fresh first, because the cell width uses sideOffset and the height check
        // uses topOffset and botomOffset.
        FixGraphicsSize();

        // Cells first fill the width between the side margins: Screen.width 720, sideOffset 60 and
        // width 6 give 100.
        unitWidth = (float)(Screen.width - 2 * sideOffset) / (float)width;


        float totalHeight = unitWidth * (myHeight) + botomOffset + unitWidth * (enemyHeight) + topOffset;

        // If both armies plus the bars don't fit in customScreenHeight less armyGap, the width is
        // taken from the height and the grid recentred. With customScreenHeight 1000, offsets 80
        // and 70 and heights 5+4, unitWidth becomes 800/9, truncated to 88, and sideOffset becomes
        // (720-528)/2 = 96.
        if (totalHeight > (Game.Manager.customScreenHeight - armyGap))
        {
            int newUnitWidth = (int)((Game.Manager.customScreenHeight - topOffset - botomOffset - armyGap) / (myHeight + enemyHeight));
            unitWidth = newUnitWidth;
            sideOffset = (int)((Screen.width - unitWidth * width) / 2);

        }

        if (Game.Manager.firstBattle == 0)
        {
            Game.Manager.Guide(first.Battle);
        }

        unitScale = unitWidth / 128;
        unitWidthInUnits = unitWidth / Game.Manager.pixelToUnits;
       

        // The enemy block hangs from the top bar at the left margin; the player block starts just
        // above the bottom bar.
        enemyParent.position = Camera.main.ScreenToWorldPoint(new Vector3(sideOffset, Screen.height - topOffset - enemyHeight * unitWidth));
        unitsParent.position = Camera.main.ScreenToWorldPoint(new Vector3(sideOffset, Game.Manager.bottomOffset + botomOffset));

        // Enemies are finalised first; player units have preset combos absorbed before
        // MakeUnitsBecome applies their types.
        PlaceEnemyUnits(width, myHeight, enemyHeight);
        MakeEnemyUnitsBecome();
        PlaceUnits(width, myHeight, enemyHeight);
        AbsorvePresetCombos();
        MakeUnitsBecome();

    }

    public void PlaceUnits(int width, int myHeight, int enemyHeight)
    {
        // Cleared first so positions from an earlier build don't remain.
        Game.Manager.gridPositions.Clear();

        for (int y = 0; y < myHeight; y++)
        {
            for (int x = 0; x < width; x++)
            {
                Unit _unit = ((GameObject)Instantiate(unitPrefab)).transform.GetComponent<Unit>();
                _unit.Initialize(new Vector2(x, y));
                Game.Manager.gridPositions.Add(_unit.cords, _unit.initCords);
            }
        }
    }

    public void PlaceEnemyUnits(int width, int myHeight, int enemyHeight)
    {
        Game.Manager.enemyGridPositions.Clear();

        for (int y = 0; y < enemyHeight; y++)
        {
            for (int x = 0; x < width; x++)
            {
                Enemy _unit = ((GameObject)Instantiate(enemyPrefab)).transform.GetComponent<Enemy>();
                _unit.Initialize(new Vector2(x, y));
                // Enemy entries record world positions at spawn, while player entries store
                // initCords.
                Game.Manager.enemyGridPositions.Add(_unit.cords, _unit.transform.position);
            }
        }
    }

    void AbsorvePresetCombos()
    {
        bool scanComplete = false;

        // Full passes repeat until one finds no combo, since retyping a unit can form a new combo
        // with its neighbours. Frozen units are never retyped.
        while (!scanComplete)
        {
            scanComplete = true;
            foreach (KeyValuePair<Vector2, Unit> unitPair in Game.Manager.Units)
            {
                if(unitPair.Value.type == unit.frozen ){continue;}

               if (unitPair.Value.CheckAroundForCombo(unitPair.Value))
                {
                    scanComplete = false;
                    unitPair.Value.ChangeType(Game.Manager.ValidUnit(unitPair.Value.type));
                }
            }

        }

    }

    public void MakeUnitsBecome()
    {
        foreach (KeyValuePair<Vector2, Unit> unit in Game.Manager.Units)
        {
            unit.Value.Become(unit.Value.type);
        }

        Game.Manager.CheckComboInAllUnits();
    }

    void MakeEnemyUnitsBecome()
    {
        foreach (KeyValuePair<Vector2, Enemy> Eunit in Game.Manager.EnemyUnits)
        {
            Eunit.Value.Become(Eunit.Value.type);
            Eunit.Value.ApplyImage();
        }
    }

    public void ShuffleLevel()
    {
        // Hint candidates are cleared before the shuffle.
        Game.Manager.CapableForCombo.Clear();
       foreach (KeyValuePair<Vector2, Unit> unit in Game.Manager.Units)
        {
            unit.Value.Shuffle();

        }
        AbsorvePresetCombos();
        MakeUnitsBecome();
    }

    public void TimeTips(bool start)
    {
        if (start) 
        {   
            
            // Started by name so that StopCoroutine("Tips") can stop it.
            StartCoroutine("Tips");
        }
        else 
        { 
           
            StopCoroutine("Tips");
        }

    }

    // shoe where can you touch for combo (time spent without play)

    public IEnumerator Tips()
    {

            // Each run waits, shows at most one hint, then restarts itself through TimeTips(true).
            // Hints therefore repeat every timeTipInterval until TimeTips(false) is called.
            yield return new WaitForSeconds(Game.Manager.timeTipInterval);
            if (Game.Manager.CapableForCombo.Count != 0)
            {
                Unit tipper = Game.Manager.CapableForCombo[UnityEngine.Random.Range(0, Game.Manager.CapableForCombo.Count)];
                
              
               
                    GameObject tip = (GameObject)Instantiate(Game.Manager.effect, tipper.transform.position, Quaternion.identity);
                    tip.GetComponent<Animator>().SetTrigger("Tip");
                    tip.transform.parent = GameObject.Find("Graphics").transform;

                    // The hint matches the unit's scale and draws at sorting order 2.
                    tip.transform.localScale = tipper.transform.localScale;
                    tip.GetComponent<SpriteRenderer>().sortingOrder = 2;

            }
            TimeTips(true);
    }


    public void LaneFxDelay(Vector3 attacker, Vector3 target, attackType type)
    {
        // A random delay of 0.05 to 0.15 seconds staggers the lane effects.
        StartCoroutine(LaneFx(attacker, target, type, Random.Range(0.05f, 0.15f)));
    }

    IEnumerator LaneFx(Vector3 attacker, Vector3 target, attackType type, float delay)
    {

        yield return new WaitForSeconds(delay);
        Game.Manager.LaneFx(attacker, target, type);

    }

    public void FixGraphicsSize()
    {
        scale = Game.Manager.scale;

        // The margin is half the unused share of defaultWidth: 720 at widthPercent 0.9 gives 36.
        sideOffset = (int)(Game.Manager.defaultWidth * ( 1 - Game.Manager.widthPercent) / 2);

        GameObject Tab = GameObject.Find("Graphics/UI/EnemyTab");
        Rect rect = Tab.GetComponent<SpriteRenderer>().sprite.rect;
        Tab.transform.position = Camera.main.ScreenToWorldPoint(new Vector3( Screen.width / 2f,Screen.height,9));
        
        // Units may overlap the lower third of the enemy tab; botomOffset below likewise uses 0.85
        // of the bar height.
        topOffset = (int)(rect.height * scale*0.67f);


        Tab = GameObject.Find("Graphics/UI/ScoreTab");
        Tab.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 9));


        Tab = GameObject.Find("Graphics/UI/Bar");
        rect = Tab.GetComponent<SpriteRenderer>().sprite.rect;
        Tab.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Game.Manager.bottomOffset + (rect.height * scale) / 2, 9));
        botomOffset = (int)(rect.height * scale *0.85f);
        
    }

    public IEnumerator CollectCoinsRoutine()
    {

        // Two passes 0.8 seconds apart also catch coins that join CoinList in between.
        CollectCoins();
        yield return new WaitForSeconds(0.8f);
        CollectCoins();
    }

    public void CollectCoins()
    {
        foreach (Coin coin in Game.Manager.CoinList)
        {
            coin.StartCoroutine(coin.DelayCoinReturn());
        }
    }

    public void LastAnimDelay()
    {
        StartCoroutine(LastDelay());
    }

    public IEnumerator LastDelay()
    {
        // Gives the last animation half a second before the level is finished.
        yield return new WaitForSeconds(0.5f);
        Game.Manager.LevelFinished();
   }
   
   
}
