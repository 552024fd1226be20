using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Pelridex.VA.Models;
using Pelridex.VA.ViewModels;
using Xunit;

namespace Pelridex.VA.Tests
{
	public class ShareTests
	{
		[Fact]
		public async Task TextOfAllTestsAndOfOneNamesEachTestsChartAndSkipsMainLineForVas()
		{
			// A chart index on the settings singleton; the expectations show each score's own
			// ChartIndex is used instead.
			Settings.Instance.SelectedChartIndex = 1;
			var scores = Samples.Scores();
			// The VAS-notation score gets chart 2, which the expected text names as Landolt C.
			scores[2].ChartIndex = 2;
			string all = null, one = null;

			var printed = await Samples.Printed(async () =>
			{
				all = await ClipboardFunc.ShareAllScoresAsText(scores, "Ann Lee", "All");
				one = await ClipboardFunc.ShareScoresOf1Test(scores[2], "Ann Lee", "One");
			});
			Settings.Instance.SelectedChartIndex = 0;

			var first = "Date: 2026-03-01\nChart: Snellen\nSnellen - OS: 20/25; OD: 20/40\nVAS - OS: 95; OD: 85\n";
			var vas = "Date: 2026-05-20\nChart: Landolt C\nVAS - OS: ; OD: 105\n";
			// Carriage returns are stripped so the check holds with either line ending; the first
			// block is the first array item, not the earliest date.
			Assert.StartsWith("Name: Ann Lee\n" + first, all.Replace("\r", ""));
			Assert.EndsWith(vas, all.Replace("\r", ""));
			// A VAS score has no separate notation line, only the VAS line with an empty left
			// value.
			Assert.Equal("Name: Ann Lee\n" + vas, one.Replace("\r", ""));
			Assert.Contains("Share \"All\": " + all, printed);
			Assert.Contains("Share \"One\": " + one, printed);
		}

		[Fact]
		public async Task FilesAreWrittenToCacheAndShared()
		{
			var scores = Samples.Scores();
			string File(string name) => System.IO.File.ReadAllText(Path.Combine(FileSystem.CacheDirectory, name));

			var printed = await Samples.Printed(async () =>
			{
				await ClipboardFunc.ShareAllScoresAsJsonFile(scores, "Ann Lee", "JSON", "s.json");
				await ClipboardFunc.ShareAllScoresAsHtmlFile(scores, "Ann Lee", "HTML", "s.html");
				await ClipboardFunc.ShareAllScoresAsLineChartHtmlFile(scores, "Ann Lee", "Chart", "c.html");
				await ClipboardFunc.ShareAllScoresAsCsvFile(scores, "CSV", "s.csv");
			});

			var patient = JsonConvert.DeserializeObject<ScoresOfPatient>(File("s.json"));
			Assert.Equal("Ann Lee", patient.Name);
			// The third entry is null because that sample has no left-eye VAS, and array order is
			// kept.
			Assert.Equal(new int?[] { 95, 90, null }, Array.ConvertAll(patient.AllScores, s => s.LVAS));
			Assert.Contains("<td>2026-01-10</td><td>Snellen</td><td>20/30</td><td>20/20</td>", File("s.html"));
			Assert.Contains("\"LVAS\":90,\"RVAS\":100", File("c.html"));
			Assert.Equal(PatientScoresToCsv.CreateCsvText(scores), File("s.csv"));
			Assert.Contains("Share \"CSV\": file " + Path.Combine(FileSystem.CacheDirectory, "s.csv"), printed);
		}

		[Fact]
		public async Task ExportElsewhereThanIosOpensTheFileItWrote()
		{
			// Selects the non-iOS path, which opens the written file through the launcher; the
			// finally clears it for later tests.
			Environment.SetEnvironmentVariable("STANDIN_PLATFORM", "Android");
			try
			{
				var printed = await Samples.Printed(() => ClipboardFunc.ExportAllScoresAsHtmlLineChartAndDisplay(Samples.Scores(), "Ann Lee", "e.html"));

				var path = Path.Combine(FileSystem.CacheDirectory, "e.html");
				Assert.Contains("Launcher opens file " + path, printed);
				Assert.Contains("\"Date\":\"2026-05-20", System.IO.File.ReadAllText(path));
			}
			finally
			{
				Environment.SetEnvironmentVariable("STANDIN_PLATFORM", null);
			}
		}
	}
}
