using UnityEngine;
using UnityEngine.Advertisements;
using System; 

/// <summary>
/// While isShowunityAd is set and an ad is ready, shows one Unity ad and clears the flag.
/// </summary>
[Serializable]
public class CallUnityAd : MonoBehaviour {
	public static bool isShowunityAd;

	public virtual void Update ()
	{
		if (isShowunityAd && Advertisement.IsReady (null)) {
			Advertisement.Show (null, null);
			isShowunityAd = false;
		}
	}
}
