namespace SOMSight.Models
{
    /// <summary>
    /// The view mode.
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// The fixed.
        /// </summary>
        FIXED,

        /// <summary>
        /// The infinite.
        /// </summary>
        INFINITE
    }
}
