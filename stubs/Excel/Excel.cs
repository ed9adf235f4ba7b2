// Stand-in for Microsoft.Office.Interop.Excel, which needs Excel: the members that
// FrmFetchMapping calls to list a workbook's sheets, read through NPOI.
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
    }

    public class ApplicationClass : Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        /// <summary>
        /// Only Filename is used; Excel applies the other arguments.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            using (FileStream stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook book = WorkbookFactory.Create(stream);
                Workbook objWorkbook = new Workbook();
                for (int i = 0; i < book.NumberOfSheets; i++)
                {
                    objWorkbook.Worksheets.Add(new Worksheet { Name = book.GetSheetName(i) });
                }
                return objWorkbook;
            }
        }

        /// <summary>
        /// Does nothing here; Excel's Workbooks.Close closes every open workbook.
        /// </summary>
        public void Close()
        {
        }
    }

    public class Workbook
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();
    }

    public class Worksheet
    {
        public string Name { get; set; }
    }
}
