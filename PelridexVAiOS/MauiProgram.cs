/*
 * Builds the MAUI app from the shared configuration and adds iOS-specific pieces. ChartPage is
 * rendered through KeyboardManagerHandler, and KeyboardManager is registered as a single shared
 * service. The iOS implementations of the platform interfaces are registered with
 * DependencyService so that shared code can resolve them by interface.
 */
using iOSAppShared;
using Pelridex.VA.Models;

namespace Pelridex.VA.iOS
{
    public static class MauiProgram
    {
        public static Microsoft.Maui.Hosting.MauiApp CreateMauiApp()
        {
            var builder = Microsoft.Maui.Hosting.MauiApp.CreateBuilder(true).UseSharedMauiApp().ConfigureMauiHandlers(handlers =>
            {
                // Only ChartPage gets this handler; other pages keep their default handlers.
                handlers.AddHandler(typeof(Pelridex.VA.Views.ChartPage), typeof(KeyboardManagerHandler));
            });
            builder.Services.AddSingleton<KeyboardManager>();

            DependencyService.Register<IDeviceLog, LogImplementation>();
            DependencyService.Register<IBrightnessService, BrightnessImplementation>();
            DependencyService.Register<IDeviceInfoSpecial, DeviceInfo>();
            DependencyService.Register<IScreenBehavior, ScreenBehavior>();

            DependencyService.Register<Pelridex.VA.Models.IAppVariant, AppVariantImplementation>();
            DependencyService.Register<Pelridex.VA.Models.ITextToSpeech, TextToSpeechImplementation>();
            DependencyService.Register<IAppVibration, VibrationImplementation>();
            System.Console.WriteLine($"MauiProgram.CreateMauiApp()");
            return builder.Build();
        }
    }
}
