// Stand-in for the Play services API types that the game's Com.Google.Android.Gms interfaces
// name: declarations only, no job calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Status
    {
    }

    public interface PendingResult<R> where R : Result
    {
    }

    public interface GoogleApiClient
    {
    }
}
