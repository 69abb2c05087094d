// Stand-in for the ad service (AdManager): prints the ad it would show.
using System;

public class AdManager
{
    public static readonly AdManager Instance = new AdManager();

    public void ShowInterstitiol()
    {
        Console.WriteLine("Ad: interstitial shown");
    }
}
