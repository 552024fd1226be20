using Pelridex.VA.Models;
using UIKit;

namespace Pelridex.VA.iOS
{
    /// <summary>
    /// Switches the screen between the device's brightness and the app's, each remembering the
    /// other.
    /// </summary>
    public class BrightnessImplementation : IBrightnessService
    {
        static nfloat deviceBrightness = UIScreen.MainScreen.Brightness;
        static nfloat appBrightness = deviceBrightness;

        public static void RestoreDeviceBrightness()
        {
            appBrightness = UIScreen.MainScreen.Brightness;
            UIScreen.MainScreen.Brightness = deviceBrightness;
        }

        public static void RestoreAppBrightness()
        {
            deviceBrightness = UIScreen.MainScreen.Brightness;
            UIScreen.MainScreen.Brightness = appBrightness;
        }
    }
}
