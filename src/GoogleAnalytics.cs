/*
 * Reports app events to an analytics collection endpoint as fire-and-forget HTTP GET hits. Awake
 * keeps the object across scene loads, registers it as Game.Manager.Google and stamps the start
 * time. Start caches the screen size and client id used by every later hit, then logs a login;
 * level finishes and app pauses log further hits.
 */
using UnityEngine;
using System;

public class GoogleAnalytics : MonoBehaviour {

	public DateTime startingTime;
	public String propertyID;
	
	public string bundleID;
	public string appName;
	public string appVersion;
    int levelsPlayed = 0;
    string screenRes;
    string clientID;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Game.Manager.Google = this;
        startingTime = DateTime.Now;
    }

   
    void Start()
    { 
        screenRes = Screen.width + "x" + Screen.height;
        clientID = Game.Manager.ID;
        Log("loged in. Lvl Reached: "+ Game.Manager.Level);
    }

	public void Log(string title) 
	{
		// With no connection the hit is dropped, not queued.
		if(Application.internetReachability == NetworkReachability.NotReachable){return;}

		
		title = WWW.EscapeURL(title);        
		// screenRes and clientID are filled in Start, so a Log call before Start sends them unset;
		// the title travels escaped in the cd field.
		var req = "http://www.google-analytics.com/collect?v=1&ul=en-us&t=appview&sr="+screenRes+"&an="+ WWW.EscapeURL(appName) +"&a=448166238&tid="+propertyID+"&aid="+bundleID +"&cid="+ WWW.EscapeURL(clientID)+"&_u=.sB&av="+appVersion+"&_v=ma1b3&cd="+ title+ "&qt=2500&z=185";
		// The response is never read or checked.
		new WWW(req);
	

	}

    public void LevelFinished()
    {
        levelsPlayed++;
        Log("Reached: lvl" + Game.Manager.lastLevel + " total new lvl: " + levelsPlayed.ToString());
    }

    public void OnApplicationPause(bool paused)
    {
        if(paused)
        {     
        // Elapsed time runs from Awake, so every pause reports the total session length so far.
        TimeSpan timePassed = DateTime.Now.Subtract(startingTime);
        Log("GameTime: " + timePassed.TotalMinutes.ToString() + "min");      
        }
       
    }

   

}
