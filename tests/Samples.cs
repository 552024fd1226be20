using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Pelridex.VA.Models;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Pelridex.VA.Tests
{
	static class Samples
	{
		/// <summary>
		/// The stand-in platform, keeping its files in a new folder for each run, and the stand-in
		/// feedback server on a free loopback port, which NetConstants.BaseUri is pointed at.
		/// </summary>
		[ModuleInitializer]
		internal static void SetUp()
		{
			Environment.SetEnvironmentVariable("STANDIN_DATA", Directory.CreateTempSubdirectory("pelridex-tests").FullName);
			StandIn.Platform.Init();
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ServerUri = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
			listener.Stop();
			Environment.SetEnvironmentVariable("PELRIDEX_FEEDBACK_URI", ServerUri);
			FeedbackService.FeedbackServer.Create(new[] { "--urls", ServerUri, "--Logging:LogLevel:Default=Warning" }).StartAsync().GetAwaiter().GetResult();
		}

		public static string ServerUri { get; private set; }

		/// <summary>What the action prints, the stand-in platform's and server's lines among it.</summary>
		public static async Task<string> Printed(Func<Task> action)
		{
			var output = new StringWriter();
			var console = Console.Out;
			Console.SetOut(TextWriter.Synchronized(output));
			try
			{
				await action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>Three tests, not in date order; the last has no VAS for the left eye.</summary>
		public static ScoresForView[] Scores() => new[]
		{
			new ScoresForView { Date = new DateTime(2026, 3, 1), Notation = "Snellen", LScoreDisplayed = "20/25", RScoreDisplayed = "20/40", LVAS = 95, RVAS = 85, LDelta = 5, RDelta = -10, ChartIndex = 0 },
			new ScoresForView { Date = new DateTime(2026, 1, 10), Notation = "Snellen", LScoreDisplayed = "20/30", RScoreDisplayed = "20/20", LVAS = 90, RVAS = 100 },
			new ScoresForView { Date = new DateTime(2026, 5, 20), Notation = "VAS", LScoreDisplayed = "", RScoreDisplayed = "105", RVAS = 105, RDelta = 20, IsRecent = true },
		};
	}
}
