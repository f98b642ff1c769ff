/// <summary>
/// Rewarded videos through Unity Ads; the platform starts on first use.
/// </summary>
public static class AdVideoManager {
	public const string UNITY_VIDEO_APP_ID = "1000001";

	private static AdVideoPlatform platform;
	private static AdVideoPlatform.onRewarderVideoViewed pending;

	private static AdVideoPlatform Platform(){
		if( platform == null ){
			platform = new AdVideoPlatformUnityAds();
			platform.Init(delegate(string zoneId, int rewardAmount) {
				AdVideoPlatform.onRewarderVideoViewed viewed = pending;
				pending = null;
				if( viewed != null ){
					viewed(zoneId, rewardAmount);
				}
			});
		}
		return platform;
	}

	public static bool isAwardedVideoAvailable(string zone){
		return Platform().isRewardedVideoAvailable();
	}

	/// <summary>
	/// The callback runs only for a video watched to the end.
	/// </summary>
	public static void ShowAwardedVideo(string zone, AdVideoPlatform.onRewarderVideoViewed _callback){
		pending = _callback;
		Platform().showRewardedVideo();
	}
}
