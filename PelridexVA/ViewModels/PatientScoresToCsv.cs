/*
 * Turns an array of score records into CSV text with CsvHelper and returns it as a string.
 */
using CsvHelper;
using Pelridex.VA.Models;
using System.Globalization;
using System.IO;
using System.Text;

namespace Pelridex.VA.ViewModels
{
	public static class PatientScoresToCsv
	{
		public static string CreateCsvText(ScoresForView[] allScores)
		{
			var csvText = new StringBuilder();

			// The writer uses the current culture, so number and date formatting in the CSV can
			// differ between machines.
			using (var writer = new StringWriter(csvText))
			using (var csvWriter = new CsvWriter(writer, CultureInfo.CurrentCulture, leaveOpen: false))
			{
				csvWriter.WriteRecords(allScores);

				return csvText.ToString();
			}
		}

	}
}
