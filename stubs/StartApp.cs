// Stand-in for the StartApp SDK: there is no ad network here, and no exit ad to show.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() => Console.WriteLine("StartApp: ad requested");

        /// <summary>False: StartApp does not take the back key, so the game quits.</summary>
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
