/*
 * Configures and launches the game when the Unity scene starts. Start decides the trial mode, the
 * app store and the ad and audio flags, sets store-specific app IDs and the website, then computes
 * the screen size and passes everything to a new CandyGame handed to StartGame. The nested
 * BuildAndroid class supplies the device manufacturer and model that Start uses to tell a Fire TV
 * apart from other Google Play devices.
 */
using System;
using PixelEngine;
using UnityEngine;

public class CandyUnityHost : UnityHost
{
    private void Start()
    {
        bool showAd = true;
        bool playAudio = true;

        // Just a trial game?
        IsTrialMode = true;

        // Check our app store type
        AppStore.StoreType = EAppStore.TestStore;

        string packageName = "com.ExampleStudio.CandyPlease";

        // This runs before the flag check and the ID switch below, because both branch on the
        // StoreType it may reassign to GoogleFireTV.
        switch (AppStore.StoreType)
        {
            case EAppStore.GooglePlay:
                {
                    // Off Android, Manufacturer is null, so the equality fails and the
                    // short-circuit keeps the null Model from being dereferenced.
                    if (BuildAndroid.Manufacturer == "Amazon" &&
                        BuildAndroid.Model.StartsWith("AFT"))
                    {
                        // Amazon fire TV
                        AppStore.StoreType = EAppStore.GoogleFireTV;
                    }

                    Social.Active = GameCircleSocial.Instance;
                    UnitySocial social = new UnitySocial();
                    AppStore.AchievementInterface = social;
                    social.Initialize();
                }
                break;
        }

        if ( AppStore.StoreType == EAppStore.GoogleFireTV )
        {
            // Remove all promotion junk
            showAd = false;
            playAudio = false;
        }

        // Set our website based on app store
        PixGameBase.WebsiteURL = "http://www.example-studio.example/p/android.html";

        switch (AppStore.StoreType)
        {
            // All device manufacturers
            case EAppStore.GooglePlay:
            case EAppStore.GoogleFireTV:
                // With IsTrialMode true, AppID becomes "com.ExampleStudio.CandyPleaseFree", while
                // UpsellAppID stays the full-version package.
                AppStore.AppID = IsTrialMode ? packageName + "Free" : packageName;
                AppStore.UpsellAppID = packageName;
                break;

            // Test store
            case EAppStore.TestStore:
                AppStore.AppID = IsTrialMode ? packageName + "Free" : packageName;
                AppStore.UpsellAppID = packageName;
                break;

            // Other app store implemented outside of Google Play
            case EAppStore.NookBooksAndApps:
                PixelEngine.PixGameBase.WebsiteURL = "http://www.example-studio.example/p/nook.html";
                AppStore.AppID = "NOOK_APP_ID";
                AppStore.UpsellAppID = AppStore.AppID;
                break;
        }

        // Create custom screen size based on target device
        int width;
        int height;
        float screenScale = 1.0f;
        // Width and height are set only by this call and go straight into the game constructor.
        SetScreenScale(0, 960, screenScale, out width, out height);

        PixGame game = new Candy.CandyGame(width, height, showAd, playAudio);

        // The CandyGame is our top level starting PixGame class implementation.
        StartGame(game);
    }

    public class BuildAndroid
    {
        /// <summary>
        /// Runs once, on first access to Model or Manufacturer. On other platforms it returns
        /// early, leaving both null.
        /// </summary>
        static BuildAndroid()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            AndroidJavaClass clsBuild = new AndroidJavaClass("android.os.Build");
            Manufacturer = clsBuild.GetStatic<string>("MANUFACTURER");
            Model = clsBuild.GetStatic<string>("MODEL");
        }

        public static string Model { get; set; }
        public static string Manufacturer { get; set; }
    }
}
