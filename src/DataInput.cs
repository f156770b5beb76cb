using System.Collections.Generic;
using System.IO;

using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace ReformatDocument
{
    class DataInput
    {
        public List<string> Headers { get; set; }
        public List<List<string>> DataRows { get; set; }
        public List<string> headers = new List<string>();

        public DataInput()
        {

        }

        public void GetHeaders(FileInfo fileInfo, ExcelWorksheet worksheet)
        {

            // Row 1 is taken as the header row, one header per used column; an empty header cell
            // gives a null header, which is written back as an empty cell.
            for (int ExcelCol = 1; ExcelCol <= worksheet.Dimension.End.Column; ExcelCol++)
            {
                headers.Add(worksheet.Cells[1, ExcelCol].Value?.ToString());
            }

            Headers = headers;

        }

        public void ParseData(FileInfo fileInfo, ExcelWorksheet worksheet)
        {
            using (var package = new ExcelPackage(fileInfo))
            {
                List<List<string>> dataRow = new List<List<string>>();

                int RowCount = 2;

                // Dimension.Rows minus one skips the header row, so data starts at sheet row 2; a
                // sheet with headers only yields an empty list.
                for (int row = 0; row < worksheet.Dimension.Rows - 1; row++)
                {

                    List<string> tempRow = new List<string>();

                    int ColCount = 1;

                    for (int col = 0; col < headers.Count; col++)
                    {

                        // A blank cell returns null, which is kept, so it is grouped and written
                        // back as an empty cell.
                        tempRow.Add(worksheet.Cells[RowCount, ColCount].Value?.ToString());

                        ColCount++;

                    }

                    dataRow.Add(tempRow);

                    RowCount++;

                }

                DataRows = dataRow;
            }
        }


    }
}
