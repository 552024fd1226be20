/*
 * Launches the app through UIApplication.Main, in this process or as a separate dotnet run, and
 * checks the launch count, the pixel density on a device or simulator, brightness switching and
 * model lookup. Environment variables, Preferences, Settings.Instance, DeviceDisplayInfo.Instance
 * and the screen carry over from one test to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Pelridex.VA.iOS;
using Pelridex.VA.Models;
using UIKit;
using Xunit;

namespace Pelridex.VA.Tests
{
	public class AppTests
	{
		static AppDelegate Launch(string simulatedModel)
		{
			// Null removes the variable, so the launch sees a physical device; any value set here
			// stays for later code in this process.
			Environment.SetEnvironmentVariable("SIMULATOR_MODEL_IDENTIFIER", simulatedModel);
			// With empty input, Main's read loop ends at once, so the launch returns after the
			// delegate has been activated and then resigned.
			Console.SetIn(new StringReader(""));
			UIApplication.Main(Array.Empty<string>(), null, typeof(AppDelegate));
			return (AppDelegate)UIApplication.SharedApplication.Delegate;
		}

		[Fact]
		public void StartCommandBuildsTheAppAndCountsLaunchesAcrossRuns()
		{
			var data = Directory.CreateTempSubdirectory("pelridex-start").FullName;
			string Start()
			{
				var start = new ProcessStartInfo("dotnet", "run --no-build --project ../../../../PelridexVAiOS") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
				// Both runs share one temporary data folder, so the second run reads the count the
				// first one saved and prints 2.
				start.Environment["STANDIN_DATA"] = data;
				using var process = Process.Start(start);
				// Closing input ends the app's wait loop, so the process exits and ReadToEnd
				// returns.
				process.StandardInput.Close();
				return process.StandardOutput.ReadToEnd();
			}

			var first = Start();
			Assert.Contains("AppDelegate created", first);
			Assert.Contains("MauiProgram.CreateMauiApp()", first);
			Assert.Contains("App shows ChartPage", first);
			Assert.Contains("Settings.LaunchCount = 1", first);
			Assert.Contains("Settings.LaunchCount = 2", Start());
		}

		[Fact]
		public void StartOnDeviceTakesModelPpiAndRegistersServices()
		{
			Environment.SetEnvironmentVariable("STANDIN_DEVICE_MODEL", "iPhone12,1");
			var appDelegate = Launch(null);

			// Because the default is true, this passes only if the launch stored false.
			Assert.False(Preferences.Get("Settings.PpiNotYetSupported", true));
			Assert.Equal(326m, DeviceDisplayInfo.Instance.XPpi);
			Assert.Equal(326m, DeviceDisplayInfo.Instance.YPpi);
			Assert.Equal(480, DeviceDisplayInfo.Instance.DotPerInch);
			Assert.IsType<App>(appDelegate.Application);
			Assert.IsType<Views.ChartPage>(appDelegate.Application.Windows.Single().Content);
			var variant = DependencyService.Get<IAppVariant>();
			Assert.IsType<AppVariantImplementation>(variant);
			Assert.Equal(("Visual Acuity", "Pelridex VA"), (variant.Title, variant.Name));
		}

		[Fact]
		public void StartOnSimulatorTakesCustomPpiOr460()
		{
			// With no custom value a simulator gets 460; once 401 is set, the next launch takes
			// that instead.
			Settings.Instance.CustomPpi = null;
			Launch("iPhone14,4");
			Assert.True(Preferences.Get("Settings.PpiNotYetSupported", false));
			Assert.Equal(460m, DeviceDisplayInfo.Instance.XPpi);

			Settings.Instance.CustomPpi = 401m;
			Launch("iPhone14,4");
			Assert.Equal(401m, DeviceDisplayInfo.Instance.YPpi);
		}

		[Fact]
		public void ResignRestoresDeviceBrightnessAndActivateTheAppsWhenSettingIsOn()
		{
			var appDelegate = Launch(null);
			var app = UIApplication.SharedApplication;
			var screen = UIScreen.MainScreen;
			Settings.Instance.UseAppBrightness = true;
			screen.Brightness = 0.3f;
			appDelegate.OnActivated(app);
			screen.Brightness = 0.9f;

			// Activating at 0.3 saved 0.3 as the device level. Resigning at 0.9 keeps 0.9 for the
			// app and restores 0.3. After that, 0.4 becomes the device level on activation, the
			// app's 0.9 returns, and resigning gives back 0.4.
			appDelegate.OnResignActivation(app);
			Assert.Equal(0.3f, (float)screen.Brightness);
			screen.Brightness = 0.4f;
			appDelegate.OnActivated(app);
			Assert.Equal(0.9f, (float)screen.Brightness);
			appDelegate.OnResignActivation(app);
			Assert.Equal(0.4f, (float)screen.Brightness);

			Settings.Instance.UseAppBrightness = false;
			appDelegate.OnActivated(app);
			Assert.Equal(0.4f, (float)screen.Brightness);
		}

		[Fact]
		public void ModelLookupFallsBackToEmptyIdEntry()
		{
			var models = ModelInfoDic.Create();

			Assert.Equal(326m, models.GetDeviceInfo("iPhone14,6").PPI);
			// An id missing from the table returns the very entry stored under the empty key, and
			// a table without that entry throws.
			Assert.Same(models[""], models.GetDeviceInfo("iPhone99,9"));
			Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => ModelInfoDic.Create("{\"iPhone14,2\":{\"PPI\":460}}").GetDeviceInfo("iPhone99,9"));
		}
	}
}
