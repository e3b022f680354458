/*
 * Wraps Facebook SDK actions: friend requests, a page like, feed shares, brag and hi-score posts,
 * and coin awards for likes, shares and brags. Request, Share, Brag, HiScoreShare and BragPressed
 * check FB.IsLoggedIn first. If the player is not logged in, they record the pending action in
 * afterLogin (only when the network is reachable) and start FB.Login. Its callback, onFbLogin,
 * then calls the same method again. afterLogin is the shared state; it is cleared after that
 * replay and after each award. Completed actions are saved as PlayerPrefs keys, and coins go
 * through Game.Manager.GainCoins.
 */
using Facebook;
using Facebook.MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBManager
{
    /// <summary>
    /// Action to resume once FB.Login returns. onFbLogin uses it only if the login succeeded and
    /// clears it in every case.
    /// </summary>
    public fbAction afterLogin;
    /// <summary>
    /// Set by Like to DateTime.Now.Ticks, which counts 100-nanosecond units.
    /// </summary>
    public long likeTimer;
    public void FacebookConected()
    {
    }

    /// <summary>
    /// Passes no recipients, so the first dialog lets the player pick friends; RequestCallback then
    /// handles the picks.
    /// </summary>
    public void Request()
    {
        if (FB.IsLoggedIn)
        {
            FB.AppRequest(
				"I run out of Crystals in \"Game of Legions\"! Help!",
				null,
				string.Empty,
				null,
				null,
				"{}",
				"Ask your Friends for Crystals!",
				RequestCallback);
        }
        else
        {
            // When offline, no pending action is recorded, so a later successful login will not
            // resume this request; the login is still attempted.
            if (Application.internetReachability != NetworkReachability.NotReachable)
                afterLogin = fbAction.request;
            FB.Login("publish_actions", onFbLogin);
        }
    }

    public void RequestCallback(FBResult result)
    {
        Dictionary<string, object> data = Json.Deserialize(result.Text) as Dictionary<string, object>;
        // The friends chosen in the first dialog come back under "to"; they are then sent a
        // second, targeted request. A closed or failed dialog gives no JSON object.
        if (data != null && data.ContainsKey("to"))
        {
            List<object> requestees = (List<object>)data["to"];
            // An empty selection sends nothing. For example, two picked friends give a two-element
            // id array that targets the second request.
            if (requestees.Count>0)
            {
                int i;
                string[] requesteeIds = new string[requestees.Count];
                for (i = 0; i < requestees.Count; i++)
                {
                    // Each entry is turned into its id string with ToString.
                    requesteeIds[i]=requestees[i].ToString();
                }
                FB.AppRequest(
				"I run out of Crystals in Game of Legions! Help!",
                    requesteeIds,
				string.Empty,
				null,
				null,
				string.Empty,
				"Ask your Friends for Crystals!",
				DirectRequestCallback);
            }
            
        }
    }

    public void DirectRequestCallback(FBResult result)
    {
        // Only logs the raw response; nothing is awarded or saved for direct requests.
        Debug.Log(result.Text);
    }

    /// <summary>
    /// Saves the FBLike key and stamps likeTimer before opening the page, so both are set whether
    /// or not the like actually happens.
    /// </summary>
    public void Like()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            afterLogin = fbAction.like;
            PlayerPrefs.SetString("FBLike", "Done");
            likeTimer = System.DateTime.Now.Ticks;
            Debug.Log(likeTimer);
            Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
        }
        else
        {
            FB.Login("email", onFbLogin);
        }

    }

    /// <summary>
    /// Pays Lvls.likeAward without reading likeTimer or FBLike, so whether it pays once depends on
    /// its callers.
    /// </summary>
    public void LikeAward()
    {
        PlayerPrefs.SetString("FBLikeAward", "Done");
        Game.Manager.GainCoins(Game.Manager.Lvls.likeAward);
        afterLogin = fbAction.none;
    }

    /// <summary>
    /// Posts a feed story with ShareAward as the completion callback.
    /// </summary>
    public void Share()
    {
        if (FB.IsLoggedIn)
        {
            FB.Feed(
                string.Empty,
                "https://play.google.com/store/apps/details?id=com.example.gol",
                "Game of Legions",
                "Try the Game!",
                "\"Game of Legions\" is a new game for android and iOS that combines puzzle with strategy.Become a legion commander and fight your way through the battlefields...",
                "http://203.0.113.10/ExampleStudio/GameIconShare.png",
                string.Empty,
                string.Empty,
                string.Empty,
                "Share",
                null,
                ShareAward);
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
                afterLogin = fbAction.share;
            FB.Login("publish_actions", onFbLogin);
        }
    }

    public void ShareAward(FBResult result)
    {
        Dictionary<string, object> data = Json.Deserialize(result.Text) as Dictionary<string, object>;
        // A result carrying a "cancelled" key, or text that is not a JSON object, grants nothing.
        // Only a finished post pays shareAward and updates the store's offers.
        if (data != null && !data.ContainsKey("cancelled"))
        {
            PlayerPrefs.SetString("FBShare", "Done");
            Game.Manager.GainCoins(Game.Manager.Lvls.shareAward);
            afterLogin = fbAction.none;
            Game.Manager.Store.FreeGold.DisableShare();
            Game.Manager.Store.ShareAwardCoins();
        }
    }

    /// <summary>
    /// Toggles the brag setting, saved as FBBrag 1 or 0. Turning it on needs a login; turning it
    /// off does not.
    /// </summary>
    public void BragPressed()
    {
        if (Game.Manager.brag == false)
        {
            if (FB.IsLoggedIn)
            {
                Game.Manager.brag = true;
                PlayerPrefs.SetInt("FBBrag", 1);
                Game.Manager.Store.FreeGold.EnableBrag();
            }
            else
            {
                // After the login, onFbLogin calls BragPressed again while brag is still false, so
                // that call turns the setting on.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                    afterLogin = fbAction.brag;
                FB.Login("publish_actions", onFbLogin);
            }
        }
        else
        {
            Game.Manager.brag = false;
            PlayerPrefs.SetInt("FBBrag", 0);
            Game.Manager.Store.FreeGold.DisableBrag();
        }
    }

    /// <summary>
    /// Posts a story naming Game.Manager.lastLevel, with BragAward as the callback.
    /// </summary>
    public void Brag()
    {
        if (FB.IsLoggedIn)
        {
            FB.Feed(
                string.Empty,
                "https://play.google.com/store/apps/details?id=com.example.gol",
                "Game of Legions",
                "Try the Game!",
                "I just managed to get through level " + Game.Manager.lastLevel + ". The battle was bloody and fierce but once again i have emerged victorious!",
                "http://203.0.113.10/ExampleStudio/GameIconBrag.png",
                string.Empty,
                string.Empty,
                string.Empty,
                "Brag",
                null,
                BragAward);
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
                afterLogin = fbAction.bragComit;
            FB.Login("publish_actions", onFbLogin);
        }
    }

    public void BragAward(FBResult result)
    {
        Debug.Log("BragAward: " + result.Text);
        Dictionary<string, object> data = Json.Deserialize(result.Text) as Dictionary<string, object>;
        // Uses the same completion check as ShareAward before paying bragAward.
        if (data != null && !data.ContainsKey("cancelled"))
        {
            Game.Manager.GainCoins(Game.Manager.Lvls.bragAward);
            Game.Manager.Map.BragAwardCoins();
            int fbBrags = 0;
            // FBBrags counts finished brag posts. A missing key starts the count at 0, so the
            // first post stores 1.
            if (PlayerPrefs.HasKey("FBBrags"))
            {
                fbBrags =  PlayerPrefs.GetInt("FBBrags");
            }
            fbBrags++;
            PlayerPrefs.SetInt("FBBrags", fbBrags);

            afterLogin = fbAction.none;
            
        }
    }

    public void HiScoreShare()
    {
        if (FB.IsLoggedIn)
        {
            // Passes a null callback, so a hi-score post pays no coins and sets no key.
            FB.Feed(
                string.Empty,
                "https://play.google.com/store/apps/details?id=com.example.gol",
                "Game of Legions",
                "Try the Game!",
                "New HiScore in level " + Game.Manager.lastLevel + ": " + Game.Manager.score+ "!",
                "http://203.0.113.10/ExampleStudio/GameIconBrag.png",
                string.Empty,
                string.Empty,
                string.Empty,
                "HiScore",
                null,
                null);
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
                afterLogin = fbAction.hiScore;
            FB.Login("publish_actions", onFbLogin);
        }
    }

    private void onFbLogin(FBResult result)
    {
        // After a login that succeeded, each case calls the original entry point again, which now
        // takes the logged-in branch. BragPressed will toggle brag again.
        switch (FB.IsLoggedIn ? afterLogin : fbAction.none)
        {
            case fbAction.share:
                Share();
                break;
            case fbAction.brag:
                BragPressed();
                break;
            case fbAction.bragComit:
                Brag();
                break;
            case fbAction.request:
                Request();
                break;
            case fbAction.hiScore:
                HiScoreShare();
                break;
            default:
                break;
        }
        // Cleared after the switch so that a later unrelated login does not replay the same
        // action.
        afterLogin = fbAction.none;
    }

    private void onFbLogout(FBResult result)
    {
        // Only the in-memory flag is reset; the saved FBBrag key keeps its value.
        Game.Manager.brag = false;
        
    }
}
