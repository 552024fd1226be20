// Stand-in for the feedback server, on loopback: it prints the feedback messages it takes, keeps the
// scores posted for details or for a line graph under a new id, and serves api/scores/{id} as the
// HTML report made by PelridexVA's own transforms and templates.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Pelridex.VA.FeedbackService.Client;
using Pelridex.VA.Models;
using Pelridex.VA.Operations;

Pelridex.VA.FeedbackService.FeedbackServer.Create(args).Run();

namespace Pelridex.VA.FeedbackService
{
	public static class FeedbackServer
	{
		public static WebApplication Create(string[] args)
		{
			var app = WebApplication.Create(args);
			var reports = new ConcurrentDictionary<Guid, Func<Task<string>>>();
			Guid Keep(ScoresForView[] scores, string name, string templateFileName, IScoresToHtml transform)
			{
				var id = Guid.NewGuid();
				reports[id] = () => ScoresToHtmlHelper.ConvertAllScoresToHtml(scores, name, templateFileName, transform);
				return id;
			}

			app.MapPost("api/feedback", (FeedbackMessage message) => Console.WriteLine($"Feedback: {message.Subject}; {message.Body}; {message.DeviceInfo}"));
			app.MapPost("api/scores/details", (ScoresForView[] scores, string name) => Keep(scores, name, "scorestemplate.html", new PatientScoresToHtml()));
			app.MapPost("api/scores/linegraph", (ScoresForView[] scores, string name) => Keep(scores, name, "scoreslinecharttemplate.html", new PatientScoresToLineChartHtml()));
			app.MapGet("api/scores/{id}", async (Guid id) => reports.TryGetValue(id, out var report) ? Results.Content(await report(), "text/html") : Results.NotFound());
			return app;
		}
	}
}
