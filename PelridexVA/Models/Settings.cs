/*
 * Keeps app-wide state in two singletons: Settings reads each saved value from MAUI Preferences
 * under its key when Instance is constructed, and DeviceDisplayInfo holds screen measurements
 * filled in by Init.
 */
using Microsoft.Maui.Storage;

namespace Pelridex.VA.Models
{
	/// <summary>
	/// The app's settings; the saved ones load from preferences under "Settings.&lt;Name&gt;".
	/// </summary>
	public class Settings
	{
		public static Settings Instance { get; } = new Settings();

		public int ProductType { get; set; }
		/// <summary>
		/// Setters change only the in-memory value; nothing in this class writes back to
		/// Preferences, so a value meant to last must also be set there.
		/// </summary>
		public int LaunchCount { get; set; } = Preferences.Get("Settings.LaunchCount", 0);
		public bool PpiNotYetSupported { get; set; } = Preferences.Get("Settings.PpiNotYetSupported", false);
		/// <summary>
		/// The value is read back as a double with default 0.0 and cast, so 401.0 becomes 401m; it
		/// is null only when the key is missing.
		/// </summary>
		public decimal? CustomPpi { get; set; } = Preferences.ContainsKey("Settings.CustomPpi") ? (decimal)Preferences.Get("Settings.CustomPpi", 0.0) : null;
		public bool UseAppBrightness { get; set; } = Preferences.Get("Settings.UseAppBrightness", false);
		public int SelectedChartIndex { get; set; } = Preferences.Get("Settings.SelectedChartIndex", 0);
	}

	public class DeviceDisplayInfo
	{
		public static DeviceDisplayInfo Instance { get; } = new DeviceDisplayInfo();

		public decimal Scale { get; private set; }
		public decimal NativeScale { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public decimal XPpi { get; private set; }
		public decimal YPpi { get; private set; }
		public int DotPerInch { get; private set; }

		/// <summary>
		/// Before Init every measurement reads zero; each call replaces all seven.
		/// </summary>
		public void Init(decimal scale, decimal nativeScale, int width, int height, decimal xPpi, decimal yPpi, int dotPerInch)
		{
			Scale = scale;
			NativeScale = nativeScale;
			Width = width;
			Height = height;
			XPpi = xPpi;
			YPpi = yPpi;
			DotPerInch = dotPerInch;
		}
	}

	public static class StaticConstants
	{
		/// <summary>
		/// Names of the app's charts, indexed by Settings.SelectedChartIndex.
		/// </summary>
		public static readonly string[] ChartNames = { "Snellen", "Tumbling E", "Landolt C" };
	}
}
