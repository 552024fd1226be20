/*
 * Turns a patient's test scores into text, JSON, CSV or HTML and sends the result to the share
 * sheet, the default file opener or a browser. Text sharing builds one block per test through
 * CopyScoresOf1TestAsText and returns the string it shared. The HTML paths pair each template file
 * name with its transform: scorestemplate.html with PatientScoresToHtml, and
 * scoreslinecharttemplate.html with PatientScoresToLineChartHtml. On iOS the Export…AndDisplay
 * methods post the scores to the feedback service and open the returned page in the browser. On
 * other platforms they write the HTML to the cache directory and launch the file.
 */
using Pelridex.VA.Helpers;
using Pelridex.VA.Models;
using Pelridex.VA.Operations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Pelridex.VA.ViewModels
{
    /// <summary>
    /// Helpers to handle user requests
    /// </summary>
    public static class ClipboardFunc
    {
        /// <summary>
        /// Copy Test results(scores after refraction) of one test.
        /// </summary>
        private static void CopyScoresOf1TestAsText(ScoresOfEyes s, StringBuilder builder)
        {
            // The custom format fixes the year-month-day order, whatever the device locale's date
            // pattern is.
            builder.AppendLine("Date: " + s.Date.ToString("yyyy-MM-dd"));
            // The chart name comes from the test when it holds one, else from the current setting.
            var chart = StaticConstants.ChartNames[s is ScoresForView v ? v.ChartIndex : Settings.Instance.SelectedChartIndex];
            builder.AppendLine("Chart: " + chart);
            // The VAS line below is always written, so a test in VAS notation gets one score line
            // instead of a duplicate. A test in any other notation gets its own notation line
            // followed by the VAS line.
            if (s.Notation != "VAS")
            {
                string main = $"{s.Notation} - OS: {s.LScoreDisplayed}; OD: {s.RScoreDisplayed}";
                builder.AppendLine(main);
            }

            // OS is the left eye and OD the right eye, matching the L/R prefixes of the
            // properties.
            string vas = $"VAS - OS: {s.LVAS}; OD: {s.RVAS}";
            builder.AppendLine(vas);
        }

        /// <summary>
        /// Share the name and test results(scores after refraction) as text
        /// </summary>
        /// <param name="allScores">scores of all tests</param>
        /// <param name="name">name of the patient</param>
        /// <param name="title">title of the share dialog</param>
        /// <returns>shared text</returns>
        public static async Task<string> ShareAllScoresAsText(IEnumerable<ScoresForView> allScores, string name, string title)
        {
            var builder = new StringBuilder();
            builder.AppendLine("Name: " + name);
            // Test blocks follow each other with no blank line between them, and each block starts
            // with its Date line. An empty sequence still shares a text that holds only the Name
            // line.
            foreach (var i in allScores)
            {
                CopyScoresOf1TestAsText(i, builder);
            }

            string text = builder.ToString();
            // The text is returned only after the share request completes, so callers get exactly
            // what was offered.
            await ShareHelper.ShareText(text, title).ConfigureAwait(false);
            return text;
        }

        /// <summary>
        /// Share the scores and the name as a JSON file, not encrypted.
        /// </summary>
        public static async Task ShareAllScoresAsJsonFile(ScoresForView[] allScores, string name, string title, string filename)
        {
            // The name and the scores array are wrapped together in a ScoresOfPatient and
            // serialized as indented JSON. The JSON is then written to the cache file named by
            // filename and shared.
            await ShareHelper.ShareTextAsFile(JsonConvert.SerializeObject(new ScoresOfPatient { Name = name, AllScores = allScores }, Formatting.Indented), title, filename).ConfigureAwait(false);
        }

        public static async Task ShareAllScoresAsHtmlFile(ScoresForView[] allScores, string name, string title, string filename)
        {
            await ShareAllScoresAsHtmlFileBasedOnTemplate(allScores, name, title, filename, "scorestemplate.html", new PatientScoresToHtml()).ConfigureAwait(false);
        }

        public static async Task ShareAllScoresAsLineChartHtmlFile(ScoresForView[] allScores, string name, string title, string filename)
        {
            await ShareAllScoresAsHtmlFileBasedOnTemplate(allScores, name, title, filename, "scoreslinecharttemplate.html", new PatientScoresToLineChartHtml()).ConfigureAwait(false);
        }

        public static async Task ExportAllScoresAsHtmlAndDisplay(ScoresForView[] allScores, string name, string filename)
        {
            // On iOS the report is rendered by the server, not from a local file.
            if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
            {
                try
                {
                    // A new HttpClient is created for each export and disposed after the browser
                    // has opened.
                    using (var client = new HttpClient() { BaseAddress = NetConstants.BaseUri })
                    {
                        var proxy = new Pelridex.VA.FeedbackService.Controllers.Client.Scores(client);
                        // The service returns an identifier for the stored report. Because the
                        // relative path is resolved against BaseUri, a base address with no path
                        // gives root/api/scores/<id>.
                        var guid = await proxy.PostScoresDataForDetailsAsync(allScores.Select(d => ScoreToClientType(d)).ToArray(), name).ConfigureAwait(false);
                        var uri = new Uri(NetConstants.BaseUri, $"api/scores/{guid}");

                        await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(uri).ConfigureAwait(false);
                        }).ConfigureAwait(false);
                    }
                }
                catch (HttpRequestException ex)
                {
                    await Console.Error.WriteLineAsync(ex.Message).ConfigureAwait(false);
                    throw;
                }
            }
            else
            {
                // Non-iOS platforms render the table template locally and open the file with the
                // system's default handler.
                await ExportAllScoresToHtmlAndDisplay(allScores, name, "scorestemplate.html", filename, new PatientScoresToHtml()).ConfigureAwait(false);
            }
        }

        public static async Task ExportAllScoresAsHtmlLineChartAndDisplay(ScoresForView[] allScores, string name, string filename)
        {
            if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
            {
                try
                {
                    using (var client = new HttpClient() { BaseAddress = NetConstants.BaseUri })
                    {
                        var proxy = new Pelridex.VA.FeedbackService.Controllers.Client.Scores(client);
                        // This is the same flow as the table export, but the line-graph endpoint
                        // stores the data. The report is still fetched from the same
                        // api/scores/{id} path.
                        var guid = await proxy.PostScoresDataForLineGraphAsync(allScores.Select(d => ScoreToClientType(d)).ToArray(), name).ConfigureAwait(false);
                        var uri = new Uri(NetConstants.BaseUri, $"api/scores/{guid}");

                        await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(uri).ConfigureAwait(false);
                        }).ConfigureAwait(false);
                    }
                }
                catch (HttpRequestException ex)
                {
                    await Console.Error.WriteLineAsync(ex.Message).ConfigureAwait(false);
                    throw;
                }
            }
            else
            {
                await ExportAllScoresToHtmlAndDisplay(allScores, name, "scoreslinecharttemplate.html", filename, new PatientScoresToLineChartHtml()).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Change Model to Model.Client
        /// </summary>
        private static Pelridex.VA.Models.Client.ScoresForView ScoreToClientType(ScoresForView s)
        {
            // Every field is copied by hand. A field added to ScoresForView stays out of the
            // posted data unless it is also added here.
            return new Pelridex.VA.Models.Client.ScoresForView
            {
                ChartIndex = s.ChartIndex,
                Date = s.Date,
                LDelta = s.LDelta,
                IsRecent = s.IsRecent,
                LScoreDisplayed = s.LScoreDisplayed,
                LVAS = s.LVAS,
                RDelta = s.RDelta,
                RScoreDisplayed = s.RScoreDisplayed,
                RVAS = s.RVAS,
                Notation = s.Notation
            };
        }

        private static async Task ShareAllScoresAsHtmlFileBasedOnTemplate(ScoresForView[] allScores, string name, string title, string filename, string templateFilename, IScoresToHtml transform)
        {
            // The HTML is fully built in memory before ShareTextAsFile writes it to the cache file
            // and shares it.
            string html = await ScoresToHtmlHelper.ConvertAllScoresToHtml(allScores, name, templateFilename, transform).ConfigureAwait(false);
            await ShareHelper.ShareTextAsFile(html, title, filename).ConfigureAwait(false);
        }

        private static async Task ExportAllScoresToHtmlAndDisplay(ScoresForView[] allScores, string name, string templateFilename, string filename, IScoresToHtml transform)
        {
            string html = await ScoresToHtmlHelper.ConvertAllScoresToHtml(allScores, name, templateFilename, transform).ConfigureAwait(false);

            string cacheDir = Microsoft.Maui.Storage.FileSystem.CacheDirectory;
            string filePath = System.IO.Path.Combine(cacheDir, filename);
            // WriteAllTextAsync overwrites any earlier export with the same file name.
            await File.WriteAllTextAsync(filePath, html).ConfigureAwait(false);

            // The launcher opens the cached file in whatever app the platform links to HTML files.
            await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(new Microsoft.Maui.ApplicationModel.OpenFileRequest()
            {
                File = new Microsoft.Maui.Storage.ReadOnlyFile(filePath),
            }).ConfigureAwait(false);
        }

        public static async Task ShareAllScoresAsCsvFile(ScoresForView[] allScores, string title, string filename)
        {
            // The CSV is built from the scores alone, because this method takes no patient name.
            await ShareHelper.ShareTextAsFile(PatientScoresToCsv.CreateCsvText(allScores), title, filename).ConfigureAwait(false);
        }

        /// <summary>
        /// Share Test results(scores after refraction) of one test.
        /// </summary>
        /// <param name="s">scores of a test</param>
        /// <param name="name">name of the patient</param>
        /// <param name="title">title of the share dialog</param>
        /// <returns>shared text</returns>
        public static async Task<string> ShareScoresOf1Test(ScoresOfEyes s, string name, string title)
        {
            // The layout matches ShareAllScoresAsText, with a single test block after the Name
            // line.
            var builder = new System.Text.StringBuilder();
            builder.AppendLine("Name: " + name);
            CopyScoresOf1TestAsText(s, builder);

            string text = builder.ToString();
            await ShareHelper.ShareText(text, title).ConfigureAwait(false);
            return text;
        }
    }
}
