using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;


namespace Relay_Tester
{
    internal class QContactResult
    {
        /// <summary>
        /// Number of the contact this reading belongs to, counted the same way as a position in
        /// Relay.RelayContacts.
        /// </summary>
        public int ContactNo { get; set; }
        public double Resistance { get; set; }
    }

   
}
