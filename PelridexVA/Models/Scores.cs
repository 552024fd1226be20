using System;

namespace Pelridex.VA.Models
{
	/// <summary>
	/// Scores of both eyes in one test; a VAS is null for an eye that was not tested.
	/// </summary>
	public class ScoresOfEyes
	{
		public DateTime Date { get; set; }
		public string Notation { get; set; }
		public string LScoreDisplayed { get; set; }
		public string RScoreDisplayed { get; set; }
		public int? LVAS { get; set; }
		public int? RVAS { get; set; }
	}

	/// <summary>
	/// A test as listed, with the chart used and the change of VAS since the test before.
	/// </summary>
	public class ScoresForView : ScoresOfEyes
	{
		public int ChartIndex { get; set; }
		public int? LDelta { get; set; }
		public int? RDelta { get; set; }
		public bool IsRecent { get; set; }
	}

	public class ScoresOfPatient
	{
		public string Name { get; set; }
		public ScoresForView[] AllScores { get; set; }
	}
}

namespace Pelridex.VA.Models.Client
{
	/// <summary>
	/// A test's scores as the feedback service takes them: the same values as the app's.
	/// </summary>
	public class ScoresForView : Pelridex.VA.Models.ScoresForView
	{
	}
}
