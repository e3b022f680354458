/*
 * Runs one piece on the board: touch selection, tweened moves, refilling a lane by pushing units
 * upward, match finding, attacks, freezing and effects. Its grid place lives in the shared
 * Game.Manager.Units dictionary keyed by cords, and every neighbour lookup goes through that
 * dictionary, so any move of grid place must re-key the entry there. A move is started by setting
 * gotoCords and a flag. FixedUpdate then steps toward gotoCords each physics tick and, on arrival,
 * clears the flag and calls back into Game.Manager. Match results go into shared manager lists,
 * and the multiplier they set later scales Power() in Attack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


	public class Unit : UnitBase {
		
		//for combo calculation  
		private List<Unit> verticalList;
		/// <summary>
		/// Scratch lists reused by each FillComboList call: the vertical one holds same-type units
		/// found above and below, the horizontal one those left and right; the unit itself is never
		/// put in them.
		/// </summary>
		private List<Unit> horizontalList;
		
		//moving mechanism
		private bool thereIsNext;

		private bool moveUp;

		/// <summary>
		/// When set, StupidMove runs the unit to gotoCords, back to initCords, and then clears this
		/// flag.
		/// </summary>
		public bool stupidMove = false;
		
		private bool moveToBag;
		private bool moveFromBag;

		//freeze mechanism
		private int frozeAt;
		/// <summary>
		/// freezeDuration and frozeAt hold the turn count and the turn when Froze ran; CheckFreeze
		/// tests their difference for exact equality.
		/// </summary>
		private int freezeDuration;
		
		private bool _selected = false;
		public bool selected {
			get{ 
				return _selected;
			}
			// Selected runs before the field changes, so every assignment updates the animator and
			// Game.Manager.source, even when the value is unchanged.
			set{
				Selected(value);
				_selected = value;
			}
		}

		/// <summary>
		/// Written by a neighbour's CheckAroundForCombo with that neighbour itself, which is the
		/// unit whose place this one would take to complete a line.
		/// </summary>
		public Unit swapPotention; // an adjustment variable for swapping action

		private Vector2 startPosition;
		private float startTime;

		public override void Awake () {
			base.Awake();
			// Capacity 5 is only the starting size; longer runs still fit.
			verticalList = new List<Unit>(5);
			horizontalList = new List<Unit>(5);
		}
		
		public override void Initialize(Vector2 newCords){
			// Parent and scale are set before base.Initialize, so the localPosition it computes is
			// in unitsParent's space and initCords becomes the resulting world position.
			transform.localScale = new Vector3(Game.Manager.Builder.unitScale, Game.Manager.Builder.unitScale, 1);
			transform.parent = Game.Manager.Builder.unitsParent;
			
			base.Initialize(newCords);
			
			ChangeType(Game.Manager.ValidUnit());
			
			// Dictionary.Add throws if another unit is already registered at these cords.
			Game.Manager.Units.Add(cords,this);
		}
		
		void Update(){
			// Only the first touch and only its Began phase count; a frozen unit under the finger
			// is not chosen and just plays the crystal sound.
			if(Game.Manager.canTouch && Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					Vector3 worldSpace = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
					if(collider2D == Physics2D.OverlapPoint( new Vector2(worldSpace.x, worldSpace.y)) ){
						 if(type != unit.frozen){
							Game.Manager.touchedUnit = this;
						}else{
							Game.Manager.Sound.Play(sfx.Crystal);
						}
					}
				}
			} 
		}

		void FixedUpdate(){
			if(moving){
				Move();
			}
			if(moveUp){
				MoveUp();
			}
			if(stupidMove){
				StupidMove();
			}
			if(moveToBag){
				MoveToBag();
			}
			if(moveFromBag){
				MoveFromBag();
			}
			if(fadeOut){
				FadeOut();
			}
		}

		#region Touch Behaviour

		public void OnMouseDown(){
			// Mouse path: with no source selected the unit selects itself, clicking the source
			// again deselects it, and clicking another unit asks the manager to swap. Frozen units
			// play a sound even when pc or canTouch is false.
			if(Game.Manager.pc && Game.Manager.canTouch && type != unit.frozen){
				if(Game.Manager.source == null){
					selected = true;
				}else if(Game.Manager.source == this){
					selected = false;
				}else{
					Game.Manager.TrySwap(this);
				}
			}else if(type == unit.frozen){
				Game.Manager.Sound.Play(sfx.Crystal);
			}
		}
		#endregion Touch Behaviour
		
		
		#region Movement
		private void StupidMove(){
			// Uses speed - 1, so this out-and-back move runs slower than a normal move.
			transform.position = Vector3.MoveTowards(transform.position, gotoCords, Time.fixedDeltaTime * (Game.Manager.speed - 1));

			if(Game.Manager.V3Equal(transform.position, gotoCords) ){
				// The first arrival retargets to initCords; arriving at initCords ends the move.
				if(gotoCords != initCords){
					gotoCords = initCords;
				}else{
					stupidMove = false;
				}
			}
		}

		private void Move(){
			transform.position = Vector3.MoveTowards(transform.position, gotoCords, Time.fixedDeltaTime * Game.Manager.speed);

			if(Game.Manager.V3Equal(transform.position, gotoCords) ){
				moving = false;
				MoveReached();
			}
		}

		public void MoveReached(){
			// The target becomes the resting position before matches are searched from it.
			initCords = gotoCords;

           
			
			// fill the ComboList
			if (Game.Manager.debug) Game.Manager.writer.WriteLine(" - The two units Fill the capable of Combo List");
			FillComboList(false);
			
			Game.Manager.ComboListFilled();
		}

		private void MoveUp(){
			transform.position = Vector3.MoveTowards(transform.position, gotoCords, Time.fixedDeltaTime * Game.Manager.speed);




			if(thereIsNext){
				// Once the climbing unit rises past the y of row 0, read from the grid position at
				// (1,0), the lane below is asked for its next unit.
				if( transform.position.y > Game.Manager.gridPositions[new Vector2(1,0)].y ){
					LetNextGo();
				}
			}

			// On arrival the target becomes the resting position and the manager counts one more
			// unit in place.
			if(Game.Manager.V3Equal(transform.position, gotoCords) ){
				moveUp = false;
				
				initCords = gotoCords;

				Game.Manager.UnitArrived();
				
			}
		}

		//---shuffle----

		private void MoveToBag(){
			// Travels to the shuffle object's position; the manager is told each time one unit
			// gets there.
			transform.position = Vector3.MoveTowards(transform.position, gotoCords, Time.fixedDeltaTime * Game.Manager.speed);
			
			if(Game.Manager.V3Equal(transform.position, gotoCords) ){
				moveToBag = false;
				
				Game.Manager.UnitReachedShuffleBag();
			}
		}

		private void MoveFromBag(){
			// Returns to initCords, which PrepairMoveFromBag set as the target, so the unit lands
			// back in its own cell.
			transform.position = Vector3.MoveTowards(transform.position, gotoCords, Time.fixedDeltaTime * Game.Manager.speed);
			
			if(Game.Manager.V3Equal(transform.position, gotoCords) ){
				moveFromBag = false;
				
				Game.Manager.UnitReturnedFromShuffleBag();
			}
		}
		#endregion Movement
		
		#region Methods

		/// <summary>
		/// move up the unit in a lane.
		/// compute the final destination.
		/// then excute the move up action.
		/// </summary>
		public void MoveUpPrepare(){

			//move up group has helped all units in this lane to lift up.
			//yet the lifted units will search for units to lift below them.
			if(!Game.Manager.MoveUpGroup.Contains(this)){
				// Each unit joins the group once; FillComboList leaves group heroes out of the
				// multiplier, and a limited search skips group members.
				Game.Manager.MoveUpGroup.Add(this);
			}
			//compute final destination
			bool found = false;
			int i = (int) cords.y;//i == height unit current cord y
			// Scans upward from the next row for the first occupied cell or the top, then i--
			// steps back to the highest free row. For example, at y=2 with y=3 empty and y=4
			// occupied, i reaches 4 and ends at 3; with y=3 occupied, the unit stays at 2.
			while(!found){
				//check every next cord above for a unit or height limit
				i ++;
				if( Game.Manager.Units.ContainsKey(new Vector2(cords.x,i)) || i == Game.Manager.myHeight){
					found = true;
				}
			}
			i--;//final height to finish for this unit


			gotoCords = Game.Manager.gridPositions[new Vector2(cords.x,i)];
			// Read from the old cords, since cords changes two lines below.
			Unit belowUnit = UnitBelow();//I get what is under of unit at this turn

			// Remove then Add re-keys the shared dictionary, so neighbours see the unit at its new
			// row and its old cell becomes empty.
			Game.Manager.Units.Remove(cords);
			cords = new Vector2(cords.x,i);//final cords is gotoCord, final height
			Game.Manager.Units.Add(cords,this);

			//---
			thereIsNext = false;
			if(belowUnit != null){ 
				// The unit below now finds its cell above free and climbs into it, so the
				// recursion compacts the whole column from the top down.
				belowUnit.MoveUpPrepare();
			}else{
				//there isn't any unit below, therefore empty space is handled
				if( i > 0 ){
					// Only a unit resting above row 0 with nothing below leaves room for a new
					// unit; thereIsNext makes LetNextGo request that refill once and then clears.
					thereIsNext = true;
				}
			}
			//
			//give the order for this unit to execute moveUp and inform next unit below it for moveUp
			//
			if(!Game.Manager.benchmark){
				// In benchmark mode the transform is not moved; the resting position is set at
				// once and the refill is requested immediately.
				moveUp = true;
			}else{
				initCords = gotoCords;
				if(thereIsNext){
					LetNextGo();
				}
			}


			

		}

		public void PrepairMoveToBag(){
			// initCords is kept unchanged so PrepairMoveFromBag can send the unit back.
			gotoCords = Game.Manager.shuffle.transform.position;
			moveToBag = true;
		}

		public void PrepairMoveFromBag(){
			gotoCords = initCords;
			moveFromBag = true;
		}

		private void LetNextGo(){
			thereIsNext = false;
			// The lane is identified by cords.x.
			Game.Manager.FillUnitInLane((int) cords.x);
		}
		
		/// <summary>
		/// On and off the selection.
		/// </summary>
		/// <param name="yes">If set to <c>true</c> yes.</param>
		private void Selected(bool yes){
			// true plays the selection trigger and makes this unit the manager's swap source;
			// false restores the type image and clears the source.
			if(yes){
				anim.SetTrigger("Selected");
				Game.Manager.source = this;
			}else{
				ApplyImage();
				Game.Manager.source = null;
			}
		}
		#endregion Methods
		
		#region Combo

		public void CheckComboCapability(){
			// Asks each neighbour whether this unit, placed in its spot, would make three in a
			// row. The || chain tries above, below, left and right, and it stops at the first
			// neighbour that answers yes.
			if(type != unit.frozen){
				if( UnitAbove() != null && UnitAbove().CheckAroundForCombo(this) || UnitBelow() != null && UnitBelow().CheckAroundForCombo(this) 
				   || UnitLeft() != null && UnitLeft().CheckAroundForCombo(this) || UnitRight() != null && UnitRight().CheckAroundForCombo(this)){
					Game.Manager.CapableForCombo.Add(this);
				}
			}
		}
		
		/// <summary>
		/// Fills the the computer perspective of combination. (it adds the correct units this unit can reach, to a list)
		/// </summary>
		public void FillComboList(bool limited){//it is possible to calculate only the movers. we can say limited=True
			// Both lists are cleared so runs from an earlier call don't carry over.
			verticalList.Clear();
			horizontalList.Clear();

			// Each Search walks one direction while types match; for example, two matching units
			// above and one below give verticalList three entries.
			Search(swype.up, UnitAbove());
			Search(swype.down, UnitBelow());
			Search(swype.left, UnitLeft());
			Search(swype.right, UnitRight());

			// Heroes in the runs are counted unless they are in MoveUpGroup, plus this unit if it
			// is a hero; the multiplier becomes herosExist + 1.
			int herosExist = verticalList.FindAll (x => x.hero && !Game.Manager.MoveUpGroup.Contains (x)).Count + horizontalList.FindAll (x => x.hero && !Game.Manager.MoveUpGroup.Contains (x)).Count;
			if (hero)
				herosExist ++;
			int count = 0;
            // count is the number of units newly added to ComboList from both runs; units already
            // in it add nothing.
            count += AddUnitsToComboList(verticalList, herosExist, limited);
            count += AddUnitsToComboList(horizontalList, herosExist, limited);

			// For example, a row of five with this unit in the middle gives horizontalList 4 and
			// count 5, so the unit leaves ComboList and becomes a hero instead of being cleared. A
			// limited call never makes a hero.
			if (!limited && count > 3) {  //combo 4, BecomeHero
				Game.Manager.ComboList.Remove(this); //the unit artificially must be removed if heroisation shall be economical

				// While it was a combo of swiping, it is not a hero , it was  a combo
				if (hero) {
					// A hero that forms another big match is also counted as a used hero.
					Game.Manager.heroesUsed ++;
					Game.Manager.scoreHeroUsed ++;
				}
				Game.Manager.HeroList.Add (this);
				BecomeHero();
			}

			// Counters record match size by newly added units; counts below 3 are not recorded,
			// and anything over 6 goes to the huge counter.
			switch (count) {
			case 3:
				Game.Manager.combo3Counter ++;
				break;
			case 4:
				Game.Manager.combo4Counter ++;
				break;
			case 5:
				Game.Manager.combo5Counter ++;
				break;
			case 6:
				Game.Manager.combo6Counter ++;
				break;
			}
			if (count > 6) {
				Game.Manager.comboHugeCounter ++;
			}
		}
		
		private void Search(swype direction, Unit testUnit){
			// Recursion stops at the first null or the first unit of a different type, so a frozen
			// neighbour ends the run for a non-frozen unit.
			if(testUnit != null && testUnit.type == type){
				switch (direction) {
				case swype.up :
					verticalList.Add(testUnit);
					Search(direction, testUnit.UnitAbove());
					break;
				case swype.down :
					verticalList.Add(testUnit);
					Search(direction, testUnit.UnitBelow());
					break;
				case swype.left :
					horizontalList.Add(testUnit);
					Search(direction, testUnit.UnitLeft());
					break;
				case swype.right :
					horizontalList.Add(testUnit);
					Search(direction, testUnit.UnitRight());
					break;
				}
			}
		}
		
		private int AddUnitsToComboList(List<Unit> theList, int herosExist, bool limited){
			int count = 0;

            // Two matches in one direction plus this unit make three in a row; fewer adds nothing
            // and returns 0.
            if (theList.Count >= 2)
            {   //there is a combo on at least one of the orthogonal directions 
                // Contains checks keep a unit from being added or counted twice, as when it lies
                // on both a vertical and a horizontal run.
                if (!Game.Manager.ComboList.Contains(this))
                {
                    Game.Manager.ComboList.Add(this);
                    count++;
                }

                foreach (Unit item in theList)
                {
                    if (!Game.Manager.ComboList.Contains(item))
                    {
                        // A limited call leaves out units that moved up or just unfroze, but they
                        // still get the multiplier below.
                        if (!limited
                            || (!Game.Manager.MoveUpGroup.Contains(item)
                                && !Game.Manager.UnfrozedUnits.Contains(item))
                            )
                        {
                            Game.Manager.ComboList.Add(item);
                            count++;
                        }
                    }
                    // Every unit in the run gets the same multiplier; with one hero present it is
                    // 2, which doubles Power().
                    item.multiplier = herosExist + 1;
                }

                multiplier = herosExist + 1;

                if (!Game.Manager.KindOfCombo.Contains(type))
                {
                    Game.Manager.KindOfCombo.Add(type);
                }
            }
            return count;
		}
		
		public bool CheckAroundForCombo(Unit typeOfInterest){
			// typeOfInterest is the candidate imagined in this unit's place. count starts at 1 for
			// it and adds up to two matching units on each side, skipping the candidate where it
			// is the first neighbour.
			if(type != unit.frozen){
				typeOfInterest.swapPotention = this;
				int count = 1;
				//above unit 1
				Unit test = UnitAbove();
				if(test != null && test != typeOfInterest && test.type == typeOfInterest.type ){
					count ++;
					//above unit 2
					test = test.UnitAbove();
					if(test != null && test.type == typeOfInterest.type ){
						count ++;
					} 
				}
				//below unit 1
				test = UnitBelow();
				if(test != null && test != typeOfInterest && test.type == typeOfInterest.type ){
					count ++;
					//below unit 2
					test = test.UnitBelow();
					if(test != null && test.type == typeOfInterest.type ){
						count ++;
					} 
				}
				
				// Three or more in the column is enough, and the row is tested only when the
				// column fails; a count above 3 shows the champion guide while firstChampion is 0.
				if(count >= 3){
					typeOfInterest.swapPotention = this;

					if(count > 3 && Game.Manager.firstChampion == 0){
						Game.Manager.Guide(first.Champion);
					}
					return true;
				}
				
				
				// Restart at 1 for the row test.
				count = 1;
				//left unit 1
				test = UnitLeft();
				if(test != null && test != typeOfInterest && test.type == typeOfInterest.type ){
					count ++;
					//left unit 2
					test = test.UnitLeft();
					if(test != null && test.type == typeOfInterest.type ){
						count ++;
					} 
				}
				//right unit 1
				test = UnitRight();
				if(test != null && test != typeOfInterest && test.type == typeOfInterest.type ){
					count ++;
					//right unit 2
					test = test.UnitRight();
					if(test != null && test.type == typeOfInterest.type ){
						count ++;
					} 
				}
				
				if(count >= 3){
					typeOfInterest.swapPotention = this;

					if(count > 3 && Game.Manager.firstChampion == 0){
						Game.Manager.Guide(first.Champion);
					}
                    return true;
				}
			}
			
			// A frozen unit never offers a swap.
			return false;
		}
		
		#endregion Combo
		
		#region Attack 
		public void Attack(){
			if(!Game.Manager.gameIsOver){
				int enemyAt = -1;
				int i = 0;
				// Melee units and mages look for the lowest enemy in this lane, scanning from row
				// 0; archers and medics skip targeting.
				if(type != unit.archer && type != unit.medic){
					//sweep all possible targets from bottom
					while( enemyAt == -1 && i < Game.Manager.enemyHeight ){
						if(Game.Manager.EnemyUnits.ContainsKey(new Vector2(cords.x,i))){
							enemyAt = i;
							// A mage passes over frozen enemies and keeps scanning upward, so it
							// targets the first unfrozen one.
							if(type == unit.mage && Game.Manager.EnemyUnits[new Vector2(cords.x,i)].type == unit.frozen){
								enemyAt = -1;
							}
						}
						i ++;
					}
					if(enemyAt != -1){
						//there is a target
						if(type != unit.mage){
							// Non-mages strike and animate with the hit result the target returns;
							// mages animate and freeze the target instead.
							Enemy theTarget = Game.Manager.EnemyUnits[new Vector2(cords.x,enemyAt)];
							hitType aType = theTarget.GotAttacked(this);
							
							WaveAnim(theTarget, attackType.normal, aType);
						}else{
							MagicAnim(Game.Manager.EnemyUnits[new Vector2(cords.x,enemyAt)],attackType.magic);
							Game.Manager.EnemyUnits[new Vector2(cords.x,enemyAt)].Froze();
						}
					}else{
						// With no target in the lane, the attack reaches the opponent directly for
						// Power().
						if(type != unit.mage){
							//there is no target for attacker
							
							WaveAnim(attackType.fatal, Power());
							
						}else{
							MagicAnim(null,attackType.fatal);
						}
						
						Game.Manager.AI.GotAttacked(Power());
					}
				}else{
					if(type == unit.archer){
						// Archers hit the opponent for Power() whatever is in the lane; medics
						// heal by Power().
						ArrowAnim(true,Power());
						
						Game.Manager.AI.GotAttacked(Power());
					}else if(type == unit.medic){
                        HealAnim();
						
						Game.Manager.Heal(Power());
					}
            }
			}
		}
		
		/// <summary>
		/// For example, an archer (power 2) with multiplier 2 deals 4.
		/// </summary>
		public int Power(){
			return power * multiplier;
		}
		#endregion Attack
		
		#region Freeze
		public void Froze(int duration) {
			// An already frozen unit is ignored, so a second freeze does not extend the duration;
			// baseType keeps the real type for UnFroze.
			if(type != unit.frozen){
				frozeAt = Game.Manager.turn;
				freezeDuration = duration;
				type = unit.frozen;
				
				FreezeAnim();
			}
		}

		public void CheckFreeze(){
			// For example, a unit frozen at turn 5 for 2 turns thaws on the check made at turn 7.
			if(type == unit.frozen && Game.Manager.turn - frozeAt == freezeDuration){
				UnFroze();
			}
		}

		public void UnFroze(){
			// UnfrozedUnits is what a limited FillComboList leaves out; the type returns to
			// baseType in every mode, and the sound and animation play only outside benchmark.
			Game.Manager.UnfrozedUnits.Add(this);
			if(!Game.Manager.benchmark){

				Game.Manager.Sound.Play(sfx.UnFroze);
				frost.SetTrigger("UnFreeze");
			}

			
			type = baseType;
		}
		#endregion Freeze
		
		#region Other Skills
		public void Shuffle(){
			// Heroes and frozen units keep their type; ChangeType leaves baseType untouched.
			if(!hero && type != unit.frozen){
				ChangeType(Game.Manager.ValidUnit());
			}
		}
		#endregion Other Skills
		
		#region Animations
		public void ComboFx() {

            // Medics get no combo effect but still fade out through Poof.
            if (type != unit.medic)
            {
                Transform effect = ((GameObject)Instantiate(Game.Manager.comboFx)).transform;
                // The new effect has no parent, so localPosition places it at initCords in world
                // space.
                effect.localPosition = initCords;
            }
				Poof ();
		}
		
		public void HeroComboFx()
        {
			//Play voice and cry
			Game.Manager.Sound.Play(sfx.Hero1);

			Transform effect = ((GameObject)Instantiate(Game.Manager.comboFxHero)).transform;
			effect.localPosition = initCords;
		}
		
		public void WaveAnim(attackType typeOfAttack, int deadlyPackage){
			if(!Game.Manager.benchmark){

				// Without a target, the wave heads for the enemy tab's height above this column
				// and carries deadlyPackage; the targeted overload aims at the HitSpot child and
				// carries 0.
				Vector3 targetPos = new Vector3(initCords.x, Game.Manager.UI.enemyTab.position.y);
				
				Effect wave = PrepairWave();
				
				wave.Wave(typeOfAttack, null, targetPos, type, deadlyPackage, hitType.fatal);
				
			}
		}
		
		public void WaveAnim(Enemy target, attackType typeOfAttack, hitType theHitType){
			if(!Game.Manager.benchmark){

				Vector3 targetPos = target.transform.FindChild("HitSpot").position;
				
				Effect wave = PrepairWave();
				
				wave.Wave(typeOfAttack, target, targetPos, type, 0, theHitType);
			}
		}
		
		private Effect PrepairWave(){
			Effect wave = ((GameObject)Instantiate(Game.Manager.effect, transform.position, Quaternion.identity)).GetComponent<Effect>();
			wave.transform.parent = transform.parent;
			wave.transform.localScale = transform.localScale;
			// A negative gravity scale, multiplied by resolutionSpeed, makes the wave accelerate
			// against scene gravity.
			wave.rigidbody2D.gravityScale = -2 * Game.Manager.resolutionSpeed;
			return wave;
		}
		
		public void MagicAnim(Enemy target, attackType typeOfAttack){
			if(!Game.Manager.benchmark){
				//Magic's animation
				if(target != null){
					// Lane effects start at this unit's resting position and end at the target or
					// at the enemy life bar's height.
					Game.Manager.Builder.LaneFxDelay(initCords,target.transform.position,typeOfAttack);
				}else{
					Game.Manager.AI.tempLife -= Power(); // a fake life for adaptation with ice tribe
					Game.Manager.Builder.LaneFxDelay(initCords,new Vector3(initCords.x,Game.Manager.UI.enemyLife.transform.position.y),typeOfAttack);
				}
			}
		}
		
		public void HealAnim(){
			if(!Game.Manager.benchmark){
				// The effect shows only while the player is below full life; Attack applies the
				// heal either way.
				if(Game.Manager.life < Game.Manager.baseLife){
					Transform effect = ((GameObject)Instantiate(Game.Manager.healFx)).transform;
					effect.localPosition = initCords;
					effect.localScale = effect.localScale * Game.Manager.Builder.unitScale;
				}
			}
		}
		
		public void FreezeAnim(){
			if(!Game.Manager.benchmark){
				frost = ((GameObject)Instantiate(Game.Manager.effect, transform.position, Quaternion.identity)).GetComponent<Animator>();
				frost.transform.parent = transform;
				frost.transform.localScale = Vector3.one;
				frost.GetComponent<Effect>().isMine = true;
				frost.SetTrigger("Freeze");
			}
		}
		
		public void Poof(){
			// With the animator off, FadeOut, now run every fixed tick, controls the sprite
			// colour.
			anim.enabled = false;
			fadeOut = true;
		}
		
		public void FadeOut(){
			// Resets RGB to white and lowers alpha by 10/255 per tick; from 255 it reaches 25
			// after 23 ticks, which is under the 0.1 threshold.
			sprite.color = new Color32(255,255,255, (byte)(sprite.color.a * 255 - 10) );
			if(sprite.color.a <= 0.1){
				fadeOut = false;
				// The manager is notified before the object is destroyed.
				Game.Manager.AfterComboAnim();
				Destroy(gameObject);
			}
		}
		
		public void PositionUnderLane(int lane){
			// x is the lane's row-0 x; y is the negated world y of the screen point at
			// customScreenHeight plus unitWidth; z is -1.
			transform.position = new Vector3(Game.Manager.gridPositions[new Vector2(lane,0)].x, -Camera.main.ScreenToWorldPoint(new Vector3(0,Game.Manager.customScreenHeight + Game.Manager.Builder.unitWidth)).y ,-1);
		}
		#endregion Animations
		
		#region Cross Check
		public Unit UnitAbove(){
			// Reads the dictionary entry directly; null only at the top row.
			if(cords.y < Game.Manager.myHeight - 1){
				return Game.Manager.Units[new Vector2(cords.x,cords.y + 1)];
			}else{
				return null;
			}
		}
		
		public Unit UnitBelow(){
            // This check also tests the key, so an empty cell below gives null; MoveUpPrepare uses
            // that to find the end of a column.
            if (cords.y > 0 && Game.Manager.Units.ContainsKey(new Vector2(cords.x, cords.y - 1)))
            {
                return Game.Manager.Units[new Vector2(cords.x,cords.y - 1)];
			}else{
				return null;
			}
		}
		
		public Unit UnitRight(){
			// Null only at the right edge; UnitLeft likewise at the left edge.
			if(cords.x < Game.Manager.width - 1){
				return Game.Manager.Units[new Vector2(cords.x + 1,cords.y)];
			}else{
				return null;
			}
		}
		
		public Unit UnitLeft(){
				if(cords.x > 0 ){
					return Game.Manager.Units[new Vector2(cords.x - 1,cords.y)];
				}else{
					return null;
				}
		}
		
		#endregion Cross Check
		
	}
