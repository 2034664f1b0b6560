/*
 * Plain data holder pairing an integer key with a culture name.
 */
namespace SOMSight.Utils.Helpers
{
    public class Culture
    {
        public int Key { get; set; }

        public string CultureName { get; set; }
    }
}
