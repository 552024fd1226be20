using System;

namespace Pelridex.VA.ViewModels
{
    public static class NetConstants
    {
        /// <summary>
        /// Root address for the feedback and score-report endpoints; the environment variable
        /// PELRIDEX_FEEDBACK_URI points it at another server.
        /// </summary>
        public static readonly Uri BaseUri = new Uri(Environment.GetEnvironmentVariable("PELRIDEX_FEEDBACK_URI") ?? "https://feedback.service.example");
    }
}
