/*
 * Renders a patient's scores with a Handlebars instance owned by each object. The constructor
 * registers the formatting helpers once, and every CreateHtml call compiles the given template
 * again.
 */
using Pelridex.VA.Models;
using Pelridex.VA.Operations;
using Pelridex.VA.ViewModels;
using HandlebarsDotNet;
using System;
using System.Text.Json;

namespace Pelridex.VA;

public class PatientScoresToHtml : IScoresToHtml
{
	private readonly IHandlebars handlebarsContext;
	public PatientScoresToHtml()
	{
		handlebarsContext = Handlebars.Create(new HandlebarsConfiguration());
		// Writes true only for a boxed int below zero: -3 writes true, while 0, a long or a double
		// writes nothing.
		handlebarsContext.RegisterHelper("isNegativeInt", (textWriter, context, arguments) =>
		{
			if (arguments[0] is int d && d < 0)
			{
				textWriter.Write(true);
			}
		});
		handlebarsContext.RegisterHelper("below100", (textWriter, context, arguments) =>
		{
			if (arguments[0] is int d && d < 100)
			{
				textWriter.Write(true);
			}
		});
		// Formats a DateTime as yyyy-MM-dd; any other argument, including null, writes an empty
		// string.
		handlebarsContext.RegisterHelper("dateTimeToYMD", (textWriter, context, arguments) =>
		{
			if (arguments[0] is DateTime d)
			{
				textWriter.Write(d.ToString("yyyy-MM-dd"));
			}
			else
				textWriter.Write("");
		});
	}
	/// <exception cref="ArgumentException"></exception>
	/// <exception cref="AppException"></exception>
	public string CreateHtml(ScoresOfPatient obj, string templateText)
	{
		if (string.IsNullOrEmpty(templateText))
		{
			throw new ArgumentException("TemplateText expected.");
		}

		try
		{
			// Only compiler errors are wrapped in AppException; errors raised while rendering
			// propagate unchanged.
			var template = handlebarsContext.Compile(templateText);

			return template(obj);
		}
		catch (HandlebarsDotNet.HandlebarsCompilerException ex)
		{
			throw new AppException("HandleBarsDotNet is haveing problem with template", ex);
		}
	}


}
