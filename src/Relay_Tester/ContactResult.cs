/*
 * Plain record pairing one contact's position number with its role and a resistance value; it has
 * no behaviour.
 */
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;


namespace Relay_Tester
{
    public class ContactResult
    {
        public int ContactNo { get; set; }
        public RelayContactType Type { get; set; }
        public double Resistance { get; set; }
    }

   
}
