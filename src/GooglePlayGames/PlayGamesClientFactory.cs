using GooglePlayGames.BasicApi;

using GooglePlayGames.Android;

using UnityEngine;


namespace GooglePlayGames {
/// <summary>
///     Creates clients for platforms we support.
/// </summary>
///
internal class PlayGamesClientFactory  {

// Create an appropriate platform Service implementation.
internal static IPlayGamesClient GetPlatformPlayGamesClient() {

    // Editor runs get a DummyClient; every other build gets the Android client.
    if (Application.isEditor) {
        return new DummyClient();
    } else {
        return new AndroidClient();
    }
}
}
}
