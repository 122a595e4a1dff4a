namespace Com.Google.Android.Gms.Common.Api {
	
	
	///<java-name>
	/// com/google/android/gms/common/api/ResultCallback
	///</java-name>
	public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
		/// <summary>
		/// Called when the {@code Result} is ready.
		/// </summary>
		void onResult(R arg_Result_1);
	}
}
