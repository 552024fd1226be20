// The README's example: shares and exports a patient's scores with ClipboardFunc on the stand-in
// iOS platform, and sends a rating notice with FeedbackAgent. The exports and the notice need the
// stand-in feedback server, reached at PELRIDEX_FEEDBACK_URI.
using System;
using System.IO;
using System.Net.Http;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Newtonsoft.Json;
using Pelridex.VA.Models;
using Pelridex.VA.ViewModels;

StandIn.Platform.Init();
var patient = JsonConvert.DeserializeObject<ScoresOfPatient>(File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "patient.json")));
var scores = patient.AllScores;

await ClipboardFunc.ShareAllScoresAsText(scores, patient.Name, "Scores");
await ClipboardFunc.ShareScoresOf1Test(scores[^1], patient.Name, "Last test");
await ClipboardFunc.ShareAllScoresAsJsonFile(scores, patient.Name, "Scores as JSON", "scores.json");
await ClipboardFunc.ShareAllScoresAsHtmlFile(scores, patient.Name, "Scores as HTML", "scores.html");
await ClipboardFunc.ShareAllScoresAsLineChartHtmlFile(scores, patient.Name, "Scores as a line chart", "scoreslinechart.html");
await ClipboardFunc.ShareAllScoresAsCsvFile(scores, "Scores as CSV", "scores.csv");
try
{
	await ClipboardFunc.ExportAllScoresAsHtmlAndDisplay(scores, patient.Name, "scores.html");
	await ClipboardFunc.ExportAllScoresAsHtmlLineChartAndDisplay(scores, patient.Name, "scoreslinechart.html");
	Console.WriteLine("SomeoneDoesRating returned " + await FeedbackAgent.SomeoneDoesRating(DeviceInfo.Current, AppInfo.Current, new iOSAppShared.DeviceInfo()));
}
catch (HttpRequestException)
{
	Console.WriteLine($"The exports and the rating notice need the stand-in feedback server at {NetConstants.BaseUri}.");
}
