/*
 * Sets up the iOS application delegate around device display metrics, launch bookkeeping and
 * screen brightness. The constructor measures the main screen and fills the shared
 * DeviceDisplayInfo before FinishedLaunching runs. FinishedLaunching stores the product type and a
 * persisted launch count in the Settings singleton. The app's own brightness is applied only while
 * the app is active, and the device brightness is put back when it resigns.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Pelridex.VA.iOS
{
    // The UIApplicationDelegate for the application. This class is responsible for launching the
    // User Interface of the application, as well as listening (and optionally responding) to
    // application events from iOS.
    [Register("AppDelegate")]
    public class AppDelegate : Microsoft.Maui.MauiUIApplicationDelegate
    {

        public AppDelegate()
        {
            Console.WriteLine("AppDelegate created");
            ObtainPhysicalDpi();
        }

        protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

        int GetProductType()
        {
            // Always -1, which FinishedLaunching stores as the product type.
            return -1;
        }


        public override bool FinishedLaunching(UIApplication app, NSDictionary options)
        {
            Pelridex.VA.Models.Settings.Instance.ProductType = GetProductType();
            Pelridex.VA.Models.Settings.Instance.LaunchCount++;
            // Persisting the count lets it keep growing across restarts.
            Microsoft.Maui.Storage.Preferences.Set("Settings.LaunchCount", Pelridex.VA.Models.Settings.Instance.LaunchCount);

            return base.FinishedLaunching(app, options);
        }

        void ObtainPhysicalDpi()
        {
            CGRect rect = UIScreen.MainScreen.NativeBounds;
            var scale = UIScreen.MainScreen.Scale;
            var nativeScale = UIScreen.MainScreen.NativeScale;
            // Points-based density: with a scale of 3 this gives 480.
            var dotPerInch = 160 * scale;

            decimal devicePpi;
            try
            {
                devicePpi = DevicePpi.GetPpi();
            }
            catch (NotSupportedException)
            {
                Pelridex.VA.Models.Settings.Instance.PpiNotYetSupported = true;
                Microsoft.Maui.Storage.Preferences.Set("Settings.PpiNotYetSupported", true);
                // The flag was just set, so this takes CustomPpi when it has a value, otherwise
                // 460.
                var ppi = Pelridex.VA.Models.Settings.Instance.PpiNotYetSupported? Pelridex.VA.Models.Settings.Instance.CustomPpi??460m : 460m;//Device Ppi API unvailable on simulator
                Pelridex.VA.Models.DeviceDisplayInfo.Instance.Init(Convert.ToDecimal(scale), Convert.ToDecimal(nativeScale),
                    Convert.ToInt32(rect.Width), Convert.ToInt32(rect.Height), ppi, ppi, Convert.ToInt32(dotPerInch));
                return;
            }

            // Writing false clears a true left by an earlier launch where the ppi lookup failed.
            Microsoft.Maui.Storage.Preferences.Set("Settings.PpiNotYetSupported", false);
            Pelridex.VA.Models.DeviceDisplayInfo.Instance.Init(Convert.ToDecimal(scale), Convert.ToDecimal(nativeScale),
                Convert.ToInt32(rect.Width), Convert.ToInt32(rect.Height), devicePpi, devicePpi, Convert.ToInt32(dotPerInch));
        }

        public override void OnResignActivation(UIApplication uiApplication)
        {
            // Gives the device back its own brightness while the app is not in the foreground.
            BrightnessImplementation.RestoreDeviceBrightness();
            base.OnResignActivation(uiApplication);
        }

        public override void OnActivated(UIApplication uiApplication)
        {
            // App brightness is reapplied only when the user enabled it.
            if(Pelridex.VA.Models.Settings.Instance.UseAppBrightness)
                BrightnessImplementation.RestoreAppBrightness();
            base.OnActivated(uiApplication);
        }
    }
}
