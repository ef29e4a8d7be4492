// Stand-in for QuestPDF (not served here): the layout engine behind the fluent calls. Every element
// measures itself for a given width and draws itself with PDFsharp; columns and tables go on over
// further pages, a table repeating its header rows.
using System;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Drawing;
using QuestPDF.Infrastructure;

namespace QuestPDF.Elements
{
    internal class LayoutContext
    {
        public XGraphics Graphics;
        public float DefaultFontSize = 12;
        public int PageNumber;
        /// <summary>Set while the element drawn stands at the top of the page's content, so it must draw something.</summary>
        public bool Force;
    }

    internal class Container : IContainer, ITableCellContainer
    {
        public Container Child;

        public virtual bool CanSplit => Child != null && Child.CanSplit;

        /// <summary>The size of what is still to draw, at the given width.</summary>
        public virtual XSize Measure(LayoutContext ctx, double width) => Child?.Measure(ctx, width) ?? new XSize(0, 0);

        /// <summary>Draws what fits into the box; true when everything is drawn.</summary>
        public virtual bool Draw(LayoutContext ctx, XRect box) => Child?.Draw(ctx, box) ?? true;

        public T Set<T>(T child) where T : Container
        {
            // A second element added to the same container silently replaces the first here.
            // QuestPDF instead throws when a single-child container is given more than one child.
            Child = child;
            return child;
        }
    }

    internal class Padding : Container
    {
        public double Left, Top, Right, Bottom;

        public override XSize Measure(LayoutContext ctx, double width)
        {
            var size = base.Measure(ctx, Math.Max(0, width - Left - Right));
            return new XSize(size.Width + Left + Right, size.Height + Top + Bottom);
        }

        public override bool Draw(LayoutContext ctx, XRect box) =>
            base.Draw(ctx, new XRect(box.X + Left, box.Y + Top, Math.Max(0, box.Width - Left - Right), Math.Max(0, box.Height - Top - Bottom)));
    }

    internal class Border : Container
    {
        public double Thickness;

        public override bool Draw(LayoutContext ctx, XRect box)
        {
            bool done = base.Draw(ctx, box);
            ctx.Graphics.DrawRectangle(new XPen(XColors.Black, Thickness), box);
            return done;
        }
    }

    internal class Background : Container
    {
        public XColor Color;

        public override bool Draw(LayoutContext ctx, XRect box)
        {
            ctx.Graphics.DrawRectangle(new XSolidBrush(Color), box);
            return base.Draw(ctx, box);
        }
    }

    /// <summary>Places its child at its own size: Horizontal and Vertical are 0 (start), 0.5 (centre) or 1 (end), null to fill.</summary>
    internal class Alignment : Container
    {
        public double? Horizontal, Vertical;

        public override bool Draw(LayoutContext ctx, XRect box)
        {
            var size = base.Measure(ctx, box.Width);
            double width = Horizontal.HasValue ? Math.Min(size.Width, box.Width) : box.Width;
            double height = Vertical.HasValue ? Math.Min(size.Height, box.Height) : box.Height;
            return base.Draw(ctx, new XRect(box.X + (box.Width - width) * (Horizontal ?? 0), box.Y + (box.Height - height) * (Vertical ?? 0), width, height));
        }
    }

    internal class Line : Container
    {
        public double Thickness;

        public override XSize Measure(LayoutContext ctx, double width) => new XSize(width, Thickness);

        public override bool Draw(LayoutContext ctx, XRect box)
        {
            double y = box.Y + Thickness / 2;
            ctx.Graphics.DrawLine(new XPen(XColors.Black, Thickness), box.X, y, box.Right, y);
            return true;
        }
    }

    internal class Column : Container
    {
        public readonly List<Container> Items = new List<Container>();
        int next;

        public override bool CanSplit => true;

        public override XSize Measure(LayoutContext ctx, double width)
        {
            var sizes = Items.Skip(next).Select(i => i.Measure(ctx, width)).ToList();
            return new XSize(sizes.Select(s => s.Width).DefaultIfEmpty(0).Max(), sizes.Sum(s => s.Height));
        }

        public override bool Draw(LayoutContext ctx, XRect box)
        {
            bool force = ctx.Force;
            double y = box.Y;
            while (next < Items.Count)
            {
                var item = Items[next];
                double height = item.Measure(ctx, box.Width).Height;
                ctx.Force = force && y == box.Y;
                // When an item that cannot split is first on the page and is still too tall, this
                // stub draws it anyway, and it spills past the bottom of the box. QuestPDF throws
                // a layout exception for content that cannot fit even on an empty page.
                if (y + height <= box.Bottom + 0.01 || (ctx.Force && !item.CanSplit))
                {
                    item.Draw(ctx, new XRect(box.X, y, box.Width, height));
                    y += height;
                    next++;
                    continue;
                }
                if (item.CanSplit && item.Draw(ctx, new XRect(box.X, y, box.Width, box.Bottom - y)))
                {
                    next++;
                    continue;
                }
                ctx.Force = force;
                return false;
            }
            ctx.Force = force;
            next = 0;
            return true;
        }
    }

