// Stand-ins for the add-ons that the scripts call: Unity Ads, Heyzap, AdMob and Control Freak 2
// input. None reaches a network or a device. An ad is ready only once loaded (Unity Ads: once the
// host initialises it); a shown ad or banner is printed and counted, for the host to read back.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms.Impl
{
    // Named in a using by coin_catch_script, which calls nothing in it. An empty namespace is not
    // seen from another assembly, so it holds this one type.
    internal class Unused { }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static int shown { get; private set; }

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;

        public static void Show()
        {
            shown++;
            Console.WriteLine("Unity Ads: interstitial shown");
        }

        internal static void Reset() => (initialized, shown) = (false, 0);
    }
}

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        static bool available;
        public static int shown { get; private set; }

        public static bool IsAvailable() => available;
        public static void fetch() => available = true;

        public static void show()
        {
            if (!available)
                return;
            available = false;
            shown++;
            Console.WriteLine("Heyzap: interstitial shown");
        }

        internal static void Reset() => (available, shown) = (false, 0);
    }
}

namespace admob
{
    public enum AdSize { Banner_Native }

    public enum AdPosition { BOTTOM_RIGHT }

    public class Admob
    {
        static Admob instance = new Admob();
        bool interstitialReady;
        public string banner { get; private set; }
        public int shown { get; private set; }

        public static Admob Instance() => instance;

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            banner = $"{instanceName} {size} at {position}";
            Console.WriteLine("AdMob: banner " + banner);
        }

        public bool isInterstitialReady() => interstitialReady;
        public void loadInterstitial() => interstitialReady = true;

        public void showInterstitial()
        {
            if (!interstitialReady)
                return;
            interstitialReady = false;
            shown++;
            Console.WriteLine("AdMob: interstitial shown");
        }

        internal static void Reset() => instance = new Admob();
    }
}

namespace ControlFreak2
{
    public static class CF2Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Set by the host's input: the axis reads this value until it is set again.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
    }
}
