/*
 * Exposes page, size and dataItems as settable integer paging values.
 */
namespace SOMSight.Utils.Helpers
{
    public interface INSPageSettings
    {
        int page { get; set; }

        int size { get; set; }

        int dataItems { get; set; }
    }
}
