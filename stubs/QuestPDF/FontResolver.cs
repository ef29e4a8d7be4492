// Stand-in for QuestPDF (not served here): gives PDFsharp Debian's DejaVu Sans (fonts-dejavu-core).
using System.IO;
using PdfSharp.Fonts;

namespace QuestPDF.Elements
{
    internal class FontResolver : IFontResolver
    {
        public const string Family = "DejaVu Sans";
        const string Folder = "/usr/share/fonts/truetype/dejavu/";

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) =>
            new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans");

        public byte[] GetFont(string faceName) => File.ReadAllBytes(Folder + faceName + ".ttf");
    }
}
