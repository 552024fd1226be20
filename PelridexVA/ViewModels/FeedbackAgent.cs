/*
 * Reports rating events to the feedback service by posting a FeedbackMessage whose DeviceInfo is a
 * one-line summary of the app, OS, device model and selected chart. Both rating methods fill in a
 * subject and body and go through Notify. Notify returns true once the post completes and false
 * when a WebApiRequestException is thrown; any other exception reaches the caller.
 */
using Pelridex.Net.Http;
using Pelridex.VA.FeedbackService.Client;
using Pelridex.VA.FeedbackService.Controllers.Client;
using Pelridex.VA.Models;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Pelridex.VA.ViewModels
{
    public static class FeedbackAgent
    {
        /// <summary>
        ///  One liner to describe the OS, app, device and chart.
        /// </summary>
        public static string ComposeDeviceInfo(IDeviceInfo deviceInfo, IAppInfo appInfo, IDeviceInfoSpecial deviceInfoSpecial)
        {
            // The chart name comes from the current setting, so an index outside ChartNames throws
            // here.
            string chart = StaticConstants.ChartNames[Settings.Instance.SelectedChartIndex];
            // The result has the form "[package : name @version] OS: <platform> v <version> Model:
            // <model> Model ID: <id> Chart: <chart>".
            return $"[{appInfo.PackageName} : {appInfo.Name} @{appInfo.VersionString}] OS: {deviceInfo.Platform.ToString()} v {deviceInfo.VersionString} Model: {deviceInfo.Model} Model ID: {deviceInfoSpecial.ModelIdentifier}" +
            " Chart: "+chart;
        }

        public static async Task<bool> SomeoneDoesRating(IDeviceInfo deviceInfo, IAppInfo appInfo, IDeviceInfoSpecial deviceInfoSpecial)
        {
            return await Notify(new FeedbackMessage
            {
                Subject = $"Someone does rating on {deviceInfo.Platform.ToString()} for {appInfo.PackageName} : {appInfo.Name}",
                Body = "Someone does rating",
                DeviceInfo = ComposeDeviceInfo(deviceInfo, appInfo, deviceInfoSpecial),
            }).ConfigureAwait(false);
        }

        public static async Task<bool> SomeoneDoesIOS103Rating(IDeviceInfo deviceInfo, IAppInfo appInfo, IDeviceInfoSpecial deviceInfoSpecial)
        {
            // The subject always says iOS 10.3, whatever deviceInfo.Platform reports.
            return await Notify(new FeedbackMessage
            {
                Subject = "Someone does rating with iOS 10.3 for " + appInfo.PackageName + " : " + appInfo.Name,
                Body = "Someone does rating",
                DeviceInfo = ComposeDeviceInfo(deviceInfo, appInfo, deviceInfoSpecial),
            }).ConfigureAwait(false);
        }

        private static async Task<bool> Notify(FeedbackMessage feedback)
        {
            try
            {
                // A new HttpClient is created for each message and disposed once the post ends.
                using (var client = new HttpClient() { BaseAddress = NetConstants.BaseUri })
                {
                    var proxy = new Feedback(client);
                    await proxy.PostAsync(feedback).ConfigureAwait(false);
                    // True means only that PostAsync finished without throwing.
                    return true;
                }
            }
            catch (WebApiRequestException)
            {
                return false;
            }
        }
    }
}
