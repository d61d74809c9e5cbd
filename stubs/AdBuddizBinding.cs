// Stand-in for the AdBuddiz ad plug-in: an ad service, not rebuilt. Each call prints a line; no ad
// is shown.
using UnityEngine;

public static class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string publisherKey)
	{
		engine.say("ad: publisher key " + publisherKey);
	}

	public static void CacheAds()
	{
		engine.say("ad: cache ads");
	}

	public static void ShowAd()
	{
		engine.say("ad: show ad");
	}
}
