using UnityEngine;

public class AdVideoPlatformAdcolony : AdVideoPlatform
{
		static int coins_reward;

		public AdVideoPlatformAdcolony () {}



		public override void onApplicationPause (bool pause)
		{}



		public override void Init (AdVideoPlatform.onRewarderVideoViewed _callb)
		{
			callback = _callb;

			#if UNITY_ANDROID

			AdColony.Configure ("1.0", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");
			
			AdColony.OnVideoStarted = OnVideoStarted;
			AdColony.OnVideoFinished = OnVideoFinished;
			AdColony.OnV4VCResult = OnV4VCResult;
		
			coins_reward = AdColony.GetV4VCAmount ("YOUR_ADCOLONY_ZONE_ID");
			if (coins_reward == 0)
				coins_reward = 50;

			#endif
		}



		public override bool isRewardedVideoAvailable ()
		{
			#if UNITY_ANDROID
				return AdColony.IsV4VCAvailable ("YOUR_ADCOLONY_ZONE_ID");
			#else
				return false;
			#endif
		}
		

		
		public override bool isAdVideoAvailable ()
		{
			#if UNITY_ANDROID
				return AdColony.IsVideoAvailable ();
			#else
				return false;
			#endif
		}
		

		public override void showRewardedVideo ()
		{
			#if UNITY_ANDROID
				AdColony.ShowV4VC (false, "YOUR_ADCOLONY_ZONE_ID");
			#endif				
		}



		public override void showAdVideo ()
		{
			#if UNITY_ANDROID
				AdColony.ShowVideoAd ("YOUR_ADCOLONY_ZONE_ID");
			#endif	
		}
	


		#if UNITY_ANDROID
		void OnVideoStarted () {  
		  		Debug.Log ("Ad playing."); }

		void OnVideoFinished (bool ad_shown) {  
			  		Debug.Log ("Ad finished."); }

		void OnV4VCResult (bool success, string name, int amount) {  
			
			
			if(success) {
		    	Debug.Log ("Awarded " + amount + " " + name);

				if (callback != null)
					callback (name, amount);
		 	}

		}
		#endif
}
