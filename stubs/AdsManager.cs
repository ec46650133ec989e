// Stand-in for the game's ad manager: there is no ad network here. It prints each request that changes
// something and keeps which native ads are open. It shows no ad, so a rewarded ad never completes.
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();
    public bool largeOpen, smallOpen;

    static void Ask([CallerMemberName] string ad = null) => Console.WriteLine($"AdsManager: {ad} requested");

    static bool Native(string which, bool wasOpen, bool open)
    {
        if (wasOpen != open)
            Console.WriteLine($"AdsManager: {which} native ad {(open ? "opened" : "closed")}");
        return open;
    }

    public void ShowInterstitial() => Ask();
    public void ShowApplovinStartapp() => Ask();
    public void ShowUnityHeyzappApplovinAdmobStartapp() => Ask();
    public void ShowUnityAdmobApplovinStartapp() => Ask();
    public void ShowRewardedUnityApplovinNew() => Ask();
    public void HideBanner() => Console.WriteLine("AdsManager: banner hidden");
    public void nativeaddLarge() => largeOpen = Native("large", largeOpen, true);
    public void nativeaddsmall() => smallOpen = Native("small", smallOpen, true);
    public void Nativealargedestroy() => largeOpen = Native("large", largeOpen, false);
    public void NativeaSmalldestroy() => smallOpen = Native("small", smallOpen, false);
}
