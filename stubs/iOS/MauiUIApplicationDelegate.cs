// Stand-in for MAUI's iOS application delegate: FinishedLaunching builds the MAUI app through
// CreateMauiApp and creates the application and its first window.
using System;
using Foundation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using UIKit;

namespace Microsoft.Maui
{
	public abstract class MauiUIApplicationDelegate : UIApplicationDelegate, IPlatformApplication
	{
		protected abstract MauiApp CreateMauiApp();

		public IServiceProvider Services { get; private set; }

		public IApplication Application { get; private set; }

		public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
		{
			IPlatformApplication.Current = this;
			Services = CreateMauiApp().Services;
			Application = Services.GetRequiredService<IApplication>();
			var window = Application.CreateWindow(null);
			Console.WriteLine($"{Application.GetType().Name} shows {window.Content?.GetType().Name}");
			return true;
		}
	}
}
