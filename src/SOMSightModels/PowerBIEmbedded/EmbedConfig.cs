namespace SOMSightModels.PowerBIEmbedded
{
    /// <summary>
    /// What the EmbedReport view needs to embed one report: the report id, its embed address and the embed token
    /// </summary>
    public class EmbedConfig
    {
        public string Id { get; set; }

        public string EmbedUrl { get; set; }

        public string EmbedToken { get; set; }
    }
}
