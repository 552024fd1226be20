using Pelridex.Net.Http;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Pelridex.VA.FeedbackService.Client
{
	public class FeedbackMessage
	{
		public string Subject { get; set; }
		public string Body { get; set; }
		public string DeviceInfo { get; set; }
	}
}

namespace Pelridex.VA.FeedbackService.Controllers.Client
{
	/// <summary>
	/// Posts feedback messages to the feedback service at the client's BaseAddress.
	/// </summary>
	public class Feedback
	{
		private readonly HttpClient client;

		public Feedback(HttpClient client)
		{
			this.client = client;
		}

		/// <exception cref="WebApiRequestException">the service answers an error status</exception>
		public async Task PostAsync(Pelridex.VA.FeedbackService.Client.FeedbackMessage message)
		{
			using (var response = await client.PostAsJsonAsync("api/feedback", message).ConfigureAwait(false))
			{
				await WebApiRequestException.ThrowIfError(response).ConfigureAwait(false);
			}
		}
	}

	/// <summary>
	/// Posts scores to the feedback service, which keeps them as a report served at api/scores/{id}.
	/// </summary>
	public class Scores
	{
		private readonly HttpClient client;

		public Scores(HttpClient client)
		{
			this.client = client;
		}

		public Task<Guid> PostScoresDataForDetailsAsync(Pelridex.VA.Models.Client.ScoresForView[] scores, string name)
		{
			return PostScoresAsync("api/scores/details", scores, name);
		}

		public Task<Guid> PostScoresDataForLineGraphAsync(Pelridex.VA.Models.Client.ScoresForView[] scores, string name)
		{
			return PostScoresAsync("api/scores/linegraph", scores, name);
		}

		/// <returns>id of the report</returns>
		/// <exception cref="WebApiRequestException">the service answers an error status</exception>
		private async Task<Guid> PostScoresAsync(string path, Pelridex.VA.Models.Client.ScoresForView[] scores, string name)
		{
			using (var response = await client.PostAsJsonAsync(path + "?name=" + Uri.EscapeDataString(name ?? ""), scores).ConfigureAwait(false))
			{
				await WebApiRequestException.ThrowIfError(response).ConfigureAwait(false);
				return await response.Content.ReadFromJsonAsync<Guid>().ConfigureAwait(false);
			}
		}
	}
}

namespace Pelridex.Net.Http
{
	/// <summary>
	/// The web API answered with an error status.
	/// </summary>
	public class WebApiRequestException : HttpRequestException
	{
		public WebApiRequestException(string message, System.Net.HttpStatusCode statusCode) : base(message, null, statusCode)
		{
		}

		internal static async Task ThrowIfError(HttpResponseMessage response)
		{
			if (!response.IsSuccessStatusCode)
			{
				var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				throw new WebApiRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {text}", response.StatusCode);
			}
		}
	}
}
