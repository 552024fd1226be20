/*
 * Hosts the app in MAUI: UseSharedMauiApp registers App as the builder's application, and App
 * answers each window request with a new Window whose content is a fresh ChartPage.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using Pelridex.VA.Views;

namespace Pelridex.VA
{
	public class App : Application
	{
		protected override Window CreateWindow(Microsoft.Maui.IActivationState activationState)
		{
			return new Window(new ChartPage());
		}
	}

	public static class MauiAppBuilderExtensions
	{
		public static MauiAppBuilder UseSharedMauiApp(this MauiAppBuilder builder)
		{
			return builder.UseMauiApp<App>();
		}
	}
}

namespace Pelridex.VA.Views
{
	/// <summary>
	/// The page that shows the chart.
	/// </summary>
	public class ChartPage : ContentPage
	{
	}
}
