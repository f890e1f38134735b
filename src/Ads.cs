/*
 * Starts an ad SDK session on Awake and receives its callbacks through the listener interface.
 * SessionIsStarted sets isStarted and creates the first banner, so CreateBanner, ShowBanner and
 * ClearBanner do nothing until the session is running. AdDisplayed marks a banner as showing, and
 * ClearBanner acts only while that mark is set. Most other listener callbacks are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Ads : MonoBehaviour, IRevMobListener
{
	/// <summary>
	/// Platform name mapped to app id; the whole map goes to RevMob.Start.
	/// </summary>
	private static readonly Dictionary<string,string> REVMOB_APP_IDS = new Dictionary<string,string> {
		{ "Android", "YOUR_REVMOB_APP_ID" }
	};

	private RevMob revmob;

	private RevMobBanner banner;

    /// <summary>
    /// Becomes true only in SessionIsStarted and is never reset here.
    /// </summary>
    private bool isStarted;
    private bool isBannerDisplay;

    public GameObject rewardGame;

    public bool IsBannerDisplay
    {
        get { return isBannerDisplay; }
    }
	
	void Awake()
	{	
		revmob = RevMob.Start(REVMOB_APP_IDS, gameObject.name);
		isBannerDisplay = false;
	}

	public void CreateBanner()
	{
        if (isStarted)
        {
            banner = revmob.CreateBanner();
        }
    }

    public void ShowBanner()
    {
        if (isStarted)
        {
            banner.Show();
        }
    }

    public void ClearBanner()
    {
        // A second call does nothing until AdDisplayed reports a banner again.
        if (isStarted && isBannerDisplay)
        {
            isBannerDisplay = false;
            banner.Hide();
            banner.Release();
            banner = null;
            // Builds a replacement banner so the next ShowBanner has an object to show.
            CreateBanner();
        }
    }

	// RevMob listener implementation
	
	public void AdDidFail(string revMobAdType)
	{
	}

	public void AdDidReceive(string revMobAdType)
	{
	}

	public void AdDisplayed(string revMobAdType)
	{
		// Only the banner ad type sets the flag; other ad types are ignored.
		if (revMobAdType.Equals(RevMob.ADTYPE.BANNER))
		{
			isBannerDisplay = true;
		}
	}

	public void RewardedPreRollDisplayed()
	{
	}

	public void RewardedVideoCompleted()
	{
	}

	public void RewardedVideoFinished()
	{
	}

	public void RewardedVideoLoaded()
	{
	}

	public void RewardedVideoNotCompletelyLoaded()
	{
	}

	public void RewardedVideoStarted()
	{
	}

	public void SessionIsStarted() {
		isStarted = true;
		CreateBanner();
	}

	public void SessionNotStarted(string message)
	{
	}

	public void UserClickedInTheAd(string revMobAdType)
	{
	}

	public void UserClosedTheAd(string revMobAdType)
	{
	}

	public void VideoFinished()
	{
	}

	public void VideoLoaded()
	{
	}

	public void VideoNotCompletelyLoaded()
	{
	}

	public void VideoStarted()
	{
	}
}
