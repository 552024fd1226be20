// Stand-in for MAUI Essentials' iOS platform parts, plugged into the real MAUI Essentials through
// its internal SetDefault/SetCurrent hooks; MainThread runs through the stand-in dispatcher.
// Share, Browser and Launcher print what they would show or open; FileSystem uses folders on this
// machine (STANDIN_DATA, or the user's local app data); Preferences persist in a file there;
// DeviceInfo says iOS (or STANDIN_PLATFORM) and describes one stand-in device, whose model is
// STANDIN_DEVICE_MODEL (default iPhone14,2) or, where SIMULATOR_MODEL_IDENTIFIER is set as on a
// simulator, a simulator on this machine's processor; AppInfo comes from the entry assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace StandIn
{
	public static class Platform
	{
		/// <summary>Plugs the stand-in parts into MAUI Essentials; the data folder is read anew.</summary>
		public static void Init()
		{
			var fileSystem = new FileSystemImplementation();
			Plug(typeof(FileSystem), "SetCurrent", fileSystem);
			Plug(typeof(Preferences), "SetDefault", new PreferencesImplementation(Path.Combine(fileSystem.AppDataDirectory, "Preferences.json")));
			Plug(typeof(Share), "SetDefault", new ShareImplementation());
			Plug(typeof(Browser), "SetDefault", new BrowserImplementation());
			Plug(typeof(Launcher), "SetDefault", new LauncherImplementation());
			Plug(typeof(DeviceInfo), "SetCurrent", new DeviceInfoImplementation());
			Plug(typeof(AppInfo), "SetCurrent", new AppInfoImplementation());
			var dispatcher = new DispatcherImplementation();
			DispatcherProvider.SetCurrent(dispatcher);
			Plug(typeof(MainThread), "SetCustomImplementation", new Func<bool>(() => !dispatcher.IsDispatchRequired), new Action<Action>(action => dispatcher.Dispatch(action)));
		}

		static void Plug(Type essentials, string hook, params object[] implementation)
		{
			essentials.GetMethod(hook, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, implementation);
		}
	}

	class FileSystemImplementation : IFileSystem
	{
		readonly string root = Environment.GetEnvironmentVariable("STANDIN_DATA")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ios-standin", AppDomain.CurrentDomain.FriendlyName);

		public string CacheDirectory => Directory.CreateDirectory(Path.Combine(root, "Library", "Caches")).FullName;
		public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(root, "Library")).FullName;
		public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
		public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
	}

	/// <summary>Keeps each value as invariant text in one JSON file, written on every change.</summary>
	class PreferencesImplementation : IPreferences
	{
		readonly string path;
		readonly Dictionary<string, string> values;

		public PreferencesImplementation(string path)
		{
			this.path = path;
			values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		static string Key(string key, string sharedName) => sharedName == null ? key : sharedName + "/" + key;

		public bool ContainsKey(string key, string sharedName = null) => values.ContainsKey(Key(key, sharedName));

		public void Remove(string key, string sharedName = null)
		{
			values.Remove(Key(key, sharedName));
			Save();
		}

		public void Clear(string sharedName = null)
		{
			// Empties every value whatever sharedName is, unlike MAUI, which clears only the named
			// store.
			values.Clear();
			Save();
		}

		public void Set<T>(string key, T value, string sharedName = null)
		{
			values[Key(key, sharedName)] = Convert.ToString(value, CultureInfo.InvariantCulture);
			Save();
			// Also prints each change, which MAUI does not; the launch test looks for lines such
			// as Settings.LaunchCount = 1 in this output.
			Console.WriteLine($"Preferences: {key} = {value}");
		}

		public T Get<T>(string key, T defaultValue, string sharedName = null)
		{
			return values.TryGetValue(Key(key, sharedName), out var text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
		}

		void Save() => File.WriteAllText(path, JsonSerializer.Serialize(values));
	}

	class ShareImplementation : IShare
	{
		public Task RequestAsync(ShareTextRequest request)
		{
			Console.WriteLine($"Share \"{request.Title}\": {request.Text ?? request.Uri}");
			return Task.CompletedTask;
		}

		public Task RequestAsync(ShareFileRequest request)
		{
			Console.WriteLine($"Share \"{request.Title}\": file {request.File.FullPath}");
			return Task.CompletedTask;
		}

		public Task RequestAsync(ShareMultipleFilesRequest request)
		{
			request.Files.ForEach(file => Console.WriteLine($"Share \"{request.Title}\": file {file.FullPath}"));
			return Task.CompletedTask;
		}
	}

	class BrowserImplementation : IBrowser
	{
		public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
		{
			Console.WriteLine($"Browser opens {uri}");
			return Task.FromResult(true);
		}
	}

	class LauncherImplementation : ILauncher
	{
		/// <summary>
		/// True for any URI here, unlike MAUI, which asks the system whether an app can open it.
		/// </summary>
		public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

		public Task<bool> OpenAsync(Uri uri) => TryOpenAsync(uri);

		public Task<bool> OpenAsync(OpenFileRequest request)
		{
			Console.WriteLine($"Launcher opens file {request.File.FullPath}");
			return Task.FromResult(true);
		}

		public Task<bool> TryOpenAsync(Uri uri)
		{
			Console.WriteLine($"Launcher opens {uri}");
			return Task.FromResult(true);
		}
	}

	class DeviceInfoImplementation : IDeviceInfo
	{
		readonly bool simulator = Environment.GetEnvironmentVariable("SIMULATOR_MODEL_IDENTIFIER") != null;
		readonly string model = Environment.GetEnvironmentVariable("STANDIN_DEVICE_MODEL") ?? "iPhone14,2";

		public string Model => simulator ? RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "arm64" : "x86_64" : model;
		public string Manufacturer => "Apple";
		public string Name => "Stand-in iPhone";
		public string VersionString => "18.0";
		public Version Version => new Version(18, 0);
		public DevicePlatform Platform => DevicePlatform.Create(Environment.GetEnvironmentVariable("STANDIN_PLATFORM") ?? "iOS");
		public DeviceIdiom Idiom => DeviceIdiom.Phone;
		public DeviceType DeviceType => simulator ? DeviceType.Virtual : DeviceType.Physical;
	}

	class AppInfoImplementation : IAppInfo
	{
		static readonly AssemblyName entry = (Assembly.GetEntryAssembly() ?? typeof(AppInfoImplementation).Assembly).GetName();

		public string PackageName => entry.Name;
		public string Name => entry.Name;
		public string VersionString => entry.Version.ToString(3);
		public Version Version => entry.Version;
		public string BuildString => entry.Version.Revision.ToString(CultureInfo.InvariantCulture);
		public void ShowSettingsUI() => Console.WriteLine("Settings opened");
		public AppTheme RequestedTheme => AppTheme.Light;
		public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
		public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
	}

	/// <summary>No UI thread here: every thread counts as the main one, and work runs at once.</summary>
	class DispatcherImplementation : IDispatcherProvider, IDispatcher
	{
		public IDispatcher GetForCurrentThread() => this;
		public bool IsDispatchRequired => false;

		public bool Dispatch(Action action)
		{
			action();
			return true;
		}

		public bool DispatchDelayed(TimeSpan delay, Action action)
		{
			// Runs the action on a thread-pool continuation after the delay, not on the main
			// thread as MAUI does.
			Task.Delay(delay).ContinueWith(_ => action());
			return true;
		}

		public IDispatcherTimer CreateTimer() => throw new NotSupportedException("No timers on the stand-in platform.");
	}
}
