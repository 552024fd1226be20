using Microsoft.Maui.Handlers;
using Pelridex.VA.Models;

namespace iOSAppShared
{
    public class LogImplementation : IDeviceLog
    {
    }

    public class ScreenBehavior : IScreenBehavior
    {
    }

    public class TextToSpeechImplementation : ITextToSpeech
    {
    }

    public class VibrationImplementation : IAppVibration
    {
    }

    public class KeyboardManager
    {
    }

    /// <summary>
    /// The handler of ChartPage.
    /// </summary>
    public class KeyboardManagerHandler : PageHandler
    {
    }

    public class DeviceInfo : IDeviceInfoSpecial
    {
        /// <summary>
        /// The hardware identifier, e.g. "iPhone14,2"; on a simulator, the one it simulates.
        /// </summary>
        public string ModelIdentifier => System.Environment.GetEnvironmentVariable("SIMULATOR_MODEL_IDENTIFIER") ?? Microsoft.Maui.Devices.DeviceInfo.Current.Model;
    }
}
