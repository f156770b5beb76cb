/*
 * Builds an xlsx workbook in a unique temp folder, runs the compiled program on it as a separate
 * dotnet process, then reopens the file to check the result. Each test makes its own folder first,
 * so the workbook always starts from SheetRows. The grouping test expects Sheet1 to be unchanged
 * and a new sheet to hold the regrouped rows. The argument test expects exit code 100 and a
 * byte-identical workbook.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace ReformatDocument.Tests
{
    public class ProgramTests
    {
        static readonly string[][] SheetRows =
        {
            new[] { "Name", "City", "Amount", "" },
            new[] { "Ann", "Oslo", "10", "" },
            new[] { "Bob", "Rome", "", "late" },
            new[] { "Cid", "Oslo", "30", "" },
            new[] { "Dee", "", "40", "" },
            new[] { "Eve", "Rome", "50", "" },
        };

        // Writes Workbook.xlsx with Sheet1, as App.config names them, into a fresh folder; "" is
        // left as a blank cell.
        static string MakeWorkbookFolder()
        {
            // The Guid keeps each test's folder and workbook separate from the others.
            string folder = Path.Combine(Path.GetTempPath(), "ReformatDocument.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Workbook.xlsx"))))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Sheet1");
                for (int row = 0; row < SheetRows.Length; row++)
                {
                    for (int col = 0; col < SheetRows[row].Length; col++)
                    {
                        if (SheetRows[row][col] != "")
                        {
                            sheet.Cells[row + 1, col + 1].Value = SheetRows[row][col];
                        }
                    }
                }
                package.Save();
            }

            return folder;
        }

        // Starts the built program as its own process, with the folder as working directory.
        static (int ExitCode, string Output) Run(string folder, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // AppContext.BaseDirectory is the test output folder, so the program's dll must be
            // built into that same folder.
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ReformatDocument.dll"));
            foreach (string arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            using (Process process = Process.Start(start))
            {
                // Standard error is appended to standard output, so the assertions find messages
                // from either stream.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        /// <summary>
        /// Blank cells come back as "", matching SheetRows. The used range is 4 columns wide only
        /// because Bob's "late" sits in column D; without that cell, each row would read as 3 cells
        /// and fail to equal SheetRows.
        /// </summary>
        static List<string[]> ReadRows(ExcelWorksheet sheet)
        {
            var rows = new List<string[]>();
            for (int row = 1; row <= sheet.Dimension.End.Row; row++)
            {
                rows.Add(Enumerable.Range(1, sheet.Dimension.End.Column)
                    .Select(col => sheet.Cells[row, col].Value?.ToString() ?? "").ToArray());
            }
            return rows;
        }

        [Fact]
        public void GroupsRowsByColumnIntoNewDuplicatesSheet()
        {
            string folder = MakeWorkbookFolder();

            var result = Run(folder, "B");

            Assert.True(result.ExitCode == 0, result.Output);
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Workbook.xlsx"))))
            {
                Assert.Equal(SheetRows, ReadRows(package.Workbook.Worksheets["Sheet1"]));

                // Single requires exactly one sheet whose name begins with "Duplicates ".
                ExcelWorksheet duplicates = package.Workbook.Worksheets.Single(sheet => sheet.Name.StartsWith("Duplicates "));
                string[] blank = { "", "", "", "" };
                // Under column B, the Oslo rows (Ann, Cid) and the Rome rows (Bob, Eve) form
                // groups, each followed by a blank row. Dee's empty city comes last, and the
                // header stays on top.
                string[][] expected =
                {
                    SheetRows[0],
                    SheetRows[1], SheetRows[3], blank,
                    SheetRows[2], SheetRows[5], blank,
                    SheetRows[4],
                };
                Assert.Equal(expected, ReadRows(duplicates));
            }
        }

        [Fact]
        public void WrongNumberOfArgumentsExitsWith100AndLeavesWorkbook()
        {
            string folder = MakeWorkbookFolder();
            string workbook = Path.Combine(folder, "Workbook.xlsx");
            byte[] before = File.ReadAllBytes(workbook);

            var none = Run(folder);
            Assert.Equal(100, none.ExitCode);
            Assert.Contains("Incorrect number of parameters", none.Output);

            // One argument is required: none and two produce different messages but the same exit
            // code.
            var two = Run(folder, "B", "C");
            Assert.Equal(100, two.ExitCode);
            Assert.Contains("Incorrect number of inputs", two.Output);

            // Comparing the raw bytes shows that neither failed run rewrote the workbook.
            Assert.Equal(before, File.ReadAllBytes(workbook));
        }
    }
}
