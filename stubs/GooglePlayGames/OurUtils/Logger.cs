// Stand-in for the Play Games plugin's logger: debug lines print only while DebugLogEnabled is on.
namespace GooglePlayGames.OurUtils
{
    public class Logger
    {
        public static bool DebugLogEnabled;

        public static void d(string msg)
        {
            if (DebugLogEnabled)
                UnityEngine.Debug.Log("[Play Games] " + msg);
        }
    }
}
