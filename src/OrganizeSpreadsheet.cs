/*
 * Reads a source worksheet into header and row string lists, then copies those rows to a second
 * worksheet grouped by the values of one chosen column. CreateDataInputList must run first, since
 * it fills the shared fields that OrganizeColumnByAlpha reads. Without it, nothing is written.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace ReformatDocument
{
    class OrganizeSpreadsheet
    {
        public List<string> headers = new List<string>();

        public List<List<string>> fullDataInputList = new List<List<string>>();

        public OrganizeSpreadsheet()
        {

        }
        public void CreateDataInputList(FileInfo fileInfo, ExcelWorksheet worksheet)
        {
            DataInput dataInput = new DataInput();

            dataInput.GetHeaders(fileInfo, worksheet);
            dataInput.ParseData(fileInfo, worksheet);

            this.headers = dataInput.Headers;
            this.fullDataInputList = dataInput.DataRows;
        }

        public void OrganizeColumnByAlpha(string column, ExcelWorksheet duplicatesWorksheet)
        {
            HelperMethods helperMethods = new HelperMethods();

            // The returned number is used directly as a list index into every stored row, so it
            // must be below the header count.
            int columnNumber = helperMethods.UseColumnDictionary(column);

            int RowCount = 1;

            int ColCount = 1;


            //create a list of unique column contents
            List<string> columnContentList = fullDataInputList.Select(x => x[columnNumber]).Distinct().ToList();

            //create headers
            for (int col = 0; col < headers.Count; col++)
            {

                duplicatesWorksheet.Cells[RowCount, ColCount].Value = headers[col];

                ColCount++;

            }

            //this looks for all the items that relate
            foreach (string columnContent in columnContentList)
            {

                List<List<string>> duplicates = new List<List<string>>();

                foreach (List<string> FullData in fullDataInputList)
                {

                    // A null cell equals a null group value, so blank cells form their own group.
                    if (columnContent == FullData[columnNumber])
                    {
                        duplicates.Add(FullData);

                    }

                }




                //this sorts the items into line

                foreach (List<string> data in duplicates)
                {

                    // RowCount holds the last written output row. Each data row advances it before
                    // writing, and each group advances it once more, leaving one empty row. For
                    // example, a first group of two rows fills rows 2 and 3, row 4 stays empty,
                    // and the next group starts at row 5.
                    RowCount++;
                    ColCount = 1;

                    for (int col = 0; col < data.Count; col++)
                    {
                        duplicatesWorksheet.Cells[RowCount, ColCount].Value = data[col];


                        ColCount++;

                    }



                }


                RowCount++;
            }


        }




    }
}
