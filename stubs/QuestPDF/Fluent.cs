// Stand-in for QuestPDF (not served here): the fluent calls Relay_Tester makes, each adding one
// element of QuestPDF.Elements to the container it is called on.
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using QuestPDF.Elements;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    public class Document : IDocumentContainer
    {
        readonly List<PageDescriptor> pages = new List<PageDescriptor>();

        public static Document Create(Action<IDocumentContainer> handler)
        {
            var document = new Document();
            handler(document);
            return document;
        }

        public void Page(Action<PageDescriptor> handler)
        {
            var page = new PageDescriptor();
            handler(page);
            pages.Add(page);
        }

        /// <summary>Each page description gives as many PDF pages as its content needs, with its header and footer on every one.</summary>
        public void GeneratePdf(string filePath)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FontResolver();
            var pdf = new PdfDocument();
            foreach (var page in pages)
            {
                bool done = false;
                while (!done)
                {
                    var pdfPage = pdf.AddPage();
                    pdfPage.Width = XUnit.FromPoint(page.size.Width);
                    pdfPage.Height = XUnit.FromPoint(page.size.Height);
                    using (var graphics = XGraphics.FromPdfPage(pdfPage))
                    {
                        var ctx = new LayoutContext { Graphics = graphics, DefaultFontSize = page.fontSize, PageNumber = pdf.PageCount };
                        graphics.DrawRectangle(new XSolidBrush(XColor.FromArgb(page.color)), 0, 0, page.size.Width, page.size.Height);
                        var area = new XRect(page.margin, page.margin, page.size.Width - 2 * page.margin, page.size.Height - 2 * page.margin);
                        double header = page.header.Measure(ctx, area.Width).Height;
                        double footer = page.footer.Measure(ctx, area.Width).Height;
                        page.header.Draw(ctx, new XRect(area.X, area.Y, area.Width, header));
                        page.footer.Draw(ctx, new XRect(area.X, area.Bottom - footer, area.Width, footer));
                        ctx.Force = true;
                        done = page.content.Draw(ctx, new XRect(area.X, area.Y + header, area.Width, Math.Max(0, area.Height - header - footer)));
                    }
                }
            }
            pdf.Save(filePath);
        }
    }

    public class PageDescriptor
    {
        internal PageSize size = PageSizes.A4;
        internal float margin;
        internal float fontSize = 12;
        internal int color = unchecked((int)0xFFFFFFFF);
        internal readonly Container header = new Container(), content = new Container(), footer = new Container();

        public void Size(PageSize pageSize) => size = pageSize;
        public void Margin(float value) => margin = value;
        /// <summary>
        /// Only the font size of the style the handler returns is kept, and any other setting it
        /// carries is dropped. QuestPDF applies the whole style as the page's default.
        /// </summary>
        public void DefaultTextStyle(Func<TextStyle, TextStyle> handler) => fontSize = handler(new TextStyle()).Size ?? fontSize;
        public void PageColor(string color) => this.color = ElementExtensions.Argb(color);
        public IContainer Header() => header;
        public IContainer Content() => content;
        public IContainer Footer() => footer;
    }

    public static class ElementExtensions
    {
        internal static int Argb(string hex) => unchecked((int)(0xFF000000 | Convert.ToUInt32(hex.TrimStart('#'), 16)));

        static T Add<T>(IContainer container, T element) where T : Container => ((Container)container).Set(element);

        public static void Column(this IContainer container, Action<ColumnDescriptor> handler) => handler(new ColumnDescriptor(Add(container, new Elements.Column())));
        public static void Row(this IContainer container, Action<RowDescriptor> handler) => handler(new RowDescriptor(Add(container, new Elements.Row())));
        public static void Table(this IContainer container, Action<TableDescriptor> handler) => handler(new TableDescriptor(Add(container, new Elements.Table())));
        public static void Element(this IContainer container, Action<IContainer> handler) => handler(container);
        public static IContainer Element(this IContainer container, Func<IContainer, IContainer> handler) => handler(container);
        public static IContainer AlignRight(this IContainer container) => Add(container, new Alignment { Horizontal = 1 });
        public static IContainer AlignCenter(this IContainer container) => Add(container, new Alignment { Horizontal = 0.5 });
        public static IContainer AlignMiddle(this IContainer container) => Add(container, new Alignment { Vertical = 0.5 });
        public static IContainer Padding(this IContainer container, float value) => Add(container, new Padding { Left = value, Top = value, Right = value, Bottom = value });
        public static IContainer PaddingVertical(this IContainer container, float value) => Add(container, new Padding { Top = value, Bottom = value });
        public static IContainer PaddingTop(this IContainer container, float value) => Add(container, new Padding { Top = value });
        public static IContainer Border(this IContainer container, float value) => Add(container, new Border { Thickness = value });
        public static IContainer Background(this IContainer container, string color) => Add(container, new Background { Color = XColor.FromArgb(Argb(color)) });
        public static void LineHorizontal(this IContainer container, float size) => Add(container, new Line { Thickness = size });

        public static TextBlockDescriptor Text(this IContainer container, string text)
        {
            var element = Add(container, new Elements.Text());
            var span = new Span { Text = text };
            element.Spans.Add(span);
            return new TextBlockDescriptor(element, span);
        }

        public static void Text(this IContainer container, Action<TextDescriptor> handler) => handler(new TextDescriptor(Add(container, new Elements.Text())));

        public static ITableCellContainer RowSpan(this ITableCellContainer cell, uint value)
        {
            ((TableCell)cell).RowSpan = (int)value;
            return cell;
        }

        public static ITableCellContainer ColumnSpan(this ITableCellContainer cell, uint value)
        {
            ((TableCell)cell).ColumnSpan = (int)value;
            return cell;
        }
    }

    public class ColumnDescriptor
    {
        readonly Elements.Column column;
        internal ColumnDescriptor(Elements.Column column) => this.column = column;

        public IContainer Item()
        {
            var item = new Container();
            column.Items.Add(item);
            return item;
        }
    }

    public class RowDescriptor
    {
        readonly Elements.Row row;
        internal RowDescriptor(Elements.Row row) => this.row = row;

        IContainer Item(bool constant, float size)
        {
            var item = new Container();
            row.Items.Add((item, constant, size));
            return item;
        }

        public IContainer RelativeItem(float size = 1) => Item(false, size);
        public IContainer ConstantItem(float size) => Item(true, size);
    }

    public class TableColumnsDefinitionDescriptor
    {
        readonly Elements.Table table;
        internal TableColumnsDefinitionDescriptor(Elements.Table table) => this.table = table;

        public void ConstantColumn(float width) => table.Columns.Add((true, width));
        public void RelativeColumn(float width = 1) => table.Columns.Add((false, width));
    }

    public class TableCellDescriptor
    {
        readonly List<TableCell> cells;
        internal TableCellDescriptor(List<TableCell> cells) => this.cells = cells;

        public ITableCellContainer Cell()
        {
            var cell = new TableCell();
            cells.Add(cell);
            return cell;
        }
    }

    public class TableDescriptor : TableCellDescriptor
    {
        readonly Elements.Table table;
        internal TableDescriptor(Elements.Table table) : base(table.BodyCells) => this.table = table;

        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler) => handler(new TableColumnsDefinitionDescriptor(table));
        public void Header(Action<TableCellDescriptor> handler) => handler(new TableCellDescriptor(table.HeaderCells));
    }

    public class TextDescriptor
    {
        readonly Elements.Text text;
        internal TextDescriptor(Elements.Text text) => this.text = text;

        public TextSpanDescriptor Span(string value)
        {
            var span = new Span { Text = value };
            text.Spans.Add(span);
            return new TextSpanDescriptor(span);
        }

        public TextSpanDescriptor CurrentPageNumber()
        {
            var descriptor = Span(null);
            text.Spans[text.Spans.Count - 1].PageNumber = true;
            return descriptor;
        }
    }

    public class TextSpanDescriptor
    {
        readonly Span span;
        internal TextSpanDescriptor(Span span) => this.span = span;

        public TextSpanDescriptor FontSize(float value)
        {
            span.Size = value;
            return this;
        }

        public TextSpanDescriptor Bold()
        {
            span.Bold = true;
            return this;
        }

        /// <summary>
        /// Semi-bold falls back to full bold here, whereas QuestPDF sets the semi-bold weight.
        /// </summary>
        public TextSpanDescriptor SemiBold() => Bold();
    }

    public class TextBlockDescriptor : TextSpanDescriptor
    {
        readonly Elements.Text text;
        internal TextBlockDescriptor(Elements.Text text, Span span) : base(span) => this.text = text;

        public TextBlockDescriptor AlignCenter()
        {
            text.Center = true;
            return this;
        }
    }
}
