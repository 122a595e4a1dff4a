using GooglePlayGames.OurUtils;
using GooglePlayGames.Native;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Gets the platform play games client, 
        /// based on the confiugration provided.
        /// </summary>
        /// <returns>The platform play games client.</returns>
        /// <param name="config">Configuration.</param>
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            // The editor gets a dummy client. Any other platform gets the native client built
            // around an Android client, with the given configuration.
            if (UnityEngine.Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

            Logger.d("Creating Android IPlayGamesClient Client");
            return new NativeClient(config, new AndroidClient());
        }
    }
}
