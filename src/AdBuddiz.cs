/*
 * Sets both platform publisher keys on the ad binding, caches ads, then shows one when the object
 * starts.
 */
using UnityEngine;

[System.Serializable]
public partial class AdBuddiz : MonoBehaviour
{
        public virtual void Start()
    {
		AdBuddizBinding.SetAndroidPublisherKey("YOUR_ANDROID_PUBLISHER_KEY");
		AdBuddizBinding.SetIOSPublisherKey("TEST_PUBLISHER_KEY_IOS");
		AdBuddizBinding.CacheAds();
		AdBuddizBinding.ShowAd();

	}

}
