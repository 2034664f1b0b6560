namespace SOMSight.Utils.Helpers
{
    /// <summary>
    /// Pager settings of a grid: current page, page size and number of rows
    /// </summary>
    public class NSPageSettings : INSPageSettings
    {
        public int page { get; set; }

        public int size { get; set; }

        public int dataItems { get; set; }
    }
}
