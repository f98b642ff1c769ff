/// <summary>
/// One rewarded video network; callback is told when a video was watched to the end.
/// </summary>
public abstract class AdVideoPlatform {
	public delegate void onRewarderVideoViewed(string zoneId, int rewardAmount);

	public onRewarderVideoViewed callback;

	public abstract void Init(onRewarderVideoViewed _callb);
	public abstract void onApplicationPause(bool pause);
	public abstract bool isRewardedVideoAvailable();
	public abstract bool isAdVideoAvailable();
	public abstract void showRewardedVideo();
	public abstract void showAdVideo();
}
