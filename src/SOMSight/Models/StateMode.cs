namespace SOMSight.Models
{
    /// <summary>
    /// The state mode.
    /// </summary>
    public enum StateMode
    {
        /// <summary>
        ///   Available state mode.
        /// </summary>
        Available,

        /// <summary>
        ///   In Progress state mode.
        /// </summary>
        InProgress,

        /// <summary>
        ///   Done state mode.
        /// </summary>
        Done
    }
}
