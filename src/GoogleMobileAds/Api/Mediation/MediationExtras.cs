/*
 * Base for mediation settings, where each subclass names an Android and an iOS builder class and
 * fills a string dictionary of extras.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public MediationExtras()
        {
            // The dictionary starts empty, so Extras is never null after construction.
            Extras = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Extras { get; protected set; }
        public abstract string AndroidMediationExtraBuilderClassName { get; }
        public abstract string IOSMediationExtraBuilderClassName { get; }
    }
}
