/*
 * Turns a quick touch drag that starts on a touched unit into a swipe direction. The start of the
 * first touch is recorded, and when that touch ends, its distance, angle and speed decide whether
 * Game.Manager.Swype is called with right, left, up or down.
 */
using UnityEngine;

public class Swype : MonoBehaviour {

	private Vector2 startPosition;
	private float startTime;
	
	void LateUpdate () {
	
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				startPosition = Input.GetTouch(0).position;
				startTime = Time.time;
			}
		}

		if(Game.Manager.touchedUnit != null && Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Vector2 endPosition  = Input.GetTouch(0).position;
				Vector2 swypeDistance = endPosition - startPosition;
				float distance = Mathf.Sqrt(Mathf.Pow(swypeDistance.x, 2)+Mathf.Pow(swypeDistance.y, 2));
				// The angle is folded to 0–90 degrees below. With x at zero, the division gives
				// infinity and Atan gives 90, so a vertical swipe still reaches the up/down
				// branch.
				float angle = Mathf.Atan(swypeDistance.y/swypeDistance.x)*Mathf.Rad2Deg;
				float swypeTime = Time.time - startTime;
				float velocity = distance/swypeTime;
				
				if(angle < 0)
					angle*=-1;
				
				// A swipe needs more than 30 pixels at over 100 pixels per second; for example, 60
				// pixels in 0.3 s is 200 per second and passes. Otherwise the touched unit is
				// simply cleared.
				if(distance > 30 && velocity > 100)
				{
					Game.Manager.source = Game.Manager.touchedUnit;
					Game.Manager.touchedUnit = null;

					if(Mathf.Abs(startPosition.x - endPosition.x) >= Mathf.Abs(startPosition.y - endPosition.y))
					{
						// Drags within swypeNarow degrees of the 45-degree diagonal send no swipe,
						// though source is already set and touchedUnit cleared.
						if(angle <= 45 - Game.Manager.swypeNarow)
						{
							if(startPosition.x < endPosition.x)
							{
								Game.Manager.Swype(swype.right);
							}
							else
								Game.Manager.Swype(swype.left);
						}
					}
					else
					{
						if(angle >= 45 + Game.Manager.swypeNarow)
						{
							if(startPosition.y < endPosition.y)
							{
								Game.Manager.Swype(swype.up);
							}
							else
								Game.Manager.Swype(swype.down);
						}
					}
				}
				else
					Game.Manager.touchedUnit = null;
			}
		}
	}
}
