// Stand-in for the Facebook SDK for Unity (FB, FBResult and its delegates).
// It opens no connection: every call answers at once as the dialog would and prints one line.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate(FBResult result);

    /// <summary>
    /// Unlike the SDK's FBResult, this one has no Error property, so a failure shows only in Text:
    /// an "error" or "cancelled" key, or an empty text.
    /// </summary>
    public class FBResult
    {
        internal FBResult(string text) { Text = text; }

        public string Text { get; private set; }
    }
}

public static class FB
{
    static int lastId;
    static readonly string[] chosenFriends = { "friend1", "friend2" };
    static bool closeNext;

    public static bool IsLoggedIn { get; private set; }

    /// <summary>
    /// onHideUnity and authResponse are ignored here, while the SDK calls onHideUnity when its
    /// dialogs cover or uncover the game.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
    {
        Player.Print("facebook: initialized");
        if (onInitComplete != null) onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        if (Closed(callback)) return;
        if (Offline())
        {
            Answer(callback, new Dictionary<string, object> { { "error", "no connection" } });
            return;
        }
        IsLoggedIn = true;
        Player.Print("facebook: signed in (" + scope + ")");
        Answer(callback, new Dictionary<string, object> { { "is_logged_in", true } });
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
        string picture, string mediaSource, string actionName, string actionLink, string reference,
        Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        if (Closed(callback)) return;
        if (Offline())
        {
            Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
            return;
        }
        string id = "post" + ++lastId;
        Player.Print("facebook: posted \"" + linkName + "\" (" + id + ")");
        Answer(callback, new Dictionary<string, object> { { "id", id } });
    }

    public static void AppRequest(string message, string[] to, string filters, string[] excludeIds,
        int? maxRecipients, string data, string title, FacebookDelegate callback)
    {
        if (Closed(callback)) return;
        if (Offline())
        {
            Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
            return;
        }
        string id = "request" + ++lastId;
        // With no recipients given, two fixed ids are used, where the SDK would let the user pick
        // friends in its dialog.
        string[] friends = to != null && to.Length > 0 ? to : chosenFriends;
        Player.Print("facebook: request " + id + " \"" + title + "\" to " + string.Join(", ", friends));
        Answer(callback, new Dictionary<string, object> { { "request", id }, { "to", friends } });
    }

    /// <summary>A test's own call: the user closes the next dialog (login, feed or request).</summary>
    public static void TestCloses()
    {
        closeNext = true;
    }

    // The host's reset: signed out.
    internal static void Reset()
    {
        IsLoggedIn = false;
        lastId = 0;
        closeNext = false;
    }

    // A closed dialog answers with an empty text, as a failed one does.
    static bool Closed(FacebookDelegate callback)
    {
        if (!closeNext) return false;
        closeNext = false;
        Player.Print("facebook: dialog closed");
        if (callback != null) callback(new FBResult(string.Empty));
        return true;
    }

    static bool Offline()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable) return false;
        Player.Print("facebook: no connection");
        return true;
    }

    static void Answer(FacebookDelegate callback, Dictionary<string, object> answer)
    {
        if (callback != null) callback(new FBResult(JsonSerializer.Serialize(answer)));
    }
}
