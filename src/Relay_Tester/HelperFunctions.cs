/*
 * Builds 16-bit hex masks from an array of relay contact types, where the first contact maps to
 * the highest used bit, and fills a grid from CSV report lines.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Relay_Tester
{
    internal class HelperFunctions
    {
        /// <summary>
        /// Sets a bit for each NC or NA contact; for example [NC, NO, NA] sets bits 2 and 0, giving
        /// 5 and "0005". A null or empty array gives "0000".
        /// </summary>
        static public string GetRelayHexString(RelayContactType[] contacts)
        {
            if (contacts == null || contacts.Length == 0)
                return "0000";

            ushort result = 0;

            for (int i = 0; i < contacts.Length; i++)
            {
                if (contacts[i] == RelayContactType.NC || contacts[i] == RelayContactType.NA)
                {
                    result |= (ushort)(1 << (contacts.Length - 1 - i));  // от старшего к младшему
                }   
            }
      
            return result.ToString("X4");
        }

        static public string GetComplementHexString(string hexValue)
        {
            
            // Parses the text as base-16, so "0005" becomes 5, and NOT gives "FFFA".
            ushort value = Convert.ToUInt16(hexValue, 16);
            ushort complement = (ushort)(~value); 
            return complement.ToString("X4"); // X4 = 16 бит
        }

        /// <summary>
        /// Sets bits for NO or NA contacts, so an NA contact is set in both masks; [NC, NO, NA]
        /// gives "0003".
        /// </summary>
        static public string GetComplementHexString(RelayContactType[] contacts)
        {
            if (contacts == null || contacts.Length == 0)
                return "FFFF";

            ushort result = 0;

            for (int i = 0; i < contacts.Length; i++)
            {
                if (contacts[i] == RelayContactType.NO || contacts[i] == RelayContactType.NA)
                {
                    result |= (ushort)(1 << (contacts.Length - 1 - i));  // от старшего к младшему
                }
            }

            return result.ToString("X4");
        }

        static public DataGridView LoadPreviousReport(DataGridView dataGrid, Relay relay, string[] csvData )
        {
            dataGrid.Columns.Clear(); // Очищаем один раз вне цикла
            dataGrid.Rows.Clear();   // Очищаем строки

            // Заполняем заголовки
            var columns = csvData[1].Split(',');
            foreach (var column in columns)
            {
                dataGrid.Columns.Add(column, column);
            }

            // Одной строкой добавляем данные
            foreach (var row in csvData.Skip(2))
            {
                dataGrid.Rows.Add(row.Split(','));
            }
            // Returns the same grid that was passed in, now refilled.
            return dataGrid;
        }

    }
}
