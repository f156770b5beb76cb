using System.Collections.Generic;

namespace ReformatDocument
{
    class HelperMethods
    {
        public int UseColumnDictionary(string column)
        {
            // Each column letter maps to a zero-based index into a row list: A is 0, Z is 25.
            Dictionary<string, int> columnDictionary = new Dictionary<string, int>();

            for (int col = 0; col < 26; col++)
            {
                columnDictionary.Add(((char)('A' + col)).ToString(), col);
            }

            return columnDictionary[column];
        }
    }
}
