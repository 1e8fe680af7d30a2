/*
 * Starts ad services on scene load and shows ads on request. Scene 0 gets a banner and an AdMob
 * interstitial, and scene 2 a Heyzap interstitial. Other code sets ShowAdNumber to 1, 2 or 3 and
 * raises isAdShow, and Update then calls the matching provider.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class ShowAdmob : MonoBehaviour {
	
	public static int ShowAdNumber;
	public static bool isAdShow;

	// Use this for initialization
	void Start () {
		ShowAdNumber = 0;
		isAdShow = false;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false); // for unity ads


		AdsManager.LoadAdmobInterstitial ();

		if (SceneManager.GetActiveScene().buildIndex == 0) {

			AdsManager.ShowBanner();
			AdsManager.ShowAdmobInterstitial();
		}

		if (SceneManager.GetActiveScene().buildIndex == 2) {
			AdsManager.ShowHeyzapInterstitial(); 
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (isAdShow){
			
			// Cleared first, so each raised flag yields at most one call; numbers other than 1 to
			// 3 show nothing.
			isAdShow = false;

			if (ShowAdNumber == 1) {

				AdsManager.ShowAdmobInterstitial();
				print ("admob called");

			} else {
				if (ShowAdNumber == 2) {
					print ("heyzap called");
					AdsManager.ShowHeyzapInterstitial();
				} else if (ShowAdNumber == 3) {
					print ("unity ad is called");
					if (Advertisement.IsReady (null)) {
						Advertisement.Show (null, null);
					}

				}
			}
		}

	
	}

}
