/*
 * Checks each report transform on Samples.Scores(): the HTML table's cells and classes, the line
 * chart's embedded JSON, the CSV rows, and how the table transform fails on bad templates.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelridex.VA.ViewModels;
using Xunit;

namespace Pelridex.VA.Tests
{
	public class ReportTests
	{
		[Fact]
		public async Task TableReportShowsNameAndEachTestMarkingLowVasAndNegativeDelta()
		{
			var html = await ScoresToHtmlHelper.ConvertAllScoresToHtml(Samples.Scores(), "Ann Lee", "scorestemplate.html", new PatientScoresToHtml());

			Assert.Contains("<h1>Ann Lee</h1>", html);
			// Splitting on <tr> gives the text before the table, then the header row, then one
			// piece per test; skipping two leaves three test rows.
			var rows = html.Split("<tr>").Skip(2).ToArray();
			Assert.Equal(3, rows.Length);
			Assert.Contains("<td>2026-03-01</td><td>Snellen</td><td>20/25</td><td>20/40</td>", rows[0]);
			// Scores under 100 carry class below100 and negative deltas carry class negative,
			// while a delta of 5 stays plain.
			Assert.Contains("<td class=\"below100\">95</td>", rows[0]);
			Assert.Contains("<td class=\"below100\">85</td>", rows[0]);
			Assert.Contains("<td>5</td>", rows[0]);
			Assert.Contains("<td class=\"negative\">-10</td>", rows[0]);
			Assert.Contains("<td class=\"below100\">90</td>\n<td>100</td>", rows[1].Replace("\r", ""));
			// No VAS for the left eye: an empty cell, not marked.
			Assert.Contains("<td>2026-05-20</td><td>VAS</td><td></td><td>105</td>\n<td></td>\n<td>105</td>", rows[2].Replace("\r", ""));
		}

		[Fact]
		public async Task LineChartEmbedsScoresInDateOrderWithInlineScriptOnly()
		{
			var html = await ScoresToHtmlHelper.ConvertAllScoresToHtml(Samples.Scores(), "Ann Lee", "scoreslinecharttemplate.html", new PatientScoresToLineChartHtml());

			Assert.Contains("<h1>Ann Lee</h1>", html);
			Assert.DoesNotContain("src=", html);
			// The chart data is the text from "var scores = " up to the first semicolon followed
			// by a newline.
			var data = html.Split("var scores = ")[1].Split(";\n")[0];
			var dates = new[] { "2026-01-10", "2026-03-01", "2026-05-20" }.Select(d => data.IndexOf("\"Date\":\"" + d, StringComparison.Ordinal)).ToArray();
			Assert.All(dates, i => Assert.True(i >= 0));
			// Every date is found and their positions rise, so the JSON lists the tests oldest
			// first.
			Assert.True(dates[0] < dates[1] && dates[1] < dates[2]);
			Assert.Contains("\"LVAS\":90,\"RVAS\":100", data);
			Assert.Contains("\"LVAS\":null,\"RVAS\":105", data);

			// Of more than 20 tests, the chart holds the latest 20.
			var many = Enumerable.Range(1, 21).Select(d => new Models.ScoresForView { Date = new DateTime(2026, 1, d) }).ToArray();
			// A template holding only the JSON helper renders the kept scores alone: of 1 to 21
			// January, the 21st is kept and the 1st is dropped.
			data = new PatientScoresToLineChartHtml().CreateHtml(new Models.ScoresOfPatient { AllScores = many }, "{{objectToJsonText AllScores}}");
			Assert.Contains("\"Date\":\"2026-01-21", data);
			Assert.DoesNotContain("\"Date\":\"2026-01-01", data);
		}

		[Fact]
		public void CsvHasHeaderAndOneRowATest()
		{
			var lines = PatientScoresToCsv.CreateCsvText(Samples.Scores()).TrimEnd().Split(Environment.NewLine);

			// TrimEnd drops the trailing newline, which leaves a header plus three test rows.
			Assert.Equal(4, lines.Length);
			Assert.Contains("LVAS", lines[0]);
			Assert.Contains("RDelta", lines[0]);
			Assert.Contains("20/25,20/40,95,85", lines[1]);
		}

		[Fact]
		public void TableTransformRejectsEmptyOrBrokenTemplate()
		{
			var scores = new Models.ScoresOfPatient { Name = "Ann Lee", AllScores = Samples.Scores() };

			// An empty template throws ArgumentException directly, while an unclosed block is
			// wrapped in AppException with the Handlebars compiler error inside.
			Assert.Throws<ArgumentException>(() => new PatientScoresToHtml().CreateHtml(scores, ""));
			var ex = Assert.Throws<AppException>(() => new PatientScoresToHtml().CreateHtml(scores, "{{#each AllScores}}"));
			Assert.IsType<HandlebarsDotNet.HandlebarsCompilerException>(ex.InnerException);
		}
	}
}
