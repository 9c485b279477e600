namespace Wellezo.Zdk
{
    /// <summary>
    /// Track goods types.
    /// </summary>
    public enum WellezoTrackGoodsType
    {
        /// <summary>
        /// Consumable items are ephemeral and would not require persistence.
        /// Example:Healing potion
        /// </summary>
        WellezoTrackGoodsTypeConsumable,
        /// <summary>
        /// Durable items are have continued value in inventory and require server side storage and tracking for persistence.
        /// Example : Vehicle, Armor etc.,
        /// </summary>
        WellezoTrackGoodsTypeDurable
    }
}
