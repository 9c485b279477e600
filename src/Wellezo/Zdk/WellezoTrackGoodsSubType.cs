namespace Wellezo.Zdk {
    /// <summary>
    /// Track goods' subtype.
    /// </summary>
    public enum WellezoTrackGoodsSubType {
        /// <summary>
        /// Perpetual.
        /// </summary>
        WellezoTrackGoodsSubTypePerpetual, 

        /// <summary>
        /// Null is not supported by TBF, it will always be 0 though. Here for user reference.
        /// </summary>
        WellezoTrackGoodsSubTypeNull
    }
}
