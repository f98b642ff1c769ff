/*
 * Adapts Unity Ads to the AdVideoPlatform interface. Init stores the reward callback and starts
 * the service. The availability checks ask whether a placement is ready, and the show methods play
 * a placement.
 */
using UnityEngine;

public class AdVideoPlatformUnityAds : AdVideoPlatform
{

		public AdVideoPlatformUnityAds () {
		}


		public override void onApplicationPause (bool pause)
		{}



		public override void Init (AdVideoPlatform.onRewarderVideoViewed _callb)
		{
			callback = _callb;

			UnityEngine.Advertisements.Advertisement.debugLevel = UnityEngine.Advertisements.Advertisement.DebugLevel.None;

			UnityEngine.Advertisements.Advertisement.Initialize (AdVideoManager.UNITY_VIDEO_APP_ID, false);
			
		}



		public override bool isRewardedVideoAvailable ()
		{
			return UnityEngine.Advertisements.Advertisement.isReady ("rewardedVideoZone");
		}



		
		public override bool isAdVideoAvailable ()
		{
			return UnityEngine.Advertisements.Advertisement.isReady ();
		}


		

		public override void showRewardedVideo ()
		{
			// The callback fires only when the result is Finished. It receives an empty name and a
			// zero amount, so the size of the reward is left to the receiver.
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions (){resultCallback = result => {

			if(result == UnityEngine.Advertisements.ShowResult.Finished && callback != null)
					callback (string.Empty, 0);
			}});		
		}



		public override void showAdVideo ()
		{
			UnityEngine.Advertisements.Advertisement.Show("defaultVideoAndPictureZone", null);
		}
	
}
