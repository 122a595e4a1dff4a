// Stand-in for the Play Games plugin's Android bridge: empty, NativeClient does the work here.
namespace GooglePlayGames.Android
{
    public class AndroidClient
    {
    }
}
