// Stand-in for QuestPDF (not served here): page sizes and colours, written from how Relay_Tester calls them.
namespace QuestPDF.Helpers
{
    public class PageSize
    {
        public PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
        public float Height { get; }

        public PageSize Landscape() => new PageSize(System.Math.Max(Width, Height), System.Math.Min(Width, Height));
    }

    public static class PageSizes
    {
        public static PageSize A4 => new PageSize(595.28f, 841.89f);
    }

    /// <summary>Colours are hex strings, as Background and PageColor take them.</summary>
    public static class Colors
    {
        public const string White = "#FFFFFF";

        public static class Grey
        {
            public const string Lighten2 = "#E0E0E0";
        }
    }
}
