/*
 * Renders a CRS-style AEOI_Report XML file into an Excel workbook built from a template, with one
 * template sheet per kind of record. XmlToExcelRendering walks MessageSpec and each
 * ReportingGroup's AccountReport elements. MessageSpec writes the header row straight to its
 * sheet, while each AccountReport is handed in turn to AccReport, Payment, AccHolderIND,
 * AccHolderORG and CtrllongPerson, which fill large string grids allocated by the caller. Every
 * row carries a marker "1", a 1-based reporting group number and a per-group account serial, so
 * rows on different sheets can be matched to their account. The holder and controlling-person
 * methods find their first free row by counting filled rows, so they rely on earlier calls having
 * filled rows from the top without gaps. After the walk, each grid is copied into its sheet from
 * row 6 and the workbook is saved to the output path.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Linq;
using System.Data;
using MySql.Data.MySqlClient;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.Util;
using System.Runtime.InteropServices;
namespace FATCA_Return
{
    /// <summary>
    /// Holds the rendering entry point and its static helpers. The helpers share nothing through
    /// fields; all grids and counters reach them as arguments from XmlToExcelRendering.
    /// </summary>
    class ClsRenderingCRS
    {
        public static int iRGSNo = 0;
        public static int iRGINo = 0;
        public static int iARACHO = 0;//AR Account holder Individaul count
        public static int iARSOW = 0;//AR Sub owner Individaul count
        public static int iPR = 0;//PR count        

        //ACCHolderIND
        public static int iARAHI = 0;

        /// <summary>
        /// Declares the Win32 call that returns the id of the thread that created the window hWnd
        /// and writes the owning process id into lpdwProcessId.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Reads the XML at XMLfile and writes the rendered workbook to StrExcelFileOut, replacing
        /// any file already there. A wrong root element shows a message box and returns without
        /// writing. Any exception, such as a template sheet that cannot be found or a grid that
        /// runs out of rows, passes to the caller, and then neither the success message nor the
        /// audit call happens.
        /// </summary>
        public void XmlToExcelRendering(string XMLfile, string StrExcelFileOut)
        {
            try
            {
                // The template path is built by plain string concatenation of the application base
                // directory, the configured Path setting and a fixed relative part. The configured
                // value therefore needs its own trailing separator; for example, a setting of
                // "Templates\\" gives the base directory followed by
                // "Templates\\1002\\FATCARenderingTemp.xlsx".
                string filepath = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + "1002\\FATCARenderingTemp.xlsx";
                // The template is only read. The workbook is built in memory and saved to
                // StrExcelFileOut, so the template file on disk keeps its original content.
                IWorkbook workbook = new XSSFWorkbook(File.OpenRead(filepath));
                // Sheets are looked up by their exact tab names. GetSheet returns null for a name
                // it cannot find, so a renamed tab makes the first row write on that sheet throw.
                ISheet WsMH = workbook.GetSheet("Message Header");
                ISheet WsAR = workbook.GetSheet("AccountReport");
                ISheet WsARPAY = workbook.GetSheet("AR_Payment");
                ISheet WsARAHI = workbook.GetSheet("AR_AccountHolder - Individual");
                ISheet WsARAHO = workbook.GetSheet("AR_AccountHolder- Organisation");
                ISheet WsARSOWI = workbook.GetSheet("AR_ControllingPerson");

                //Load orgignal xml file

                XDocument xml = XDocument.Load(XMLfile);

                // Counts AccountReport elements at any depth under the root. This count sets the
                // row range for the AccountReport sheet. For example, 3 reports give rows 6 to 8.
                int iAccountReport = xml.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "AccountReport").Count();

                // Each grid has a fixed 100000 rows. A file with more account reports, payments or
                // holder rows than that throws IndexOutOfRangeException while parsing, before
                // anything is saved.
                string[,] lstAR = new string[100000, 18];
                string[,] lstARPayment = new string[100000, 7];

                // The three holder grids are copied back through fixed ranges that cover all
                // 100000 rows, whatever number the parse actually filled.
                string[,] lstARAHI = new string[100000, 42];
                string[,] lstARAHO = new string[100000, 22];
                string[,] lstARSOWI = new string[100000, 38];

                // iRGCount is the 0-based index of the current ReportingGroup. iAccCount is the
                // 0-based index of the AccountReport across all groups and is also its row in
                // lstAR. iPaymentCount is the next free row in lstARPayment.
                int iRGCount = 0; int iAccCount = 0;
                int iPaymentCount = 0; 

                // Only the local name is compared, so the root may carry any namespace. The check
                // runs after the file has been loaded and counted; on a mismatch nothing is
                // written, but the finally block still runs.
                if (xml.Root.Name.LocalName.ToString() != "AEOI_Report")
                {
                    MessageBox.Show("Invalid Xml Input!!");
                    return;
                }

                // Only MessageSpec and CrsBody children of the root are acted on; any other root
                // child is passed over by the switch.
                foreach (XElement rootele in xml.Root.Elements())
                {
                    var rootele_Nodes = rootele.Name.LocalName;
                    switch (rootele_Nodes)
                    {
                        case "MessageSpec":
                            // Unlike the account data, the header is written to its sheet at once
                            // rather than collected in a grid first.
                            ClsRenderingCRS.MessageSpec(WsMH, rootele);
                            break;
                        case "CrsBody":
                            foreach (XElement crschildele in rootele.Elements())
                            {
                                // Because the serial is declared inside the loop over CrsBody
                                // children, numbering restarts at 1 for each ReportingGroup. For
                                // example, a group with three reports gives serials 1, 2 and 3,
                                // and the next group starts again at 1.
                                int iAccountSrNo = 1;
                                var crs_Nodes = crschildele.Name.LocalName;
                                switch (crs_Nodes)
                                {   
                                    case "ReportingGroup":
                                        {
                                            foreach (XElement ReportingGroupChildEle in crschildele.Elements())
                                            {
                                                var ReportingGroupChildNodes = ReportingGroupChildEle.Name.LocalName;
                                                switch (ReportingGroupChildNodes)
                                                {
                                                    case "AccountReport":
                                                        // AccReport writes exactly one row per report, at
                                                        // row iAccCount, so lstAR rows line up with report
                                                        // order in the file.
                                                        ClsRenderingCRS.AccReport(lstAR, ReportingGroupChildEle, iRGCount, iAccountSrNo, iAccCount);
                                                        // iPaymentCount is passed by ref because payment rows
                                                        // are one per Payment element, not one per account
                                                        // report. The counter has to carry across reports
                                                        // and groups.
                                                        ClsRenderingCRS.Payment(lstARPayment,ReportingGroupChildEle, iRGCount, iAccountSrNo, ref iPaymentCount);
                                                        // Each holder method works on its own grid and finds
                                                        // its start row by scanning, so their order relative
                                                        // to one another does not change the output. What
                                                        // matters is that every report is processed after
                                                        // the reports before it.
                                                        ClsRenderingCRS.AccHolderIND(lstARAHI, ReportingGroupChildEle, iRGCount, iAccountSrNo, iAccCount);
                                                        ClsRenderingCRS.AccHolderORG(lstARAHO, ReportingGroupChildEle, iRGCount, iAccountSrNo, iAccCount);
                                                        ClsRenderingCRS.CtrllongPerson(lstARSOWI, ReportingGroupChildEle, iRGCount, iAccountSrNo, iAccCount);
                                                        // Both counters move only after all five calls, so
                                                        // every call for one report sees the same serial and
                                                        // row index.
                                                        iAccCount = iAccCount + 1;
                                                        iAccountSrNo = iAccountSrNo + 1;
                                                        break;
                                                }
                                            }
                                            // The group counter moves once per ReportingGroup,
                                            // after all its reports. The first group is therefore
                                            // passed as 0 and appears as 1 in the rows, because
                                            // each helper adds one.
                                            iRGCount = iRGCount + 1;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }

                
                // ValueOf turns this address into 0-based indices: FirstRow 5, LastRow 4 plus the
                // report count, FirstColumn 1 (B) and LastColumn 17 (R). Grid columns 0 to 16 thus
                // land in sheet columns B to R.
                string RangeAddress = "B6:R" + (5 + iAccountReport);
                CellRangeAddress cra = CellRangeAddress.ValueOf(RangeAddress);
                int iStartRow = cra.FirstRow;
                int iEndRow = cra.LastRow;
                int iStartCol = cra.FirstColumn;
                int iEndCol = cra.LastColumn;
                // i and j walk sheet coordinates while iarr and iarc walk the grid from 0. Sheet
                // row 6 (index 5) therefore receives grid row 0, and column B receives grid column
                // 0.
                for (int i = iStartRow, iarr = 0; i <= iEndRow; i++, iarr++)
                {
                    // Each row in the range is created, then fetched back with GetRow for every
                    // cell, so the cell is added to the row that was just created.
                    IRow sourceRow = WsAR.CreateRow(i);
                    for (int j = iStartCol, iarc = 0; j <= iEndCol; j++, iarc++)
                    {
                        sourceRow = WsAR.GetRow(i);
                        ICell sourceCell = sourceRow.CreateCell(j);
                        if (sourceRow == null)
                        {
                            continue;
                        }
                        sourceCell = sourceRow.GetCell(j);
                        // Every cell in the range is written, including those whose grid entry was
                        // never filled. The three holder sheets below write only non-empty
                        // entries.
                        sourceCell.SetCellValue(lstAR[iarr, iarc]);
                    }
                }

                // One row per Payment, counted by iPaymentCount, over columns B to H (indices 0
                // to 6). With no payment the range keeps one row, which stays empty.
                RangeAddress = "B6:H"+ (5 + Math.Max(iPaymentCount, 1));
                // Rows and columns for the payment grid come from the address the same way as for
                // AccountReport: columns 1 to 7 (B to H) carry grid columns 0 to 6.
                cra = CellRangeAddress.ValueOf(RangeAddress);
                iStartRow = cra.FirstRow;
                iEndRow = cra.LastRow;
                iStartCol = cra.FirstColumn;
                iEndCol = cra.LastColumn;
                for (int i = iStartRow, iarr = 0; i <= iEndRow; i++, iarr++)
                {
                    IRow sourceRow = WsARPAY.CreateRow(i);
                    for (int j = iStartCol, iarc = 0; j <= iEndCol; j++, iarc++)
                    {
                        sourceRow = WsARPAY.GetRow(i);
                        ICell sourceCell = sourceRow.CreateCell(j);
                        if (sourceRow == null)
                        {
                            continue;
                        }
                        sourceCell = sourceRow.GetCell(j);
                        // Each written row keeps the order in which Payment elements appeared
                        // across all reports, since the payment counter never resets.
                        sourceCell.SetCellValue(lstARPayment[iarr, iarc]);
                    }
                }

                // Rows 6 to 100005 are indices 5 to 100004, exactly the grid's 100000 rows. AH is
                // column index 33, so the range has 33 columns and takes grid columns 0 to 32, the
                // last of which AccHolderIND fills with FormerCountryName.
                RangeAddress = "B6:AH100005";
                cra = CellRangeAddress.ValueOf(RangeAddress);
                iStartRow = cra.FirstRow;
                iEndRow = cra.LastRow;
                iStartCol = cra.FirstColumn;
                iEndCol = cra.LastColumn;
                for (int i = iStartRow, iarr = 0; i <= iEndRow; i++, iarr++)
                {
                    // CreateRow runs for every one of the 100000 rows, even where the grid row is
                    // empty; only the cells are conditional.
                    IRow sourceRow = WsARAHI.CreateRow(i);
                    for (int j = iStartCol, iarc = 0; j <= iEndCol; j++, iarc++)
                    {
                        // Null entries and empty strings are both skipped, so an element whose
                        // text is empty leaves no cell on this sheet.
                        if (!String.IsNullOrEmpty(lstARAHI[iarr, iarc]))
                        {

                            sourceRow = WsARAHI.GetRow(i);
                            ICell sourceCell = sourceRow.CreateCell(j);
                            if (sourceRow == null)
                            {
                                continue;
                            }
                            sourceCell = sourceRow.GetCell(j);
                            sourceCell.SetCellValue(lstARAHI[iarr, iarc]);
                        }
                    }
                }

                // V is column index 21, so this range has 21 columns and takes grid columns 0 to
                // 20, matching the last address column AccHolderORG fills.
                RangeAddress = "B6:V100005";
                cra = CellRangeAddress.ValueOf(RangeAddress);
                iStartRow = cra.FirstRow;
                iEndRow = cra.LastRow;
                iStartCol = cra.FirstColumn;
                iEndCol = cra.LastColumn;
                for (int i = iStartRow, iarr = 0; i <= iEndRow; i++, iarr++)
                {
                    IRow sourceRow = WsARAHO.CreateRow(i);
                    for (int j = iStartCol, iarc = 0; j <= iEndCol; j++, iarc++)
                    {
                        // As on the individual sheet, only non-empty entries become cells, while
                        // all 100000 rows are still created.
                        if (!String.IsNullOrEmpty(lstARAHO[iarr, iarc]))
                        {

                            sourceRow = WsARAHO.GetRow(i);
                            ICell sourceCell = sourceRow.CreateCell(j);
                            if (sourceRow == null)
                            {
                                continue;
                            }
                            sourceCell = sourceRow.GetCell(j);
                            sourceCell.SetCellValue(lstARAHO[iarr, iarc]);
                        }
                    }
                }

                // AI is column index 34, so this range has 34 columns and takes grid columns 0 to
                // 33. The last of these is the former country name written by CtrllongPerson.
                RangeAddress = "B6:AI100005";
                cra = CellRangeAddress.ValueOf(RangeAddress);
                iStartRow = cra.FirstRow;
                iEndRow = cra.LastRow;
                iStartCol = cra.FirstColumn;
                iEndCol = cra.LastColumn;
                for (int i = iStartRow, iarr = 0; i <= iEndRow; i++, iarr++)
                {
                    IRow sourceRow = WsARSOWI.CreateRow(i);
                    for (int j = iStartCol, iarc = 0; j <= iEndCol; j++, iarc++)
                    {
                        // Empty entries are skipped here too, so a person with no TIN has no cell
                        // in the TIN column.
                        if (!String.IsNullOrEmpty(lstARSOWI[iarr, iarc]))
                        {

                            sourceRow = WsARSOWI.GetRow(i);
                            ICell sourceCell = sourceRow.CreateCell(j);
                            if (sourceRow == null)
                            {
                                continue;
                            }
                            sourceCell = sourceRow.GetCell(j);
                            sourceCell.SetCellValue(lstARSOWI[iarr, iarc]);
                        }
                    }
                }

                // Any file already at the output path is removed before the new one is created, so
                // the result never mixes old and new content.
                if (File.Exists(StrExcelFileOut)) File.Delete(StrExcelFileOut);

                using (var fs = File.Create(StrExcelFileOut))
                {
                    // The whole in-memory workbook, template content included, is written to the
                    // new file; the using block disposes the stream once writing ends.
                    workbook.Write(fs);
                }

                // The workbook is closed only after it has been saved to the output file.
                workbook.Close();

                // The success message appears only after the output file has been written without
                // an exception.
                MessageBox.Show("XML rendered successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The logged-in user id, the fixed activity labels and the current local time go
                // to ClsAuditLog.Insert_Audit_Activity as the last step of a successful run.
                ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "RENDER XML", "FATCA CRS", "RENDER XML", DateTime.Now, "XML Rendered successfully");
               
            }
            catch (Exception ex)
            {
                // Exceptions go back to the caller. No error message box is shown at this level.
                throw ex;

            }
            finally
            {
                // The forced collection runs whether the method ends normally, returns early or
                // throws. The five grids together hold 127 columns by 100000 rows, about 12.7
                // million array slots, which become unreachable once the method ends.
                GC.Collect();
            }
        }


        /// <summary>
        /// Copies the direct children of MessageSpec into eight slots and writes them to sheet row
        /// 4, columns B to I. Children with other names are ignored. If a name repeats, the last
        /// occurrence wins. XElement.Value joins the text of all descendants, so a child with
        /// nested elements lands as one concatenated string.
        /// </summary>
        private static void MessageSpec(ISheet WsMH, XElement xele)
        {
            try
            {
                // Slot order is AeoiId, FIName, AttentionNote, Contact, MessageRefId,
                // MessageTypeIndic, ReturnYear, Timestamp, which is the left-to-right order of
                // columns B to I.
                string[,] lstMSG = new string[1, 8];
                foreach (XElement child in xele.Elements())
                {
                    switch (child.Name.LocalName)
                    {
                        case "AeoiId":
                            lstMSG[0, 0] = child.Value;
                            break;
                        case "FIName":
                            lstMSG[0, 1] = child.Value;
                            break;
                        case "AttentionNote":
                            lstMSG[0, 2] = child.Value;
                            break;
                        case "Contact":
                            lstMSG[0, 3] = child.Value;
                            break;
                        case "MessageRefId":
                            lstMSG[0, 4] = child.Value;
                            break;
                        case "MessageTypeIndic":
                            lstMSG[0, 5] = child.Value;
                            break;
                        case "ReturnYear":
                            lstMSG[0, 6] = child.Value;
                            break;
                        case "Timestamp":
                            lstMSG[0, 7] = child.Value;
                            break;
                        
                    }               

                }
                // B4:I4 gives row index 3 and column indices 1 to 8, so the loop runs once over
                // rows and eight times over columns, with iarr staying 0.
                string RangeAddress = "B4:I4";
                CellRangeAddress cra = CellRangeAddress.ValueOf(RangeAddress);
                int iStartRow = cra.FirstRow;
                int iEndRow = cra.LastRow;
                int iStartCol = cra.FirstColumn;
                int iEndCol = cra.LastColumn;
                for (int i = iStartRow, iarr = 0; i <= iEndRow; i++, iarr++)
                {
                    IRow sourceRow = WsMH.CreateRow(i);
                    for (int j = iStartCol, iarc = 0; j <= iEndCol; j++, iarc++)
                    {
                        sourceRow = WsMH.GetRow(i);
                        ICell sourceCell = sourceRow.CreateCell(j);
                        if (sourceRow == null)
                        {
                            continue;
                        }
                        sourceCell = sourceRow.GetCell(j);
                        // A slot whose element was absent holds null and is still written, so the
                        // cell exists but carries no text.
                        sourceCell.SetCellValue(lstMSG[iarr, iarc]);
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// Adds one lstPay row for each Payment child of an AccountReport, starting at the shared
        /// counter and advancing it by reference. Columns are: marker, 1-based group, account
        /// serial, amount, currency code, type and type description. For example, two payments in
        /// one report and one in the next fill rows 0, 1 and 2.
        /// </summary>
        private static void Payment(string[,] lstPay, XElement xele, int RGCnt, int RGARCnt, ref int RGARPaymentCnt)
        {
            foreach (XElement childRGARPayele in xele.Elements())
            {
                var RGPayChildEleNodes = childRGARPayele.Name.LocalName;
                switch (RGPayChildEleNodes)
                {
                    case "Payment":
                        {
                            foreach (XElement childPaymntele in childRGARPayele.Elements())
                            {
                                var RGPayInnerChildEleNodes = childPaymntele.Name.LocalName;
                                switch (RGPayInnerChildEleNodes)
                                {
                                    case "PaymentAmnt":
                                        // The marker, group and serial are written only when a
                                        // PaymentAmnt child is present. A Payment without one gets
                                        // a row holding just its type fields, with no keys to
                                        // match it to its account.
                                        lstPay[RGARPaymentCnt, 0] = "1";
                                        // The caller passes a 0-based group index, so adding one
                                        // here gives the first group the number 1, the same
                                        // numbering AccReport uses.
                                        lstPay[RGARPaymentCnt, 1] = ( RGCnt+1).ToString();
                                        lstPay[RGARPaymentCnt, 2] = RGARCnt.ToString();
                                        lstPay[RGARPaymentCnt, 3] = childPaymntele.Value;
                                        // The currency code is read whenever the amount element
                                        // has any attribute at all, and it goes into the same row
                                        // as the amount.
                                        if (childPaymntele.HasAttributes)
                                        {
                                            lstPay[RGARPaymentCnt,  4] = childPaymntele.Attribute("currCode").Value;
                                        }
                                        break;
                                    case "Type":
                                        // Type and PaymentTypeDesc reach the same row as the
                                        // amount whatever their order inside Payment, because the
                                        // row counter moves only after the whole Payment element
                                        // is read.
                                        lstPay[RGARPaymentCnt,  5] = childPaymntele.Value;
                                        break;
                                    case "PaymentTypeDesc":
                                        lstPay[RGARPaymentCnt, 6] = childPaymntele.Value;
                                        break;


                                }
                            }
                            // The counter moves once per Payment element, even when none of its
                            // children matched, so such a Payment still takes up a row.
                            RGARPaymentCnt = RGARPaymentCnt + 1;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fills individual account-holder rows for one AccountReport, starting at the first free
        /// row of lstARIND. Each kind of child (ResCountryCode, TIN, Name, Address, BirthInfo)
        /// moves its own row cursor, and all cursors start at that free row. So the first of each
        /// kind shares one row and extra ones spill into the rows below. For example, two
        /// ResCountryCode and one Name at start row 4 fill row 4 with the first country and the
        /// name, and row 5 with the second country.
        /// </summary>
        private static void AccHolderIND(string[,] lstARIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {           
            var x1 = 0;
            var iConCount = 0;
            int RGARAHICount = 0;
            // Counts rows whose marker column is set. Rows are always filled from the top without
            // gaps, so this count equals the index of the first free row. The scan covers all
            // 100000 rows on every call.
            RGARAHICount = (from int num in Enumerable.Range(0, lstARIND.GetLength(0))
                                where lstARIND[num, 0] != null
                                select num).Count();
            var x2 = RGARAHICount;
            // All cursors begin at the free row: iConCount for residence countries, x8 and x7 for
            // TIN value and issuer, x2 for names, x1 for addresses and RGARAHICount itself for
            // birth data.
            iConCount = RGARAHICount;


            var x7 = RGARAHICount;
            var x8 = RGARAHICount;
            x1 = RGARAHICount;
            // Turns the caller's 0-based group index into the 1-based number written in column 1,
            // the same value AccReport writes.
            RGCnt++;
            foreach (XElement childAHele in xele.Elements())
            {               
                var RGAHIChildEleNodes = childAHele.Name.LocalName;
                switch (RGAHIChildEleNodes)
                {
                    // Only Individual holders are read here; a report whose holder is an
                    // Organisation adds no rows to this grid. The cursors are not realigned
                    // between AccountHolder elements, so a second holder in one report continues
                    // each cursor where the first left it.
                    case "AccountHolder":
                        {
                            foreach (XElement childAHEle in childAHele.Elements())
                            {
                                var RGAccHoldEleNodes = childAHEle.Name.LocalName;
                                switch (RGAccHoldEleNodes)
                                {
                                    case "Individual":
                                        {
                                            foreach (XElement childAHIChildEle in childAHEle.Elements())
                                            {
                                                var RGAccHoldChildEleNodes = childAHIChildEle.Name.LocalName;
                                                switch (RGAccHoldChildEleNodes)
                                                {
                                                    case "ResCountryCode":
                                                        // Each residence country gets its own row, written
                                                        // with the row keys, in column 3.
                                                        lstARIND[iConCount, 0] = "1";
                                                        lstARIND[iConCount, 1] = RGCnt.ToString();
                                                        lstARIND[iConCount, 2] = RGARCnt.ToString();
                                                        lstARIND[iConCount, 3] = childAHIChildEle.Value;
                                                        iConCount++;
                                                        break;
                                                    case "TIN":
                                                        // x8 and x7 always move together, so the TIN value
                                                        // in column 4 and its issuedBy in column 5 share a
                                                        // row. A TIN without attributes leaves column 5
                                                        // empty on that row.
                                                        lstARIND[x8, 0] = "1";
                                                        lstARIND[x8, 1] = RGCnt.ToString();
                                                        lstARIND[x8, 2] = RGARCnt.ToString();
                                                        lstARIND[x8, 4] = childAHIChildEle.Value;
                                                        x8 = x8 + 1;
                                                        if (childAHIChildEle.HasAttributes)
                                                        {
                                                            lstARIND[x7, 5] = childAHIChildEle.Attribute("issuedBy").Value;
                                                        }
                                                        x7 = x7 + 1;
                                                        break;
                                                    // Each Name takes the next name row: nameType goes
                                                    // to column 8, and the name parts go to columns 6, 7
                                                    // and 9 to 15 in the order of the cases below.
                                                    case "Name":
                                                        lstARIND[x2, 0] = "1";
                                                        lstARIND[x2, 1] = RGCnt.ToString();
                                                        lstARIND[x2, 2] = RGARCnt.ToString();

                                                        if (childAHIChildEle.HasAttributes)
                                                        {
                                                            lstARIND[x2, 8] = childAHIChildEle.Attribute("nameType").Value;
                                                        }

                                                        foreach (XElement AHNameEle in childAHIChildEle.Elements())
                                                        {
                                                            var RGAccHoldNameEleNodes = AHNameEle.Name.LocalName;
                                                            switch (RGAccHoldNameEleNodes)
                                                            {
                                                                case "PrecedingTitle":
                                                                    lstARIND[x2, 6] = AHNameEle.Value;
                                                                    break;
                                                                case "Title":
                                                                    lstARIND[x2, 7] = AHNameEle.Value;
                                                                    break;
                                                                case "FirstName":
                                                                    lstARIND[x2, 9] = AHNameEle.Value;
                                                                    break;
                                                                case "MiddleName":
                                                                    lstARIND[x2, 10] = AHNameEle.Value;
                                                                    break;
                                                                case "NamePrefix":
                                                                    lstARIND[x2, 11] = AHNameEle.Value;
                                                                    break;
                                                                case "LastName":
                                                                    lstARIND[x2, 12] = AHNameEle.Value;
                                                                    break;
                                                                case "GenerationIdentifier":
                                                                    lstARIND[x2, 13] = AHNameEle.Value;
                                                                    break;
                                                                case "Suffix":
                                                                    lstARIND[x2, 14] = AHNameEle.Value;
                                                                    break;
                                                                case "GeneralSuffix":
                                                                    lstARIND[x2, 15] = AHNameEle.Value;
                                                                    break;

                                                            }
                                                        }
                                                        // The name cursor moves once per Name element, after
                                                        // all its parts have been placed in the same row.
                                                        x2 = x2 + 1;

                                                        break;
                                                    case "Address":

                                                        // Each Address takes the next address row:
                                                        // CountryCode in column 16, legalAddressType in 17,
                                                        // AddressFree in 18.
                                                        lstARIND[x1, 0] = "1";
                                                        lstARIND[x1, 1] = RGCnt.ToString();
                                                        lstARIND[x1, 2] = RGARCnt.ToString();
                                                        if (childAHIChildEle.HasAttributes)
                                                        {
                                                            lstARIND[x1, 17] = childAHIChildEle.Attribute("legalAddressType").Value;
                                                        }
                                                        foreach (XElement AHAddressEle in childAHIChildEle.Elements())
                                                        {
                                                            var RGAccHoldAddressEleNodes = AHAddressEle.Name.LocalName;
                                                            switch (RGAccHoldAddressEleNodes)
                                                            {

                                                                case "CountryCode":
                                                                    lstARIND[x1, 16] = AHAddressEle.Value;
                                                                    break;
                                                                case "AddressFree":

                                                                    lstARIND[x1, 18] = AHAddressEle.Value;

                                                                    break;
                                                                case "AddressFix":
                                                                    // Parts of a fixed address go to columns 19 to 27 of
                                                                    // the same address row; a part with an unlisted name
                                                                    // is ignored.
                                                                    foreach (XElement AHAddFixEle in AHAddressEle.Elements())
                                                                    {
                                                                        var RGAccHoldAddressFixEleNodes = AHAddFixEle.Name.LocalName;
                                                                        switch (RGAccHoldAddressFixEleNodes)
                                                                        {
                                                                            case "Street":
                                                                                lstARIND[x1, 19] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "BuildingIdentifier":
                                                                                lstARIND[x1, 20] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "SuiteIdentifier":
                                                                                lstARIND[x1, 21] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "FloorIdentifier":
                                                                                lstARIND[x1, 22] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "DistrictName":
                                                                                lstARIND[x1, 23] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "POB":
                                                                                lstARIND[x1, 24] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "PostCode":
                                                                                lstARIND[x1, 25] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "City":
                                                                                lstARIND[x1, 26] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "CountrySubentity":
                                                                                lstARIND[x1, 27] = AHAddFixEle.Value;
                                                                                break;

                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        // The address cursor moves once per Address element,
                                                        // whether it held a free-form address, a fixed one
                                                        // or both.
                                                        x1 = x1 + 1;
                                                        break;
                                                    case "BirthInfo":

                                                        // BirthInfo advances RGARAHICount, which equals the
                                                        // start row right after the scan. The first birth
                                                        // record therefore shares the row of the first
                                                        // country, TIN, name and address.
                                                        lstARIND[RGARAHICount, 0] = "1";
                                                        lstARIND[RGARAHICount, 1] = RGCnt.ToString();
                                                        lstARIND[RGARAHICount, 2] = RGARCnt.ToString();

                                                        foreach (XElement AHBirthInfoEle in childAHIChildEle.Elements())
                                                        {
                                                            var RGAccHoldBirthInfoEleNodes = AHBirthInfoEle.Name.LocalName;
                                                            switch (RGAccHoldBirthInfoEleNodes)
                                                            {
                                                                case "BirthDate":

                                                                    // Birth fields fill columns 28 to 30, and the birth
                                                                    // country's code and former name fill 31 and 32, all
                                                                    // on the birth row.
                                                                    lstARIND[RGARAHICount, 28] = AHBirthInfoEle.Value;
                                                                    break;
                                                                case "City":

                                                                    lstARIND[RGARAHICount, 29] = AHBirthInfoEle.Value;
                                                                    break;
                                                                case "CitySubentity":

                                                                    lstARIND[RGARAHICount, 30] = AHBirthInfoEle.Value;
                                                                    break;
                                                                case "CountryInfo":
                                                                    foreach (XElement AHCountryInfoEle in AHBirthInfoEle.Elements())
                                                                    {
                                                                        var RGAccHoldCountryInfoEleNodes = AHCountryInfoEle.Name.LocalName;
                                                                        switch (RGAccHoldCountryInfoEleNodes)
                                                                        {
                                                                            case "CountryCode":

                                                                                lstARIND[RGARAHICount, 31] = AHCountryInfoEle.Value;
                                                                                break;
                                                                            case "FormerCountryName":
                                                                                lstARIND[RGARAHICount, 32] = AHCountryInfoEle.Value;
                                                                                break;
                                                                        }
                                                                    }
                                                                    break;


                                                            }
                                                        }
                                                        // Moving this cursor does not affect the start row
                                                        // of later calls, which is found again by the scan.
                                                        RGARAHICount = RGARAHICount + 1;
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        }
                }
            }       

        }


        /// <summary>
        /// Fills organisation account-holder rows for one AccountReport the same way AccHolderIND
        /// fills individual ones: the first free row is found by scanning the marker column, and
        /// each kind of child moves its own cursor from there. Individual holders add nothing here.
        /// Columns are: keys 0 to 2, residence country 3, IN value 4, issuedBy 5, INType 6,
        /// nameType 7, name 8, and address fields 9 to 20.
        /// </summary>
        private static void AccHolderORG(string[,] lstARORG, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            var x1 = 0;
            // Same gapless-fill assumption as the individual grid: the number of rows with a
            // marker is the index of the first free row.
            int RGARAHICount = (from int num in Enumerable.Range(0, lstARORG.GetLength(0))
                                where lstARORG[num, 0] != null
                                select num).Count();
            // x3 tracks residence countries, x5 and x4 the IN value and its attributes, x2 and x1
            // the name and its nameType, and x6 addresses. Each pair is moved together, so it
            // always points at one row.
            var x2 = RGARAHICount;
            var x3 = RGARAHICount;
            var x4 = RGARAHICount;
            var x5 = RGARAHICount;
            var x6 = RGARAHICount;
            x1 = RGARAHICount;
            // Gives the 1-based group number used in column 1.
            RGCnt++;
            foreach (XElement childAHele in xele.Elements())
            {
                var RGAHIChildEleNodes = childAHele.Name.LocalName;
                switch (RGAHIChildEleNodes)
                {
                    case "AccountHolder":
                        {
                            foreach (XElement childAHEle in childAHele.Elements())
                            {
                                var RGAccHoldEleNodes = childAHEle.Name.LocalName;
                                switch (RGAccHoldEleNodes)
                                {
                                    case "Organisation":
                                        {
                                            foreach (XElement childAHIChildEle in childAHEle.Elements())
                                            {
                                                var RGAccHoldChildEleNodes = childAHIChildEle.Name.LocalName;
                                                switch (RGAccHoldChildEleNodes)
                                                {
                                                    // Each residence country takes its own row, with the
                                                    // row keys, in column 3.
                                                    case "ResCountryCode":
                                                        lstARORG[x3, 0] = "1";
                                                        lstARORG[x3, 1] = (RGCnt).ToString();
                                                        lstARORG[x3, 2] = RGARCnt.ToString();
                                                        lstARORG[x3, 3] = childAHIChildEle.Value;
                                                        x3++;
                                                        break;
                                                    case "IN":
                                                        lstARORG[x5, 0] = "1";
                                                        lstARORG[x5, 1] = RGCnt.ToString();
                                                        lstARORG[x5, 2] = RGARCnt.ToString();
                                                        lstARORG[x5, 4] = childAHIChildEle.Value;
                                                        x5 = x5 + 1;
                                                        // When the IN element has any attribute, both
                                                        // issuedBy and INType are read into columns 5 and 6
                                                        // of the row that just received the IN value.
                                                        if (childAHIChildEle.HasAttributes)
                                                        {
                                                            lstARORG[x4, 5] = childAHIChildEle.Attribute("issuedBy").Value;
                                                            lstARORG[x4, 6] = childAHIChildEle.Attribute("INType").Value;
                                                        }
                                                        x4 = x4 + 1;
                                                        break;
                                                    case "Name":
                                                        lstARORG[x2, 0] = "1";
                                                        lstARORG[x2, 1] = RGCnt.ToString();
                                                        lstARORG[x2, 2] = RGARCnt.ToString();
                                                        // An organisation name is taken as the element's
                                                        // whole text rather than split into parts, and its
                                                        // nameType goes to column 7 of the same row.
                                                        lstARORG[x2, 8] = childAHIChildEle.Value;
                                                        x2 = x2 + 1;
                                                        if (childAHIChildEle.HasAttributes)
                                                        {
                                                            lstARORG[x1, 7] = childAHIChildEle.Attribute("nameType").Value;
                                                        }
                                                        x1 = x1 + 1;
                                                        break;
                                                    case "Address":

                                                        // Each Address takes the next address row, laid out
                                                        // like the individual one but shifted left:
                                                        // CountryCode 9, legalAddressType 10, AddressFree
                                                        // 11, fixed parts 12 to 20.
                                                        lstARORG[x6, 0] = "1";
                                                        lstARORG[x6, 1] = RGCnt.ToString();
                                                        lstARORG[x6, 2] = RGARCnt.ToString();
                                                        if (childAHIChildEle.HasAttributes)
                                                        {
                                                            lstARORG[x6, 10] = childAHIChildEle.Attribute("legalAddressType").Value;
                                                        }
                                                        foreach (XElement AHAddressEle in childAHIChildEle.Elements())
                                                        {
                                                            var RGAccHoldAddressEleNodes = AHAddressEle.Name.LocalName;
                                                            switch (RGAccHoldAddressEleNodes)
                                                            {

                                                                case "CountryCode":
                                                                    lstARORG[x6, 9] = AHAddressEle.Value;
                                                                    break;
                                                                case "AddressFree":

                                                                    lstARORG[x6, 11] = AHAddressEle.Value;

                                                                    break;
                                                                case "AddressFix":
                                                                    foreach (XElement AHAddFixEle in AHAddressEle.Elements())
                                                                    {
                                                                        var RGAccHoldAddressFixEleNodes = AHAddFixEle.Name.LocalName;
                                                                        switch (RGAccHoldAddressFixEleNodes)
                                                                        {
                                                                            case "Street":
                                                                                lstARORG[x6, 12] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "BuildingIdentifier":
                                                                                lstARORG[x6, 13] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "SuiteIdentifier":
                                                                                lstARORG[x6, 14] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "FloorIdentifier":
                                                                                lstARORG[x6, 15] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "DistrictName":
                                                                                lstARORG[x6, 16] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "POB":
                                                                                lstARORG[x6, 17] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "PostCode":
                                                                                lstARORG[x6, 18] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "City":
                                                                                lstARORG[x6, 19] = AHAddFixEle.Value;
                                                                                break;
                                                                            case "CountrySubentity":
                                                                                lstARORG[x6, 20] = AHAddFixEle.Value;
                                                                                break;

                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        // The address cursor moves once per Address element,
                                                        // after its free and fixed parts are in place.
                                                        x6 = x6 + 1;
                                                        break;

                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        }
                }
            }

        }

        /// <summary>
        /// Writes one lstAR row for an AccountReport at index RGARCntlst, which the caller passes
        /// as the report's overall 0-based position. Columns are: marker 0, group 1, serial 2,
        /// DocSpec fields 3 to 7, balance and currency 8 and 9, account number and its four flags
        /// 10 to 14, AcctHolderType 15 and CtrlgPersonType 16. Children with other names are
        /// ignored.
        /// </summary>
        private static void AccReport(string[,] lstAR, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {

            foreach (XElement childAR in xele.Elements())
            {
                var RGAR_Nodes = childAR.Name.LocalName;
                switch (RGAR_Nodes)
                {
                    case "DocSpec":
                        foreach (XElement childDocSpec in childAR.Elements())
                        {
                            var RGAR_DocSpecNodes = childDocSpec.Name.LocalName;
                            switch (RGAR_DocSpecNodes)
                            {
                                case "DocTypeIndic":
                                    // The marker and the two key columns are written only when
                                    // DocSpec contains DocTypeIndic. A report without it keeps its
                                    // data columns but has empty key cells on the AccountReport
                                    // sheet.
                                    lstAR[RGARCntlst, 0] = "1";
                                    // The 0-based group index plus one gives the same group number
                                    // the holder methods write.
                                    lstAR[RGARCntlst, 1] = (RGCnt+1).ToString();
                                    lstAR[RGARCntlst, 2] = RGARCnt.ToString();
                                    lstAR[RGARCntlst, 3] = childDocSpec.Value;
                                    break;
                                case "DocRefId":
                                    lstAR[RGARCntlst, 4] = childDocSpec.Value;
                                    break;
                                case "CorrFileSerialNumber":
                                    lstAR[RGARCntlst, 5] = childDocSpec.Value;
                                    break;
                                case "CorrDocRefId":
                                    lstAR[RGARCntlst, 6] = childDocSpec.Value;
                                    break;
                                case "CorrAccountNumber":
                                    lstAR[RGARCntlst, 7] = childDocSpec.Value;
                                    break;

                            }
                        }
                        break;
                    case "AccountBalance":
                        // The balance is the element's text, and its currency code goes beside it
                        // when the element has any attribute.
                        lstAR[RGARCntlst, 8] = childAR.Value;
                        if (childAR.HasAttributes)
                        {
                            lstAR[RGARCntlst, 9] = childAR.Attribute("currCode").Value;
                        }
                        break;
                    case "AccountNumber":
                        lstAR[RGARCntlst, 10] = childAR.Value;
                        // When AccountNumber has any attribute, all four flag attributes are read
                        // into columns 11 to 14.
                        if (childAR.HasAttributes)
                        {
                            lstAR[RGARCntlst, 11] = childAR.Attribute("AcctNumberType").Value;
                            lstAR[RGARCntlst, 12] = childAR.Attribute("UndocumentedAccount").Value;
                            lstAR[RGARCntlst, 13] = childAR.Attribute("ClosedAccount").Value;
                            lstAR[RGARCntlst, 14] = childAR.Attribute("DormantAccount").Value;
                        }
                        break;
                    case "AccountHolder":
                        foreach (XElement childAccHolder in childAR.Elements())
                        {
                            var RGAR_AccNodes = childAccHolder.Name.LocalName;
                            switch (RGAR_AccNodes)
                            {
                                // Only AcctHolderType is taken from AccountHolder here; the
                                // holder's personal data is read by AccHolderIND and AccHolderORG.
                                case "AcctHolderType":
                                    lstAR[RGARCntlst, 15] = childAccHolder.Value;
                                    break;
                            }
                        }
                        break;
                    // Each ControllingPerson writes its type into the same column 16, so with
                    // several persons the last one's type is the one kept.
                    case "ControllingPerson":
                        foreach (XElement childCtrllngPerson in childAR.Elements())
                        {
                            var RGAR_CtrllngPersonNodes = childCtrllngPerson.Name.LocalName;
                            switch (RGAR_CtrllngPersonNodes)
                            {
                                case "CtrlgPersonType":
                                    lstAR[RGARCntlst, 16] = childCtrllngPerson.Value;
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fills controlling-person rows for one AccountReport, starting at the first free row of
        /// lstSubOwnerIND. Column 3 holds the person's 1-based position within the report. As in
        /// AccHolderIND, each child kind of an Individual moves its own cursor, but all cursors are
        /// realigned at the start of each ControllingPerson. Columns are: keys 0 to 3, country 4,
        /// TIN 5 and 6, name 7 to 16, address 17 to 28, birth 29 to 33.
        /// </summary>
        private static void CtrllongPerson(string[,] lstSubOwnerIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {

            var iConCount = 0;
            // Uses the same free-row scan as the holder methods. Each controlling person of this
            // account report starts its cursors below every row of the persons before it, so their
            // rows follow one another. For example, two persons each with one Name give rows start
            // and start+1.
            int RGARSOWCount = (from int num in Enumerable.Range(0, lstSubOwnerIND.GetLength(0))
                                where lstSubOwnerIND[num, 0] != null
                                select num).Count();
            iConCount = RGARSOWCount;
            var x3 =RGARSOWCount ;
            var x4 = RGARSOWCount ;
            var x6 = RGARSOWCount ;
            var x7 = RGARSOWCount ;

            // Numbers controlling persons within this report from 1, written on every row the
            // person fills.
            var subOwnerCount = 1;

            // Gives the 1-based group number written in column 1.
            RGCnt++;

            foreach (XElement childARNEle in xele.Elements())
            {
                var RGARSubOwneleNodes = childARNEle.Name.LocalName;
                switch (RGARSubOwneleNodes)
                {
                    case "ControllingPerson":
                        {
                            // Moves every cursor to the furthest row any cursor of the previous
                            // person reached. For example, from start row 4, a person with two
                            // residence countries, one Name and one Address leaves iConCount at 6
                            // and x3 and x4 at 5, so the next person starts all its rows at 6. x6
                            // is not in the list, but it always equals x7 because the TIN case
                            // moves both.
                            iConCount = x3 = x4 = x6 = x7 = RGARSOWCount = new[] { iConCount, x3, x4, x7, RGARSOWCount }.Max();
                            foreach (XElement childCtrllngPerson in childARNEle.Elements())
                            {
                                var RGCtrllngPersonEleNodes = childCtrllngPerson.Name.LocalName;
                                switch (RGCtrllngPersonEleNodes)
                                {
                                    // Only the Individual child of a ControllingPerson is read
                                    // here. CtrlgPersonType is picked up by AccReport instead.
                                    case "Individual":
                                        {
                                            foreach (XElement childCtrllngPersonChildEle in childCtrllngPerson.Elements())
                                            {
                                                var RGCtrllngPersonChildEleNodes = childCtrllngPersonChildEle.Name.LocalName;
                                                switch (RGCtrllngPersonChildEleNodes)
                                                {
                                                    case "ResCountryCode":
                                                        // Each residence country of this person takes its
                                                        // own row, in column 4, with the person number in
                                                        // column 3.
                                                        lstSubOwnerIND[iConCount, 0] = "1";
                                                        lstSubOwnerIND[iConCount, 1] = RGCnt.ToString();
                                                        lstSubOwnerIND[iConCount, 2] = RGARCnt.ToString();
                                                        lstSubOwnerIND[iConCount, 3] = subOwnerCount.ToString();
                                                        lstSubOwnerIND[iConCount, 4] = childCtrllngPersonChildEle.Value;
                                                        iConCount++;
                                                        break;
                                                    case "TIN":
                                                        // x7 and x6 move together, so the TIN value in
                                                        // column 5 and its issuedBy in column 6 stay on one
                                                        // row.
                                                        lstSubOwnerIND[x7, 0] = "1";
                                                        lstSubOwnerIND[x7, 1] = RGCnt.ToString();
                                                        lstSubOwnerIND[x7, 2] = RGARCnt.ToString();
                                                        lstSubOwnerIND[x7, 3] = subOwnerCount.ToString();
                                                        lstSubOwnerIND[x7, 5] = childCtrllngPersonChildEle.Value;
                                                        if (childCtrllngPersonChildEle.HasAttributes)
                                                        {
                                                            lstSubOwnerIND[x6, 6] = childCtrllngPersonChildEle.Attribute("issuedBy").Value;
                                                        }
                                                        x6 = x6 + 1;
                                                        x7 = x7 + 1;
                                                        break;
                                                    case "Name":
                                                        // Each Name takes the next name row for this person:
                                                        // nameType goes to column 9, and parts go to 7, 8
                                                        // and 10 to 16 following the cases below.
                                                        lstSubOwnerIND[x3, 0] = "1";
                                                        lstSubOwnerIND[x3, 1] = RGCnt.ToString();
                                                        lstSubOwnerIND[x3, 2] = RGARCnt.ToString();
                                                        lstSubOwnerIND[x3, 3] = subOwnerCount.ToString();
                                                        if (childCtrllngPersonChildEle.HasAttributes)
                                                        {
                                                            lstSubOwnerIND[x3, 9] = childCtrllngPersonChildEle.Attribute("nameType").Value;
                                                        }

                                                        foreach (XElement CPNameEle in childCtrllngPersonChildEle.Elements())
                                                        {
                                                            var RGCtrllngPersonNameEleNodes = CPNameEle.Name.LocalName;
                                                            switch (RGCtrllngPersonNameEleNodes)
                                                            {
                                                                case "PrecedingTitle":
                                                                    lstSubOwnerIND[x3, 7] = CPNameEle.Value;
                                                                    break;
                                                                case "Title":
                                                                    lstSubOwnerIND[x3, 8] = CPNameEle.Value;
                                                                    break;
                                                                case "FirstName":
                                                                    lstSubOwnerIND[x3, 10] = CPNameEle.Value;
                                                                    break;
                                                                case "MiddleName":
                                                                    lstSubOwnerIND[x3, 11] = CPNameEle.Value;
                                                                    break;
                                                                case "NamePrefix":
                                                                    lstSubOwnerIND[x3, 12] = CPNameEle.Value;
                                                                    break;
                                                                case "LastName":
                                                                    lstSubOwnerIND[x3, 13] = CPNameEle.Value;
                                                                    break;
                                                                case "GenerationIdentifier":
                                                                    lstSubOwnerIND[x3, 14] = CPNameEle.Value;
                                                                    break;
                                                                case "Suffix":
                                                                    lstSubOwnerIND[x3, 15] = CPNameEle.Value;
                                                                    break;
                                                                case "GeneralSuffix":
                                                                    lstSubOwnerIND[x3, 16] = CPNameEle.Value;
                                                                    break;

                                                            }
                                                        }
                                                        x3 = x3 + 1;
                                                        break;
                                                    case "Address":
                                                        // Each Address takes the next address row:
                                                        // CountryCode 17, legalAddressType 18, AddressFree
                                                        // 19 and the fixed parts 20 to 28.
                                                        lstSubOwnerIND[x4, 0] = "1";
                                                        lstSubOwnerIND[x4, 1] = RGCnt.ToString();
                                                        lstSubOwnerIND[x4, 2] = RGARCnt.ToString();
                                                        lstSubOwnerIND[x4, 3] = subOwnerCount.ToString();
                                                        if (childCtrllngPersonChildEle.HasAttributes)
                                                        {
                                                            lstSubOwnerIND[x4, 18] = childCtrllngPersonChildEle.Attribute("legalAddressType").Value;
                                                        }
                                                        foreach (XElement CPAddressEle in childCtrllngPersonChildEle.Elements())
                                                        {
                                                            var RGCtrllngPersonAddressEleNodes = CPAddressEle.Name.LocalName;
                                                            switch (RGCtrllngPersonAddressEleNodes)
                                                            {

                                                                case "CountryCode":
                                                                    lstSubOwnerIND[x4, 17] = CPAddressEle.Value;
                                                                    break;
                                                                case "AddressFree":

                                                                    lstSubOwnerIND[x4, 19] = CPAddressEle.Value;

                                                                    break;
                                                                case "AddressFix":
                                                                    foreach (XElement CPAddFixEle in CPAddressEle.Elements())
                                                                    {
                                                                        var RGCtrllngPersonAddressFixEleNodes = CPAddFixEle.Name.LocalName;
                                                                        switch (RGCtrllngPersonAddressFixEleNodes)
                                                                        {
                                                                            case "Street":
                                                                                lstSubOwnerIND[x4, 20] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "BuildingIdentifier":
                                                                                lstSubOwnerIND[x4, 21] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "SuiteIdentifier":
                                                                                lstSubOwnerIND[x4, 22] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "FloorIdentifier":
                                                                                lstSubOwnerIND[x4, 23] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "DistrictName":
                                                                                lstSubOwnerIND[x4, 24] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "POB":
                                                                                lstSubOwnerIND[x4, 25] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "PostCode":
                                                                                lstSubOwnerIND[x4, 26] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "City":
                                                                                lstSubOwnerIND[x4, 27] = CPAddFixEle.Value;
                                                                                break;
                                                                            case "CountrySubentity":
                                                                                lstSubOwnerIND[x4, 28] = CPAddFixEle.Value;
                                                                                break;

                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        x4 = x4 + 1;
                                                        break;
                                                    case "BirthInfo":

                                                        // RGARSOWCount serves as the birth-data cursor.
                                                        // Because of the realignment at each person, the
                                                        // person's first BirthInfo shares the row of their
                                                        // first country, TIN, name and address.
                                                        lstSubOwnerIND[RGARSOWCount, 0] = "1";
                                                        lstSubOwnerIND[RGARSOWCount, 1] = RGCnt.ToString();
                                                        lstSubOwnerIND[RGARSOWCount, 2] = RGARCnt.ToString();
                                                        lstSubOwnerIND[RGARSOWCount, 3] = subOwnerCount.ToString();

                                                        foreach (XElement CPBirthInfoEle in childCtrllngPersonChildEle.Elements())
                                                        {
                                                            var RGCtrllngPersonBirthInfoEleNodes = CPBirthInfoEle.Name.LocalName;
                                                            switch (RGCtrllngPersonBirthInfoEleNodes)
                                                            {
                                                                case "BirthDate":

                                                                    // Birth fields go to columns 29 to 31, and the birth
                                                                    // country's code and former name go to 32 and 33.
                                                                    lstSubOwnerIND[RGARSOWCount, 29] = CPBirthInfoEle.Value;
                                                                    break;
                                                                case "City":

                                                                    lstSubOwnerIND[RGARSOWCount, 30] = CPBirthInfoEle.Value;
                                                                    break;
                                                                case "CitySubentity":

                                                                    lstSubOwnerIND[RGARSOWCount, 31] = CPBirthInfoEle.Value;
                                                                    break;
                                                                case "CountryInfo":
                                                                    foreach (XElement CPCountryInfoEle in CPBirthInfoEle.Elements())
                                                                    {
                                                                        var RGCtrllngPersonCountryInfoEleNodes = CPCountryInfoEle.Name.LocalName;
                                                                        switch (RGCtrllngPersonCountryInfoEleNodes)
                                                                        {
                                                                            case "CountryCode":

                                                                                lstSubOwnerIND[RGARSOWCount, 32] = CPCountryInfoEle.Value;
                                                                                break;
                                                                            case "FormerCountryName":
                                                                                lstSubOwnerIND[RGARSOWCount, 33] = CPCountryInfoEle.Value;
                                                                                break;
                                                                        }
                                                                    }
                                                                    break;


                                                            }
                                                        }
                                                        RGARSOWCount = RGARSOWCount + 1;
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            // The person number moves once per ControllingPerson, even when that
                            // person contributed no rows, so a later person's number still counts
                            // it.
                            subOwnerCount = subOwnerCount + 1;
                        }
                        break;
                }
            }
            
        
        }



    }
}
