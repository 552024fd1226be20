using Microsoft.Maui.ApplicationModel;
using Pelridex.VA.Models;

namespace Pelridex.VA.iOS
{
    public class AppVariantImplementation : IAppVariant
    {
        public string Title => Languages.AppResources.VisualAcuity;

        public string Name => Languages.AppResources.AppName;

        /// <summary>
        /// Store app ID used when asking for a review.
        /// </summary>
        public string IdForReview => "0000000000"; //On AppStore, the app ID of Visual Acuity
    }
}
