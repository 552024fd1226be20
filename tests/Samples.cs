using System;
using System.IO;
using System.Runtime.CompilerServices;
using Pelridex.VA.Models;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Pelridex.VA.Tests
{
	static class Samples
	{
		/// <summary>The stand-in platform, keeping its files in a new folder for each run.</summary>
		[ModuleInitializer]
		internal static void SetUp()
		{
			Environment.SetEnvironmentVariable("STANDIN_DATA", Directory.CreateTempSubdirectory("pelridex-tests").FullName);
			StandIn.Platform.Init();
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
