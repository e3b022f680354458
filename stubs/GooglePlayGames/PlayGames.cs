// Stand-in for the Google Play Games plugin for Unity (PlayGamesPlatform, its clients, multiplayer types).
// It opens no connection: activation only picks the client, as the plugin does, and prints one line.
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient { }

    public class DummyClient : IPlayGamesClient { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }

    public class TurnBasedMatch { }
}

namespace GooglePlayGames.Android
{
    public class AndroidClient : IPlayGamesClient { }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static IPlayGamesClient client;

        PlayGamesPlatform() { }

        /// <summary>Makes Play Games the social platform; the editor gets the dummy client, as in the plugin.</summary>
        public static void Activate()
        {
            if (client == null) client = Application.isEditor ? (IPlayGamesClient)new DummyClient() : new AndroidClient();
            Player.Print("play games: activated (" + client.GetType().Name + ")");
        }
    }
}
