// Stand-in for QuestPDF (not served here): the types Relay_Tester names, written from how it calls them.
using System;

namespace QuestPDF.Infrastructure
{
    /// <summary>A slot that one element is put into; the extension methods in QuestPDF.Fluent fill it.</summary>
    public interface IContainer
    {
    }

    /// <summary>A table cell: a container that may span rows and columns.</summary>
    public interface ITableCellContainer : IContainer
    {
    }

    public interface IDocumentContainer
    {
        void Page(Action<Fluent.PageDescriptor> handler);
    }

    public class TextStyle
    {
        internal float? Size { get; private set; }

        public TextStyle FontSize(float value) => new TextStyle { Size = value };
    }
}
