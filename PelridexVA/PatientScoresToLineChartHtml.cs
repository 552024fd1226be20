/*
 * Renders scores for a line chart, where templates call objectToJsonText to embed the scores as
 * JSON.
 */
using Pelridex.VA.Models;
using Pelridex.VA.Operations;
using HandlebarsDotNet;
using System.Linq;
using System.Text.Json;

namespace Pelridex.VA;

public class PatientScoresToLineChartHtml : IScoresToHtml
{
	private readonly IHandlebars handlebarsContext;
	public PatientScoresToLineChartHtml()
	{
		handlebarsContext = Handlebars.Create(new HandlebarsConfiguration());
		handlebarsContext.RegisterHelper("objectToJsonText", (textWriter, context, arguments) =>
		{
			// Only a ScoresForView array matches; any other argument writes nothing. With 25
			// scores, the 5 oldest by date are dropped.
			if (arguments[0] is ScoresForView[] scores)
			{
				// Sorts by date and keeps the latest 20 scores.
				var sortedList = scores.OrderBy(d => d.Date).TakeLast(20).ToArray();
				// WriteSafeString skips HTML encoding so the JSON quotes stay intact.
				textWriter.WriteSafeString(JsonSerializer.Serialize(sortedList));
			}
		});
	}

	public string CreateHtml(ScoresOfPatient obj, string templateText)
	{
		var template = handlebarsContext.Compile(templateText);

		return template(obj);
	}
}
