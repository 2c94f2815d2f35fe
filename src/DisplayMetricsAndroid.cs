using UnityEngine;

//Reads the screen density from Android's display metrics
public class DisplayMetricsAndroid {

	// Dots per inch of the screen; 0 where it can't be read, so callers fall back to a default.
	public static float DensityDPI {
		get {
#if UNITY_ANDROID && !UNITY_EDITOR
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics"))
			{
				activity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getMetrics", metrics);
				return metrics.Get<int>("densityDpi");
			}
#else
			return 0;
#endif
		}
	}
}