    internal class Row : Container
    {
        public readonly List<(Container item, bool constant, double size)> Items = new List<(Container, bool, double)>();

        double[] Widths(double width) => Share(Items.Select(i => (i.constant, i.size)).ToList(), width);

        /// <summary>Constant parts keep their size; relative parts share what is left in proportion to theirs.</summary>
        public static double[] Share(List<(bool constant, double size)> parts, double width)
        {
            double free = Math.Max(0, width - parts.Where(p => p.constant).Sum(p => p.size));
            double relative = parts.Where(p => !p.constant).Sum(p => p.size);
            return parts.Select(p => p.constant ? p.size : free * p.size / relative).ToArray();
        }

        public override XSize Measure(LayoutContext ctx, double width)
        {
            var widths = Widths(width);
            return new XSize(width, Items.Select((i, n) => i.item.Measure(ctx, widths[n]).Height).DefaultIfEmpty(0).Max());
        }

        /// <summary>
        /// A row has no CanSplit of its own here, so it is never split. Each item is drawn once
        /// into the box and the row always reports done, so anything taller is cut off. QuestPDF
        /// can carry a row's items on to the next page.
        /// </summary>
        public override bool Draw(LayoutContext ctx, XRect box)
        {
            var widths = Widths(box.Width);
            double x = box.X;
            for (int n = 0; n < Items.Count; n++)
            {
                Items[n].item.Draw(ctx, new XRect(x, box.Y, widths[n], box.Height));
                x += widths[n];
            }
            return true;
        }
    }

    internal class TableCell : Container
    {
        public int RowSpan = 1, ColumnSpan = 1, Row, Column;
    }

    /// <summary>
    /// Cells fill the grid left to right and top to bottom, passing over slots that a span above
    /// already holds. The header rows are drawn again on every page the body goes on to.
    /// </summary>
    internal class Table : Container
    {
        public readonly List<(bool constant, double size)> Columns = new List<(bool, double)>();
        public readonly List<TableCell> HeaderCells = new List<TableCell>();
        public readonly List<TableCell> BodyCells = new List<TableCell>();
        int next;

        public override bool CanSplit => true;

        static int Place(List<TableCell> cells, int columnCount)
        {
            var taken = new HashSet<(int, int)>();
            int row = 0, column = 0, rows = 0;
            foreach (var cell in cells)
            {
                while (column + cell.ColumnSpan > columnCount || Enumerable.Range(column, cell.ColumnSpan).Any(c => taken.Contains((row, c))))
                {
                    if (++column >= columnCount)
                    {
                        column = 0;
                        row++;
                    }
                }
                cell.Row = row;
                cell.Column = column;
                for (int r = row; r < row + cell.RowSpan; r++)
                    for (int c = column; c < column + cell.ColumnSpan; c++)
                        taken.Add((r, c));
                rows = Math.Max(rows, row + cell.RowSpan);
                column += cell.ColumnSpan;
            }
            return rows;
        }

        double[] ColumnX(double width)
        {
            var widths = Row.Share(Columns, width);
            var x = new double[Columns.Count + 1];
            for (int i = 0; i < Columns.Count; i++)
                x[i + 1] = x[i] + widths[i];
            return x;
        }

        double[] RowHeights(LayoutContext ctx, List<TableCell> cells, double[] x)
        {
            var heights = new double[Place(cells, Columns.Count)];
            foreach (var cell in cells.OrderBy(c => c.RowSpan))
            {
                double needed = cell.Measure(ctx, x[cell.Column + cell.ColumnSpan] - x[cell.Column]).Height;
                double have = heights.Skip(cell.Row).Take(cell.RowSpan).Sum();
                if (needed > have)
                    heights[cell.Row + cell.RowSpan - 1] += needed - have;
            }
            return heights;
        }

        public override XSize Measure(LayoutContext ctx, double width)
        {
            var x = ColumnX(width);
            return new XSize(width, RowHeights(ctx, HeaderCells, x).Sum() + RowHeights(ctx, BodyCells, x).Skip(next).Sum());
        }

        void DrawRows(LayoutContext ctx, List<TableCell> cells, double[] heights, double[] x, int first, int last, double top)
        {
            foreach (var cell in cells.Where(c => c.Row >= first && c.Row < last))
            {
                double y = top + heights.Skip(first).Take(cell.Row - first).Sum();
                cell.Draw(ctx, new XRect(x[cell.Column], y, x[cell.Column + cell.ColumnSpan] - x[cell.Column], heights.Skip(cell.Row).Take(cell.RowSpan).Sum()));
            }
        }

