/*
 * Declares Result, whose one member returns the Status of an operation.
 */
namespace Com.Google.Android.Gms.Common.Api {
	
	
	///<java-name>
	/// com/google/android/gms/common/api/Result
	///</java-name>
	public interface Result {
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
