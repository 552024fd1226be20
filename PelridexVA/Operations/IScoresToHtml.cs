/*
 * Contract that renders a patient's scores into HTML from template text.
 */
using Pelridex.VA.Models;

namespace Pelridex.VA.Operations
{
	public interface IScoresToHtml
	{
		string CreateHtml(ScoresOfPatient obj, string templateText);
	}
}
