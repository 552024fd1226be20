// Stand-in for the iOS SDK's UIKit: the application, its delegate and the one screen of the
// stand-in device. UIApplication.Main does the host's part of a launch on this machine.
using System;
using CoreGraphics;
using Foundation;
using nfloat = System.Runtime.InteropServices.NFloat;

namespace UIKit
{
	public class UIApplication
	{
		public static UIApplication SharedApplication { get; private set; }

		public UIApplicationDelegate Delegate { get; private set; }

		/// <summary>
		/// Plugs the stand-in platform into MAUI Essentials, creates the delegate and launches it,
		/// activates it, and resigns it when standard input ends.
		/// </summary>
		public static void Main(string[] args, string principalClassName, Type delegateClassName)
		{
			StandIn.Platform.Init();
			SharedApplication = new UIApplication();
			SharedApplication.Delegate = (UIApplicationDelegate)Activator.CreateInstance(delegateClassName);
			SharedApplication.Delegate.FinishedLaunching(SharedApplication, new NSDictionary());
			SharedApplication.Delegate.OnActivated(SharedApplication);
			Console.WriteLine("The app is active; end the input (Ctrl-D) to leave it.");
			while (Console.In.ReadLine() != null)
			{
			}
			SharedApplication.Delegate.OnResignActivation(SharedApplication);
		}
	}

	public class UIApplicationDelegate
	{
		public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;

		public virtual void OnActivated(UIApplication application)
		{
		}

		public virtual void OnResignActivation(UIApplication application)
		{
		}
	}

	/// <summary>The stand-in device's screen: 1170 x 2532 pixels at a scale of 3.</summary>
	public class UIScreen
	{
		public static UIScreen MainScreen { get; } = new UIScreen();

		public CGRect NativeBounds { get; } = new CGRect(0, 0, 1170, 2532);
		public nfloat Scale { get; } = 3;
		public nfloat NativeScale { get; } = 3;
		public nfloat Brightness { get; set; } = 0.5f;
	}
}
