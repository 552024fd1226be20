using System;

namespace Pelridex.VA.ViewModels
{
    public static class NetConstants
    {
        /// <summary>
        /// Root address for the feedback and score-report endpoints.
        /// </summary>
        public static readonly Uri BaseUri = new Uri("https://feedback.service.example");
    }
}