        public override bool Draw(LayoutContext ctx, XRect box)
        {
            var x = ColumnX(box.Width).Select(v => v + box.X).ToArray();
            var header = RowHeights(ctx, HeaderCells, x);
            var body = RowHeights(ctx, BodyCells, x);
            double y = box.Y + header.Sum();
            int last = next;
            while (last < body.Length && (y + body[last] <= box.Bottom + 0.01 || (ctx.Force && last == next)))
                y += body[last++];
            if (last == next && next < body.Length)
                return false;
            DrawRows(ctx, HeaderCells, header, x, 0, header.Length, box.Y);
            DrawRows(ctx, BodyCells, body, x, next, last, box.Y + header.Sum());
            next = last;
            if (next < body.Length)
                return false;
            next = 0;
            return true;
        }
    }

    internal class Span
    {
        public string Text;
        public float? Size;
        public bool Bold;
        /// <summary>Stands for the number of the page it is drawn on.</summary>
        public bool PageNumber;
    }

    /// <summary>Spans of text, wrapped word by word inside the width it is given (a word too long for a line is broken).</summary>
    internal class Text : Container
    {
        public readonly List<Span> Spans = new List<Span>();
        public bool Center;

        static readonly Dictionary<(double, bool), XFont> fonts = new Dictionary<(double, bool), XFont>();

        static XFont Font(double size, bool bold)
        {
            if (!fonts.TryGetValue((size, bold), out var font))
                fonts[(size, bold)] = font = new XFont(FontResolver.Family, size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            return font;
        }

        List<List<(string text, XFont font, double width)>> Lines(LayoutContext ctx, double width)
        {
            double Width(string text, XFont font) => ctx.Graphics.MeasureString(text, font).Width;
            var lines = new List<List<(string, XFont, double)>> { new List<(string, XFont, double)>() };
            double used = 0;
            foreach (var span in Spans)
            {
                var font = Font(span.Size ?? ctx.DefaultFontSize, span.Bold);
                var parts = ((span.PageNumber ? ctx.PageNumber.ToString() : span.Text) ?? "").Replace("\r", "").Split('\n');
                for (int p = 0; p < parts.Length; p++)
                {
                    if (p > 0)
                    {
                        lines.Add(new List<(string, XFont, double)>());
                        used = 0;
                    }
                    foreach (var word in Words(parts[p]))
                    {
                        string rest = word;
                        while (rest.Length > 0)
                        {
                            if (used > 0 && used + Width(rest.TrimEnd(), font) > width)
                            {
                                var full = lines[lines.Count - 1];
                                var end = full[full.Count - 1];
                                full[full.Count - 1] = (end.Item1.TrimEnd(), end.Item2, Width(end.Item1.TrimEnd(), end.Item2));
                                lines.Add(new List<(string, XFont, double)>());
                                used = 0;
                            }
                            int take = rest.Length;
                            while (take > 1 && Width(rest.Substring(0, take).TrimEnd(), font) > width)
                                take--;
                            string piece = rest.Substring(0, take);
                            double pieceWidth = Width(piece, font);
                            lines[lines.Count - 1].Add((piece, font, pieceWidth));
                            used += pieceWidth;
                            rest = rest.Substring(take);
                        }
                    }
                }
            }
            return lines;
        }

        /// <summary>Each word keeps the spaces that follow it, so spacing in the text stays.</summary>
        static IEnumerable<string> Words(string text)
        {
            int start = 0;
            for (int i = 1; i <= text.Length; i++)
                if (i == text.Length || (text[i] != ' ' && text[i - 1] == ' '))
                {
                    yield return text.Substring(start, i - start);
                    start = i;
                }
        }

        double LineHeight(LayoutContext ctx, List<(string text, XFont font, double width)> line) =>
            1.2 * (line.Count == 0 ? Spans.Select(s => s.Size ?? ctx.DefaultFontSize).DefaultIfEmpty(ctx.DefaultFontSize).Max() : line.Max(l => l.font.Size));

        static double LineWidth(List<(string text, XFont font, double width)> line) => line.Sum(l => l.width);

        public override XSize Measure(LayoutContext ctx, double width)
        {
            var lines = Lines(ctx, width);
            return new XSize(lines.Select(LineWidth).DefaultIfEmpty(0).Max(), lines.Sum(l => LineHeight(ctx, l)));
        }

        /// <summary>
        /// Text never splits here because its CanSplit stays false. A paragraph too tall for the
        /// space left is moved whole to the next page, or drawn past the bottom when it is first on
        /// a page. QuestPDF breaks text over pages line by line.
        /// </summary>
        public override bool Draw(LayoutContext ctx, XRect box)
        {
            double y = box.Y;
            foreach (var line in Lines(ctx, box.Width))
            {
                double height = LineHeight(ctx, line);
                double x = box.X + (Center ? (box.Width - LineWidth(line)) / 2 : 0);
                foreach (var (text, font, width) in line)
                {
                    ctx.Graphics.DrawString(text, font, XBrushes.Black, new XRect(x, y + (height - font.Size * 1.2), width, font.Size * 1.2), XStringFormats.TopLeft);
                    x += width;
                }
                y += height;
            }
            return true;
        }
    }
}
