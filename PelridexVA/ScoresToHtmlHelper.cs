/*
 * Wraps a patient's name and scores, reads a template embedded in this assembly, and hands both to
 * the given IScoresToHtml.
 */
using Pelridex.VA.Models;
using Pelridex.VA.Operations;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Pelridex.VA
{
	public static class ScoresToHtmlHelper
	{
		public static async Task<string> ConvertAllScoresToHtml(ScoresForView[] allScores, string name, string templateFileName, IScoresToHtml transform)
		{
			var scoresForPatient = new ScoresOfPatient
			{
				Name = name,
				AllScores = allScores
			};
#pragma warning disable IL3000
			var currentAssembly = typeof(ScoresToHtmlHelper).GetTypeInfo().Assembly;
			// The resource name is the assembly's simple name, a dot, then templateFileName, so
			// the file name must match the embedded resource's suffix exactly.
			var resourcefileName = currentAssembly.GetName().Name + "." + templateFileName;
			var templateText = "not assigned";
			using (var stream = currentAssembly.GetManifestResourceStream(resourcefileName))
			{
				using (var reader = new StreamReader(stream))
					templateText = await reader.ReadToEndAsync().ConfigureAwait(false);
			}
#pragma warning restore IL3000

			return transform.CreateHtml(scoresForPatient, templateText: templateText);
		}

	}
}
