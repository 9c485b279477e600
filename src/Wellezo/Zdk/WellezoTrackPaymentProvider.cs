namespace Wellezo.Zdk
{
    /// <summary>
    /// List of payment providers.
    /// </summary>
    public enum WellezoTrackPaymentProvider
    {
        /// <summary>
        /// The android.
        /// </summary>
        WellezoTrackPaymentProviderAndroid,
        /// <summary>
        /// The AT and t.
        /// </summary>
        WellezoTrackPaymentProviderATT,
        /// <summary>
        /// The fb credits.
        /// </summary>
        WellezoTrackPaymentProviderFBCredits,
        /// <summary>
        /// The game card.
        /// </summary>
        WellezoTrackPaymentProviderGameCard,
        /// <summary>
        /// The global collect.
        /// </summary>
        WellezoTrackPaymentProviderGlobalCollect,
        /// <summary>
        /// The i tunes.
        /// </summary>
        WellezoTrackPaymentProviderITunes,
        /// <summary>
        /// The offer pal.
        /// </summary>
        WellezoTrackPaymentProviderOfferPal,
        /// <summary>
        /// The payment tech.
        /// </summary>
        WellezoTrackPaymentProviderPaymenTech,
        /// <summary>
        /// The pay pal.
        /// </summary>
        WellezoTrackPaymentProviderPayPal,
        /// <summary>
        /// The sprint.
        /// </summary>
        WellezoTrackPaymentProviderSprint,
        /// <summary>
        /// The t mobile.
        /// </summary>
        WellezoTrackPaymentProviderTMobile
    }
}
