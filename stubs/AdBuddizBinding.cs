// Stand-in for the AdBuddiz ad SDK, which can't be had here; it is not the SDK. It keeps the
// publisher keys and counts and prints each ad shown. No network, no ads.
using System;

public static class AdBuddizBinding
{
    public static string androidPublisherKey, iosPublisherKey;
    public static bool cached;
    public static int adsShown;

    public static void SetAndroidPublisherKey(string key) => androidPublisherKey = key;

    public static void SetIOSPublisherKey(string key) => iosPublisherKey = key;

    public static void CacheAds() => cached = true;

    public static void ShowAd() => Console.WriteLine("[ad " + ++adsShown + " shown]");
}
