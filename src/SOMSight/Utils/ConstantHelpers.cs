namespace SOMSight.Utils
{
    /// <summary>
    /// Constants shared by the controllers, filters and helpers
    /// </summary>
    public static class ConstantHelpers
    {
        /// <summary>
        /// Session keys
        /// </summary>
        public static class SESSION
        {
            public const string MODULARITY_SESSION = "MODULARITY_SESSION";

            public const string SELECTED_TENANT = "SELECTED_TENANT";
        }
    }
}
