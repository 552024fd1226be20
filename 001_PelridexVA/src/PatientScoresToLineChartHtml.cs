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
			if (arguments[0] is ScoresForView[] scores)
			{
				// Takes the first 20 entries in array order and only then sorts that subset by
				// date, so with more than 20 scores the chart holds whichever come first, not the
				// latest.
				var sortedList = scores.Take(20).OrderBy(d => d.Date).ToArray();
				// Written unescaped so the JSON reaches the template as raw script data; an
				// HTML-encoded write would break it.
				textWriter.WriteSafeString(JsonSerializer.Serialize(sortedList, null as JsonSerializerOptions));
			}
		});
	}

	public string CreateHtml(ScoresOfPatient obj, string templateText)
	{
		var template = handlebarsContext.Compile(templateText);

		return template(obj);
	}
}
