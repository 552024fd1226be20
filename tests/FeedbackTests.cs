/*
 * Runs the rating notice, both iOS exports and the error replies against the feedback server at
 * Samples.ServerUri, checking the printed output and the fetched report pages.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Pelridex.Net.Http;
using Pelridex.VA.FeedbackService.Controllers.Client;
using Pelridex.VA.ViewModels;
using Xunit;

namespace Pelridex.VA.Tests
{
	public class FeedbackTests
	{
		[Fact]
		public async Task RatingNoticeReachesServerWithDeviceLine()
		{
			var modelIdentifier = new iOSAppShared.DeviceInfo();
			var posted = false;

			var printed = await Samples.Printed(async () => posted = await FeedbackAgent.SomeoneDoesRating(DeviceInfo.Current, AppInfo.Current, modelIdentifier));

			Assert.True(posted);
			Assert.Contains("Feedback: Someone does rating on iOS for", printed);
			// The device line composed here must appear word for word in what the server printed.
			Assert.Contains(FeedbackAgent.ComposeDeviceInfo(DeviceInfo.Current, AppInfo.Current, modelIdentifier), printed);
		}

		[Fact]
		public async Task ExportsOnIosOpenTheServicesReportOfThePostedScores()
		{
			var tableExport = await Samples.Printed(() => ClipboardFunc.ExportAllScoresAsHtmlAndDisplay(Samples.Scores(), "Ann Lee", "scores.html"));
			var chartExport = await Samples.Printed(() => ClipboardFunc.ExportAllScoresAsHtmlLineChartAndDisplay(Samples.Scores(), "Ann Lee", "chart.html"));

			// Each mark shows the format: a table cell for the table export and a JSON date for
			// the chart export.
			foreach (var (printed, mark) in new[] { (tableExport, "<td>2026-05-20</td>"), (chartExport, "\"Date\":\"2026-05-20") })
			{
				// Each export prints the report address it opens; the one line starting with
				// "Browser opens " yields that address, which is then fetched.
				var uri = printed.Split('\n').Single(line => line.StartsWith("Browser opens ")).Substring("Browser opens ".Length).Trim();
				Assert.StartsWith(Samples.ServerUri + "api/scores/", uri);
				var page = await new HttpClient().GetStringAsync(uri);
				Assert.Contains("<h1>Ann Lee</h1>", page);
				Assert.Contains("2026-01-10", page);
				Assert.Contains("2026-03-01", page);
				Assert.Contains(mark, page);
			}
		}

		[Fact]
		public async Task ErrorStatusesOfTheServiceThrowWebApiRequestException()
		{
			var client = new HttpClient { BaseAddress = new Uri(Samples.ServerUri) };

			// Null scores get 400 from the server's body binding. A base address under missing/
			// sends feedback to an unmapped path and gets 404, and an unknown report id gets 404
			// from the GET route.
			var ex = await Assert.ThrowsAsync<WebApiRequestException>(() => new Scores(client).PostScoresDataForDetailsAsync(null, "Ann Lee"));
			Assert.Equal(HttpStatusCode.BadRequest, ex.StatusCode);
			client = new HttpClient { BaseAddress = new Uri(Samples.ServerUri + "missing/") };
			ex = await Assert.ThrowsAsync<WebApiRequestException>(() => new Feedback(client).PostAsync(new FeedbackService.Client.FeedbackMessage()));
			Assert.Equal(HttpStatusCode.NotFound, ex.StatusCode);
			Assert.Equal(HttpStatusCode.NotFound, (await new HttpClient().GetAsync(Samples.ServerUri + "api/scores/" + Guid.NewGuid())).StatusCode);
		}
	}
}
