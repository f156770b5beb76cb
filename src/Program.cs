/*
 * Takes one argument naming the column to group by and opens the workbook and worksheet named in
 * the app settings. It adds a worksheet named with the current time to the minute, writes the
 * grouped rows there and saves the same file.
 */
using System;
using System.IO;
using System.Configuration;
using OfficeOpenXml;


namespace ReformatDocument
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("Pulling Parameters");
                // Reading args[0] throws when no argument is given. That is caught here and the
                // process exits with code 100. More than one argument is rejected by the length
                // check below.
                string sColumn = args[0];

            }
            catch (Exception e)
            {
                Console.WriteLine("Incorrect number of parameters");
                Console.WriteLine(e.Message);
                Environment.Exit(100);
            }


            if (args.Length == 1)
            {

                FileInfo fileInfo = new FileInfo(ConfigurationManager.AppSettings["FileInfo"]);

                using (var package = new ExcelPackage(fileInfo))
                {

                    ExcelWorksheet worksheet = package.Workbook.Worksheets[ConfigurationManager.AppSettings["Worksheet"]];

                    ExcelWorksheet duplicatesWorksheet = package.Workbook.Worksheets.Add("Duplicates " + DateTime.Now.ToString("MM.dd.yy._HH.mm"));

                    OrganizeSpreadsheet organizeSpreadsheet = new OrganizeSpreadsheet();

                    organizeSpreadsheet.CreateDataInputList(fileInfo, worksheet);

                    organizeSpreadsheet.OrganizeColumnByAlpha(args[0], duplicatesWorksheet);

                    package.Save();

                }

            }
            else
            {
                Console.WriteLine("Incorrect number of inputs");
                Environment.Exit(100);
            }

        }



    }
}
