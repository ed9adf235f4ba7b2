/*
 * Converts an account-reporting XML file into a filled copy of an Excel template.
 * XmlToExcelRendering opens the template through Excel automation and loads the XML. It then walks
 * the root's MessageSpec and FATCA children, handing each element to a parser chosen by its local
 * name. The header and ReportingFI parsers write their cells straight to their worksheets. The
 * sponsor, intermediary, account, payment, holder, owner, nil and pool parsers instead fill
 * two-dimensional string buffers, and each buffer is written to its sheet in a single block after
 * the walk. Most buffer parsers find their next free row by counting rows whose first column is
 * set, so they must run in document order, and every row they start must set column 0. The group
 * and account positions come down from the walk as plain integers, and the workbook is saved under
 * the output name before Excel is closed and its process ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace FATCA_Return
{
    /// <summary>
    /// Holds the rendering entry point, the per-element parsers and the Excel shutdown helper. The
    /// parsers are static and work only on the buffer or worksheet and the positions they are
    /// given, apart from the public static counters declared below. Nothing in this class resets
    /// those counters, so their values accumulate across renderings for as long as the process
    /// lives.
    /// </summary>
    class ClsRenderingIRS
    {
        // i Means In Loop
        public static int iRGSNo = 0, iRGINo = 0;
        public static int iARACHO = 0, iARSOW = 0, iPR = 0, iARAHI = 0;
        /// <summary>
        /// Win32 call that returns the id of the thread that created a window and writes the id of
        /// the owning process to its out parameter. ExcelKiller uses only the process id: it maps
        /// the Excel instance's main window handle to the process it must end.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId); 
        /// <summary>
        /// Renders XMLfile into the template and saves the result as StrExcelFileOut. The steps run
        /// in a fixed order: open the template, parse and count the XML, check the root, fill the
        /// buffers in one pass, write the buffers to their sheets, then save, report and audit. Any
        /// exception goes back to the caller, but the finally block still closes the workbook and
        /// ends Excel, so a failed run leaves no Excel instance behind from this call.
        /// </summary>
        public void XmlToExcelRendering(string XMLfile, string StrExcelFileOut)
        {
            // Both COM references start as null so the finally block can tell how far setup got;
            // if creating Excel throws, neither the close nor the kill step runs.
            Excel.ApplicationClass excelObj = null;
            Excel.Workbook workBook = null;

            try
            {
                // The template path joins three parts by plain concatenation: the application base
                // directory, the configured Path setting and the fixed 1001 subfolder with the
                // template name. The setting therefore must end with a path separator. For
                // example, a base of C:\App\ and a setting of Templates\ give
                // C:\App\Templates\1001\FATCARenderingTemp.xlsx.
                string UserTemplateWorkBookPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + "1001\\FATCARenderingTemp.xlsx";
                // Starts a separate Excel instance that belongs to this method alone. Nothing here
                // makes it visible, and the finally block ends it whether the rendering succeeds
                // or fails.
                excelObj = new Excel.ApplicationClass();
                // Opens the template for editing, with external links not updated and any
                // read-only recommendation ignored. The filled workbook reaches disk only through
                // the later SaveAs under the output name. The close in the finally block discards
                // anything left unsaved.
                workBook = excelObj.Workbooks.Open(UserTemplateWorkBookPath, 0, false, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, null, null);
                // Each sheet is looked up by its exact tab name. Renaming a tab in the template
                // makes its lookup throw and aborts the whole rendering before any XML is read.
                // The as-cast gives null for a sheet that is not a worksheet.
                var WsMH = workBook.Sheets["Message Header"] as Excel.Worksheet;
                var WsFRDOC = workBook.Sheets["FATCA FI-DocSpecs"] as Excel.Worksheet;
                var WsFRF = workBook.Sheets["FATCA - ReportingFI"] as Excel.Worksheet;
                var WsRGSDOC = workBook.Sheets["ReportingGroup-DocSpecs-Sponsor"] as Excel.Worksheet;
                var WsRGS = workBook.Sheets["ReportingGroup-Sponsor"] as Excel.Worksheet;
                var WsRGIDOC = workBook.Sheets["ReportingGroup-DocSpecs-Inter"] as Excel.Worksheet;
                var WsRGI = workBook.Sheets["ReportingGroup-Intermediary"] as Excel.Worksheet;
                var WsNR = workBook.Sheets["NilReport"] as Excel.Worksheet;
                var WsAR = workBook.Sheets["AccountReport"] as Excel.Worksheet;
                var WsARP = workBook.Sheets["AR_Payment"] as Excel.Worksheet;
                var WsARI = workBook.Sheets["AR_AccountHolder - Individual"] as Excel.Worksheet;
                var WsARO = workBook.Sheets["AR_AccountHolder- Organisation"] as Excel.Worksheet;
                var WsARSOI = workBook.Sheets["AR_SubOwner- Individual"] as Excel.Worksheet;
                var WsARSOO = workBook.Sheets["AR_SubOwner- Organisation"] as Excel.Worksheet;
                var WsPR = workBook.Sheets["PoolReport"] as Excel.Worksheet;

                XDocument doc;
                // The file is read through an XmlReader with DTD processing set to Ignore and no
                // resolver, so any DOCTYPE is skipped and no external resource is fetched while
                // the tree is built.
                using (XmlReader xmlReader = XmlReader.Create(XMLfile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                    doc = XDocument.Load(xmlReader);
                // DescendantsAndSelf().Elements() yields every element below the root at any
                // depth, and each element is matched on its local name, so namespace prefixes make
                // no difference. For example, a file with two AccountReport elements in one
                // ReportingGroup gives ARCcnt 2, which later makes the AccountReport range A6:R7.
                var ARcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "FATCA").Count();
                var RGScnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Sponsor").Count();
                var RGIcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Intermediary").Count();
                var ARCcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "AccountReport").Count();
                // PRCcnt sets the exact height of the pool buffer and of the range it is written
                // to. The count covers the whole document, not a single group.
                var PRCcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "PoolReport").Count();
                var NilRcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "NilReport").Count();
                var Indcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Individual").Count();
                var RGcnt = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "ReportingGroup").Count();
                // Buffers that depend on the document are sized from the counts above; the rest
                // are fixed at 100000 rows. A document that needs more rows than a buffer holds
                // throws IndexOutOfRangeException, which aborts the rendering. Each buffer's width
                // follows its sheet layout, and every parser writes only column indexes below that
                // width. A cell left null shows as empty once written to Excel.
                string[,] lstRGSDOC = new string[RGcnt, 7];
                // Shared by every Sponsor call in every reporting group. Each call appends after
                // the last marked row, so sponsor rows follow document order.
                string[,] lstRGS = new string[100000, 22];
                string[,] lstRGIDOC = new string[RGcnt, 6];
                // Intermediary detail buffer, filled by the same append rule as the sponsor buffer
                // but kept separate so each sheet gets its own rows.
                string[,] lstRGI = new string[100000, 21];
                // One row per AccountReport. The row is picked directly by the document-wide
                // account counter, not found by scanning for free rows.
                string[,] lstARC = new string[100000, 18];
                // Payment rows are appended at iODACCount, which Payment advances through a ref
                // parameter so the position carries over from one account to the next.
                string[,] lstARP = new string[100000, 7];
                // The account holder and substantial-owner buffers are shared by all account
                // reports in all groups. Each parser call appends after the rows that earlier
                // accounts filled, so the sheets list holders and owners in document order.
                string[,] lstARACHI = new string[100000, 42];
                string[,] lstARACHO = new string[100000, 22];
                string[,] lstARSO = new string[100000, 22];
                string[,] lstARSOI = new string[100000, 38];
                // The pool buffer is exactly as tall as the number of PoolReport elements, and
                // PoolReport appends into it. NilReport, SponsorDOC and IntermediaryDOC address
                // their rows by group index, so their buffers have one row per ReportingGroup.
                string[,] lstPool = new string[PRCcnt, 10];
                string[,] lstNil = new string[RGcnt, 8];
                string FIGIIN = String.Empty;

                // iRGCount is the zero-based position of the current ReportingGroup and moves on
                // after each group; the parsers add one to print a 1-based group number.
                // iARRowCount numbers account reports across the whole document and picks their
                // AccountReport row. iODACCount is the next free payment row. iARAccountCount
                // stays 1 and is passed as the FI serial number.
                int iRGCount = 0;
                int iARRowCount = 0;
                int iODACCount = 0;
                int iARAccountCount = 1;

                // The root check runs only after the element counts. Returning here still passes
                // through the finally block, so Excel is closed and ended, but nothing is saved or
                // audited.
                if (doc.Root.Name.LocalName.ToString() != "FATCA_OECD")
                {
                    MessageBox.Show("Invalid Xml Input!!");
                    return;
                }
                // Only direct children of the root are dispatched. Any child other than
                // MessageSpec or FATCA is skipped without error.
                foreach (XElement xele in doc.Root.Elements())
                {
                    switch (xele.Name.LocalName)
                    {
                        case "MessageSpec":
                            // MessageSpec writes its header row to the sheet at once, to a fixed
                            // row, so a later MessageSpec would write over the same cells.
                            MessageSpec(WsMH, xele);
                            break;
                        case "FATCA":
                            // Children of FATCA are handled in document order. ReportingFI goes
                            // straight to its sheets, while everything inside a ReportingGroup
                            // goes into the buffers.
                            foreach (XElement xele1 in xele.Elements())
                            {
                              
                                // AccRepCom is created anew for each FATCA child, so the account
                                // position it carries starts again at 1 in every ReportingGroup.
                                // For example, the third AccountReport of a group is numbered 3,
                                // however many accounts earlier groups held.
                                int AccRepCom = 1;
                                switch (xele1.Name.LocalName)
                                {
                                    // The FI details are written directly to their two sheets and
                                    // take no part in the buffers or the group counter.
                                    case "ReportingFI":
                                        // Call the ReportingFI subroutine
                                        ReportingFI(WsFRF, xele1, iARAccountCount);
                                        // Both FI calls get serial 1 and write to fixed starting
                                        // rows, so each ReportingFI element lands on the same
                                        // cells as any earlier one.
                                        ReportingFIDOC(WsFRDOC, xele1, iARAccountCount);
                                        break;

                                    case "ReportingGroup":
                                        // Elements inside a group are handled by local name in
                                        // document order. Every handler gets the same zero-based
                                        // group index, and unknown children are ignored.
                                        foreach (XElement xele2 in xele1.Elements())
                                        {
                                              
                                            switch (xele2.Name.LocalName)
                                            {
                                                case "Sponsor":
                                                    // SponsorDOC writes one row at the group index
                                                    // itself, while Sponsor appends one or more detail
                                                    // rows after the last marked one. Both read the same
                                                    // Sponsor element.
                                                    SponsorDOC(lstRGSDOC, xele2, iRGCount);
                                                    Sponsor(lstRGS, xele2, iRGCount);
                                                    break;
                                                case "Intermediary":
                                                    // The intermediary pair works the same way: the
                                                    // DocSpec row is addressed by group index and the
                                                    // details are appended to their own buffer.
                                                    IntermediaryDOC(lstRGIDOC, xele2, iRGCount);
                                                    Intermediary(lstRGI, xele2, iRGCount);
                                                    break;
                                                // The six account parsers all read the same
                                                // AccountReport element, and each picks out only its
                                                // own children. AccReport fills the row at
                                                // iARRowCount and Payment appends at iODACCount. The
                                                // holder and owner parsers scan for their next free
                                                // rows. AccRepCom stamps every resulting row with
                                                // the account's position inside the group.
                                                case "AccountReport":
                                                    // Called routines
                                                    AccReport(lstARC, xele2, iRGCount, AccRepCom, iARRowCount);
                                                    // iODACCount is passed by reference because Payment
                                                    // advances it once per Payment element, and the next
                                                    // account has to continue below those rows. For
                                                    // example, two payments in the first account leave
                                                    // it at 2, so the next account's first payment lands
                                                    // in buffer row 2.
                                                    Payment(lstARP, xele2, iRGCount, AccRepCom, ref iODACCount);
                                                    AccHolderIND(lstARACHI, xele2, iRGCount, AccRepCom, iARRowCount);
                                                    AccHolderORG(lstARACHO, xele2, iRGCount, AccRepCom, iARRowCount);
                                                    AccSubOwnerIND(lstARSOI, xele2, iRGCount, AccRepCom, iARRowCount);
                                                    AccSubOwnerORG(lstARSO, xele2, iRGCount, AccRepCom, iARRowCount);
                                                    // Incrementing the account sequence within the reporting group
                                                    iARRowCount++;
                                                    // Both counters move only for AccountReport
                                                    // elements: iARRowCount keeps rising across groups,
                                                    // while AccRepCom starts again with the next FATCA
                                                    // child.
                                                    AccRepCom++;
                                                    break;
                                                case "NilReport":
                                                    // NilReport stores its row at the group index.
                                                    // PoolReport appends after earlier pool rows and
                                                    // uses the index only for the group number it
                                                    // writes.
                                                    NilReport(lstNil, xele2, iRGCount);
                                                    break;
                                                case "PoolReport":
                                                    // The group index passed here only becomes the
                                                    // group-number column; the row comes from
                                                    // PoolReport's own scan.
                                                    PoolReport(lstPool, xele2, iRGCount);
                                                    break;
                                            }
                                        }
                                        // Moved on only after the whole group has been walked, so
                                        // every element of one group shares one index and the next
                                        // group gets the next one.
                                        iRGCount++;
                                        break;
                                }
                            }
                            break;
                    }
                }
                // Each buffered sheet is filled from row 6 by one Value2 assignment, which hands
                // the whole array to Excel in a single property set instead of one call per cell.
                // Null entries become empty cells. For buffers sized by a count, the end row is 5
                // plus that count; for example, three reporting groups give A6:G8.
                WsRGSDOC.get_Range("A6", "G" + (5 + RGcnt).ToString()).Value2 = lstRGSDOC;
                // The fixed-height buffers go to ranges ending at row 100005. These writes
                // therefore cover all of rows 6 to 100005, and rows the document did not fill are
                // written as blanks over the template.
                WsRGS.get_Range("A6", "S" + (100000 + 5).ToString()).Value2 = lstRGS;
                WsRGIDOC.get_Range("A6", "F" + (5 + RGcnt).ToString()).Value2 = lstRGIDOC;
                WsRGI.get_Range("A6", "S" + (100000 + 5).ToString()).Value2 = lstRGI;
                // The account range is as tall as the number of AccountReport elements, which
                // matches the one row per account that AccReport fills from row 0 up.
                WsAR.get_Range("A6", "R" + (5 + ARCcnt).ToString()).Value2 = lstARC;
                // One row per Payment, counted by iODACCount; with none, one empty row.
                WsARP.get_Range("A6", "G" + (5 + Math.Max(iODACCount, 1)).ToString()).Value2 = lstARP;
                WsARI.get_Range("A6", "AK" + (100000 + 5).ToString()).Value2 = lstARACHI;
                WsARO.get_Range("A6", "T" + (100000 + 5).ToString()).Value2 = lstARACHO;
                WsARSOO.get_Range("A6", "U" + (100000 + 5).ToString()).Value2 = lstARSO;
                WsARSOI.get_Range("A6", "AL" + (100000 + 5).ToString()).Value2 = lstARSOI;
                // The nil and pool ranges end at 5 plus their group and element counts, matching
                // their buffer heights; one reporting group gives A6:H6.
                WsNR.get_Range("A6", "H" + (5 + RGcnt).ToString()).Value2 = lstNil;
                WsPR.get_Range("A6", "J" + (5 + PRCcnt).ToString()).Value2 = lstPool;

                // Any file already at the output path is deleted first, so SaveAs never finds an
                // existing file there.
                if (System.IO.File.Exists(StrExcelFileOut)) System.IO.File.Delete(StrExcelFileOut);
                // Saves the filled workbook under the output name with the default format and no
                // change of access mode. From here on, the open workbook refers to the output
                // file.
                workBook.SaveAs(StrExcelFileOut, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing);
                // The success message and the audit entry come only after a completed save; any
                // exception above skips both. The audit entry records the logged-in user id and
                // the current local time.
                MessageBox.Show("XML rendered successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                //Audit Log
                ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "RENDER XML", "FATCA IRS", "RENDER XML", DateTime.Now, "XML Rendered successfully");
            }
            catch (Exception ex)
            {
                // Passes the exception on to the caller. The finally block still runs before
                // control leaves the method, so Excel is shut down on failure as well.
                throw ex;
            }
            finally
            {
                // Cleanup order: close the workbook discarding unsaved changes, release its COM
                // wrapper, end the Excel process, then release the application wrapper. The
                // workbook must be closed first because ending the process gives Excel no chance
                // to close it.
                if (workBook != null)
                {
                    workBook.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(workBook);
                }
                if (excelObj != null)
                    ExcelKiller(excelObj);
                if (excelObj != null)
                    Marshal.ReleaseComObject(excelObj);
                // A forced collection lets the runtime finalise any COM wrappers still held by the
                // worksheet variables, which were never released one by one.
                GC.Collect();
            }
        }
        /// <summary>
        /// Writes one DocSpec row for an intermediary into lstSIDOC at the zero-based group index
        /// RGCnt, so the row matches the group's position. Column 1 holds the 1-based group number:
        /// RGCnt 0 gives row 0 with group 1. The marker and group number are set only when a
        /// DocTypeIndic is present; the reference ids fill columns 3 to 5.
        /// </summary>
        private static void IntermediaryDOC(string[,] lstSIDOC, XElement xele, int RGCnt)
        {
            try
            {
                // Only the DocSpec child is read here. The intermediary's residence, TIN, name and
                // address are handled by Intermediary on the same element.
                foreach (XElement xele1 in xele.Elements())
                {
                    switch (xele1.Name.LocalName)
                    {
                        case "DocSpec":
                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "DocTypeIndic":
                                        lstSIDOC[RGCnt, 0] = "1";
                                        lstSIDOC[RGCnt, 1] = (RGCnt + 1).ToString();
                                        lstSIDOC[RGCnt, 2] = xele2.Value;
                                        break;
                                    case "DocRefId":
                                        lstSIDOC[RGCnt, 3] = xele2.Value;
                                        break;
                                    case "CorrMessageRefId":
                                        lstSIDOC[RGCnt, 4] = xele2.Value;
                                        break;
                                    case "CorrDocRefId":
                                        lstSIDOC[RGCnt, 5] = xele2.Value;
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Appends the intermediary's residence, TIN, name and address values to lstSI, starting at
        /// the first row whose column 0 is empty. Each kind of child has its own row counter that
        /// starts at that row. Repeats of one kind therefore go down the rows, while different
        /// kinds share rows. With two TINs and one Name starting at row n, row n holds the first
        /// TIN and the name, and row n+1 holds the second TIN.
        /// </summary>
        private static void Intermediary(string[,] lstSI, XElement xele, int RGCnt)
        {
            try
            {
                // The next free row is the number of rows with column 0 set. This gives the right
                // row only while filled rows run from the top without gaps. That holds because
                // every branch below sets column 0 on any row it starts. The count scans all rows
                // of the buffer on every call.
                int lstRCnt = Enumerable.Count(Enumerable.Range(0, lstSI.GetLength(0)), i => lstSI[i, 0] != null);
                // ResCountry, TINCnt, NameCnt and iAddressFixCnt each
                // track the next row for their own kind of child. issBycnt and nameTypCnt move in
                // step with the TIN and Name counters, so an attribute sits on the same row as its
                // value.
                int ResCountry = lstRCnt, TINCnt = lstRCnt, NameCnt = lstRCnt, AddressFreeCnt = lstRCnt, nameTypCnt = lstRCnt, issBycnt = lstRCnt, addTypCnt = lstRCnt;
                int iAddressFixCnt = lstRCnt;
                // From here on, RGCnt is the 1-based group number written in column 1.
                RGCnt++;
                foreach (XElement xele1 in xele.Elements())
                {
                    switch (xele1.Name.LocalName)
                    {
                        case "ResCountryCode":
                            lstSI[ResCountry, 0] = "1";
                            lstSI[ResCountry, 1] = (RGCnt).ToString();
                            lstSI[ResCountry, 2] = xele1.Value;
                            ResCountry++;
                            break;
                        case "TIN":
                            // TIN rows use the TINCnt counter. The issuedBy attribute goes
                            // into column 4 of the row at issBycnt, which always equals
                            // TINCnt because both advance once per TIN.
                            lstSI[TINCnt, 0] = "1";
                            lstSI[TINCnt, 1] = (RGCnt).ToString();
                            lstSI[TINCnt, 3] = xele1.Value;
                            TINCnt++;
                            // HasAttributes only checks that some attribute exists, so a TIN with
                            // attributes must have issuedBy among them, or reading its Value
                            // throws and aborts the rendering.
                            if (xele1.HasAttributes)
                                lstSI[issBycnt, 4] = xele1.Attribute("issuedBy").Value;
                            issBycnt++;


                            break;
                        case "Name":
                            // Each Name fills the next name row, with its text in column 6 and its
                            // nameType in column 5. nameTypCnt advances together with NameCnt, so
                            // the type always sits beside its name.
                            lstSI[NameCnt, 0] = "1";
                            lstSI[NameCnt, 1] = (RGCnt).ToString();
                            lstSI[NameCnt, 6] = xele1.Value;
                            NameCnt++;
                            if (xele1.HasAttributes)
                                lstSI[nameTypCnt, 5] = xele1.Attribute("nameType").Value;
                            nameTypCnt++;

                            break;
                        case "Address":
                            // lstSI has to be populated by multiples as their are more child tags
                            lstSI[iAddressFixCnt, 0] = "1";
                            lstSI[iAddressFixCnt, 1] = (RGCnt).ToString();
                            if (xele1.HasAttributes)
                                lstSI[iAddressFixCnt, 8] = xele1.Attribute("legalAddressType").Value;

                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "CountryCode":
                                        lstSI[iAddressFixCnt, 7] = xele2.Value;
                                        break;
                                    case "AddressFree":
                                        lstSI[iAddressFixCnt, 9] = xele2.Value;
                                        break;
                                    case "AddressFix":
                                        // The AddressFix parts map one to one onto columns 10
                                        // through 18, in the order of the cases below. A part that
                                        // is absent leaves its cell null.
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "Street":
                                                    lstSI[iAddressFixCnt, 10] = xele3.Value;
                                                    break;
                                                case "BuildingIdentifier":
                                                    lstSI[iAddressFixCnt, 11] = xele3.Value;
                                                    break;
                                                case "SuiteIdentifier":
                                                    lstSI[iAddressFixCnt, 12] = xele3.Value;
                                                    break;
                                                case "FloorIdentifier":
                                                    lstSI[iAddressFixCnt, 13] = xele3.Value;
                                                    break;
                                                case "DistrictName":
                                                    lstSI[iAddressFixCnt, 14] = xele3.Value;
                                                    break;
                                                case "POB":
                                                    lstSI[iAddressFixCnt, 15] = xele3.Value;
                                                    break;
                                                case "PostCode":
                                                    lstSI[iAddressFixCnt, 16] = xele3.Value;
                                                    break;
                                                case "City":
                                                    lstSI[iAddressFixCnt, 17] = xele3.Value;
                                                    break;
                                                case "CountrySubentity":
                                                    lstSI[iAddressFixCnt, 18] = xele3.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            // The address counter moves on once per Address, after all its parts
                            // are written, so the next Address starts a fresh row whichever parts
                            // the first one had.
                            iAddressFixCnt++;
                            break;
                    }
                }
                // Adds one to the shared static iRGSNo, the same counter that Sponsor increments.
                iRGSNo++;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// This Subroutine Renders the Sponsor Doc Specs detail in the Sponsor Doc Spec Worksheet
        /// </summary>
        public static void SponsorDOC(string[,] lstRGSDOC, XElement xele, int RGCnt)
        {
            try
            {
                // Fills the sponsor DocSpec row at the zero-based group index, with a 1-based
                // group number in column 1, the DocSpec fields in columns 2 to 5 and FilerCategory
                // in column 6. Children other than DocSpec and FilerCategory are ignored.
                foreach (XElement xele1 in xele.Elements())
                {
                    switch (xele1.Name.LocalName)
                    {
                        case "DocSpec":
                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "DocTypeIndic":
                                        // The marker and group number come only with DocTypeIndic.
                                        // For example, the first group (RGCnt 0) fills row 0 with
                                        // 1, 1 and the indicator value.
                                        lstRGSDOC[RGCnt, 0] = "1";
                                        lstRGSDOC[RGCnt, 1] = (RGCnt + 1).ToString();
                                        lstRGSDOC[RGCnt, 2] = xele2.Value;
                                        break;
                                    case "DocRefId":
                                        lstRGSDOC[RGCnt, 3] = xele2.Value;
                                        break;
                                    case "CorrMessageRefId":
                                        lstRGSDOC[RGCnt, 4] = xele2.Value;
                                        break;
                                    case "CorrDocRefId":
                                        lstRGSDOC[RGCnt, 5] = xele2.Value;
                                        break;
                                }
                            }
                            break;
                        case "FilerCategory":
                            // FilerCategory is read as a direct child of the sponsor, not of its
                            // DocSpec, and goes into the same group row.
                            lstRGSDOC[RGCnt, 6] = xele1.Value;
                            break;

                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Appends sponsor detail rows to the sponsor buffer using the same column layout and
        /// counter rules as Intermediary. The first row of each kind of child shares the first free
        /// row, and repeats of one kind spill into the rows below. Because rows are appended,
        /// sponsors from successive groups stack in document order, each row tagged with its
        /// 1-based group number.
        /// </summary>
        private static void Sponsor(string[,] lstSI, XElement xele, int RGCnt)
        {
            try
            {
                // The count of marked rows gives the next free row. For example, if earlier
                // sponsors filled rows 0 to 2, lstRCnt is 3 and this sponsor starts at row 3.
                int lstRCnt = Enumerable.Count(Enumerable.Range(0, lstSI.GetLength(0)), i => lstSI[i, 0] != null);
                int ResCountry = lstRCnt, TINCnt = lstRCnt, NameCnt = lstRCnt, AddressFreeCnt = lstRCnt, nameTypCnt = lstRCnt, issBycnt = lstRCnt, addTypCnt = lstRCnt;
                int iAddressFixCnt = lstRCnt;
                // Turns the zero-based group index into the 1-based number printed in column 1.
                RGCnt++;
                foreach (XElement xele1 in xele.Elements())
                {
                    switch (xele1.Name.LocalName)
                    {
                        case "ResCountryCode":
                            lstSI[ResCountry, 0] = "1";
                            lstSI[ResCountry, 1] = (RGCnt).ToString();
                            lstSI[ResCountry, 2] = xele1.Value;
                            ResCountry++;
                            break;
                        case "TIN":
                            // A TIN marks its own row, so even a sponsor that has only TINs
                            // produces rows that the next call's scan will count.
                            lstSI[TINCnt, 0] = "1";
                            lstSI[TINCnt, 1] = (RGCnt).ToString();
                            lstSI[TINCnt, 3] = xele1.Value;
                            TINCnt++;
                            if (xele1.HasAttributes)
                                lstSI[issBycnt, 4] = xele1.Attribute("issuedBy").Value;
                            issBycnt++;


                            break;
                        case "Name":
                            lstSI[NameCnt, 0] = "1";
                            lstSI[NameCnt, 1] = (RGCnt).ToString();
                            lstSI[NameCnt, 6] = xele1.Value;
                            NameCnt++;
                            if (xele1.HasAttributes)
                                lstSI[nameTypCnt, 5] = xele1.Attribute("nameType").Value;
                            nameTypCnt++;

                            break;
                        case "Address":
                            // lstSI has to be populated by multiples as their are more child tags
                            lstSI[iAddressFixCnt, 0] = "1";
                            lstSI[iAddressFixCnt, 1] = (RGCnt).ToString();
                            if (xele1.HasAttributes)
                                lstSI[iAddressFixCnt, 8] = xele1.Attribute("legalAddressType").Value;

                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "CountryCode":
                                        lstSI[iAddressFixCnt, 7] = xele2.Value;
                                        break;
                                    case "AddressFree":
                                        lstSI[iAddressFixCnt, 9] = xele2.Value;
                                        break;
                                    case "AddressFix":
                                        // The fixed address parts go to columns 10 to 18 of the
                                        // current address row, and a repeated part overwrites the
                                        // earlier one in the same cell.
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "Street":
                                                    lstSI[iAddressFixCnt, 10] = xele3.Value;
                                                    break;
                                                case "BuildingIdentifier":
                                                    lstSI[iAddressFixCnt, 11] = xele3.Value;
                                                    break;
                                                case "SuiteIdentifier":
                                                    lstSI[iAddressFixCnt, 12] = xele3.Value;
                                                    break;
                                                case "FloorIdentifier":
                                                    lstSI[iAddressFixCnt, 13] = xele3.Value;
                                                    break;
                                                case "DistrictName":
                                                    lstSI[iAddressFixCnt, 14] = xele3.Value;
                                                    break;
                                                case "POB":
                                                    lstSI[iAddressFixCnt, 15] = xele3.Value;
                                                    break;
                                                case "PostCode":
                                                    lstSI[iAddressFixCnt, 16] = xele3.Value;
                                                    break;
                                                case "City":
                                                    lstSI[iAddressFixCnt, 17] = xele3.Value;
                                                    break;
                                                case "CountrySubentity":
                                                    lstSI[iAddressFixCnt, 18] = xele3.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            // Moving on after the whole Address keeps all of one address's parts
                            // on a single row.
                            iAddressFixCnt++;
                            break;
                    }
                }
                // The shared static counter grows by one for each sponsor processed.
                iRGSNo++;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Functions finds the doc spec detail for the FI reporting sheet
        /// </summary>
        private static void ReportingFIDOC(Excel.Worksheet WsFRDOC, XElement xele, int iFatcaSrNo)
        {
            try
            {
                // A single-row buffer: the FI DocSpec always lands on row 6, columns A to F, with
                // the serial number iFatcaSrNo in column A.
                string[,] lstFIDetail = new string[1, 6];
                foreach (XElement xele1 in xele.Elements())
                {
                    switch (xele1.Name.LocalName)
                    {
                        case "DocSpec":
                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "DocTypeIndic":
                                        // The serial is written only when DocTypeIndic is present;
                                        // the other DocSpec fields fill columns 2 to 4 either way.
                                        lstFIDetail[0, 0] = iFatcaSrNo.ToString();
                                        lstFIDetail[0, 1] = xele2.Value;
                                        break;
                                    case "DocRefId":
                                        lstFIDetail[0, 2] = xele2.Value;
                                        break;
                                    case "CorrMessageRefId":
                                        lstFIDetail[0, 3] = xele2.Value;
                                        break;
                                    case "CorrDocRefId":
                                        lstFIDetail[0, 4] = xele2.Value;
                                        break;
                                }
                            }
                            break;
                        // FilerCategory is a direct child of ReportingFI and fills the last column
                        // of the same row.
                        case "FilerCategory":
                            lstFIDetail[0, 5] = xele1.Value;
                            break;
                    }
                }
                // Written at once rather than buffered, so every call overwrites the same six
                // cells.
                WsFRDOC.get_Range("A6", "F6").Value2 = lstFIDetail;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// This function renders the reporting FI details into the ReportingFI worksheet
        /// </summary>
        private static void ReportingFI(Excel.Worksheet WsFRF, XElement xele, int iFatcaSrNo)
        {
            try
            {
                // The row count is the largest number of ResCountryCode, TIN, Name or Address
                // elements anywhere below ReportingFI, because each kind fills its own rows from
                // the top. For example, two TINs, one Name and one Address give 2 rows. Row 0 gets
                // the country, the first TIN, the name and the address, and row 1 only the second
                // TIN.
                int iMax = new List<int> { FunPriGetCountofChildEle(xele, "ResCountryCode"), FunPriGetCountofChildEle(xele, "TIN"), FunPriGetCountofChildEle(xele, "Name"), FunPriGetCountofChildEle(xele, "Address") }.Max();
                string[,] lstFI = new string[iMax, 18];
                // Each kind of child has its own row counter. The issuedBy and nameType counters
                // move with the TIN and Name counters, and the address-type and address-body
                // counters move together.
                int inResCodeCnt = 0, inTINCnt = 0, inInissByCnt = 0, inNMTpCnt = 0, innametCnt = 0, inAddTFreeCnt = 0, inStrtCnt = 0;
                // Every row gets the serial number in column 0, including rows that hold only a
                // second TIN or name, so no row on the sheet is left without one.
                for (int index = 0; index < iMax; index++)
                {
                    lstFI[index, 0] = iFatcaSrNo.ToString();
                }
                foreach (XElement xele1 in xele.Elements())
                {
                    
                    switch (xele1.Name.LocalName)
                    {
                        case "ResCountryCode":
                            // Residence codes fill column 1 downward from row 0. The counter
                            // cannot pass the row count, because that count already included every
                            // ResCountryCode below the element.
                            lstFI[inResCodeCnt, 1] = xele1.Value;
                            inResCodeCnt++;
                            break;
                        case "TIN":
                            lstFI[inTINCnt, 2] = xele1.Value;
                            inTINCnt++;
                            if (xele1.HasAttributes)
                                lstFI[inInissByCnt, 3] = xele1.Attribute("issuedBy").Value;
                            inInissByCnt++;
                            break;
                        case "Name":
                            lstFI[innametCnt, 5] = xele1.Value;
                            innametCnt++;
                            if (xele1.HasAttributes)
                            {
                                lstFI[inNMTpCnt, 4] = xele1.Attribute("nameType").Value;
                            }
                            inNMTpCnt++;
                            break;
                        case "Address":
                            // The legalAddressType attribute goes into column 7. Its counter and
                            // the address-body counter both start at 0 and advance once per
                            // Address, so type and body share a row.
                            if (xele1.HasAttributes)
                                lstFI[inAddTFreeCnt, 7] = xele1.Attribute("legalAddressType").Value;
                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "CountryCode":
                                        lstFI[inStrtCnt, 6] = xele2.Value;
                                        break;
                                    case "AddressFree":
                                        lstFI[inStrtCnt, 8] = xele2.Value;
                                        break;
                                    case "AddressFix":
                                        // The fixed address parts map onto columns 9 to 17 in the
                                        // order of the cases below; a part that is absent leaves
                                        // its cell null.
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "Street":
                                                    lstFI[inStrtCnt, 9] = xele3.Value;
                                                    break;
                                                case "BuildingIdentifier":
                                                    lstFI[inStrtCnt, 10] = xele3.Value;
                                                    break;
                                                case "SuiteIdentifier":
                                                    lstFI[inStrtCnt, 11] = xele3.Value;
                                                    break;
                                                case "FloorIdentifier":
                                                    lstFI[inStrtCnt, 12] = xele3.Value;
                                                    break;
                                                case "DistrictName":
                                                    lstFI[inStrtCnt, 13] = xele3.Value;
                                                    break;
                                                case "POB":
                                                    lstFI[inStrtCnt, 14] = xele3.Value;
                                                    break;
                                                case "PostCode":
                                                    lstFI[inStrtCnt, 15] = xele3.Value;
                                                    break;
                                                case "City":
                                                    lstFI[inStrtCnt ,16] = xele3.Value;
                                                    break;
                                                case "CountrySubentity":
                                                    lstFI[inStrtCnt, 17] = xele3.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            inAddTFreeCnt++;
                            inStrtCnt++;
                            iFatcaSrNo++;
                            break;
                    }
                }
                // The end row is 6 plus the row count minus 1, so 2 rows give A6:R7. The 18
                // columns A to R match the buffer width.
                WsFRF.get_Range("A6", "R" + (6 + iMax - 1)).Value2 = lstFI;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Counts every descendant of xele at any depth whose local name equals eleName, ignoring
        /// namespaces. It returns 0 when there is none.
        /// </summary>
        private static int FunPriGetCountofChildEle(XElement xele,string eleName)
        {
            return (from d in xele.Descendants() where d.Name.LocalName == eleName select d).Count();
        }
        /// <summary>
        /// Copies the ten message-header values into one row and writes it to A4:J4 of the header
        /// sheet. Children are matched by local name, so their order in the XML does not matter. A
        /// missing child leaves its cell empty, and a repeated one overwrites the earlier value.
        /// </summary>
        private static void MessageSpec(Excel.Worksheet WsMH, XElement xele)
        {
            try
            {
                string[,] lstMegData = new string[1, 10];
                foreach (XElement xele1 in xele.Elements())
                {
                    
                    switch (xele1.Name.LocalName)
                    {
                        case "SendingCompanyIN":
                            lstMegData[0, 0] = xele1.Value;
                            break;
                        case "TransmittingCountry":
                            lstMegData[0, 1] = xele1.Value;
                            break;
                        case "ReceivingCountry":
                            lstMegData[0, 2] = xele1.Value;
                            break;
                        case "MessageType":
                            lstMegData[0, 3] = xele1.Value;
                            break;
                        case "Warning":
                            lstMegData[0, 4] = xele1.Value;
                            break;
                        case "Contact":
                            lstMegData[0, 5] = xele1.Value;
                            break;
                        case "MessageRefId":
                            lstMegData[0, 6] = xele1.Value;
                            break;
                        case "CorrMessageRefId":
                            lstMegData[0, 7] = xele1.Value;
                            break;
                        case "ReportingPeriod":
                            lstMegData[0, 8] = xele1.Value;
                            break;
                        case "Timestamp":
                            lstMegData[0, 9] = xele1.Value;
                            break;
                    }
                }
                // The header data starts on row 4, unlike the buffered sheets, which start on row
                // 6.
                WsMH.get_Range("A4", "J4").Value2 = lstMegData;
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// This subroutine renders the Nil Report Details into the nil report worksheet excel
        /// </summary>
        private static void NilReport(string[,] lstNil, XElement xele, int RGCnt)
        {
            // Fills the row at the zero-based group index. It writes the marker, the 1-based group
            // number in both columns 1 and 2, DocTypeIndic and DocRefId in columns 3 and 4, and
            // NoAccountToReport in column 7. Columns 5 and 6 are not set here, so they stay empty
            // on the sheet. A nil report in the first group fills row 0 with 1, 1, 1.
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    case "NoAccountToReport":
                        // The marker and group numbers are written only when NoAccountToReport is
                        // present. A DocSpec alone fills columns 3 and 4 of a row that otherwise
                        // stays unmarked.
                        lstNil[RGCnt, 0] = "1";
                        lstNil[RGCnt, 1] = (RGCnt + 1).ToString();
                        lstNil[RGCnt, 2] = (RGCnt + 1).ToString();
                        lstNil[RGCnt, 7] = xele1.Value;
                        break;
                    case "DocSpec":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "DocTypeIndic":
                                    lstNil[RGCnt,3] = xele2.Value;
                                    break;
                                case "DocRefId":
                                    lstNil[RGCnt, 4] = xele2.Value;
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Appends one row per Payment child of the account report, at RGARPaymentCnt, a counter
        /// the caller keeps between accounts. The row holds the marker, the 1-based group number,
        /// the account position RGARCnt, the amount, the currency code, Type and PaymentTypeDesc.
        /// Rows are picked by the counter rather than by a scan, so unmarked rows still take their
        /// place.
        /// </summary>
        private static void Payment(string[,] lstPay, XElement xele,int RGCnt,int RGARCnt,ref int RGARPaymentCnt)
        {
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    case "Payment":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "PaymentAmnt":
                                    lstPay[RGARPaymentCnt, 0] = "1";
                                    lstPay[RGARPaymentCnt, 1] = (RGCnt + 1).ToString();
                                    lstPay[RGARPaymentCnt, 2] = (RGARCnt).ToString();
                                    lstPay[RGARPaymentCnt, 3] = xele2.Value;
                                    // Only currCode is read, so a PaymentAmnt with any attribute
                                    // must have currCode, or reading it throws.
                                    if (xele2.HasAttributes)
                                    {
                                        lstPay[RGARPaymentCnt, 4] = xele2.Attribute("currCode").Value;
                                    }
                                    break;
                                case "Type":
                                    lstPay[RGARPaymentCnt, 5] = xele2.Value;
                                    break;
                                case "PaymentTypeDesc":
                                    lstPay[RGARPaymentCnt, 6] = xele2.Value;
                                    break;
                            }
                        }
                        // Advances once per Payment element, after all its children, whether or
                        // not that Payment had a PaymentAmnt to mark its row.
                        RGARPaymentCnt++;
                        break;
                }
            }
        }
        /// <summary>
        /// Appends rows for an individual account holder, starting at the first row with column 0
        /// empty. Residence, TIN, name, address, nationality and birth info each keep their own
        /// counter from that row. The holder's first value of every kind therefore shares one row,
        /// and repeats spill below. For example, with two ResCountryCode elements starting at row
        /// 4, row 4 gets everything and row 5 only the second country.
        /// </summary>
        private static void AccHolderIND(string[,] lstARIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            int ind = 0;
            int inNameCnt = 0, inBdayCnt = 0, Inaddcn = 0, incntry = 0, ResCountry = 0, TINCnt = 0, NameCnt = 0, AddressFreeCnt = 0, nameTypCnt = 0, issBycnt = 0, addTypCnt = 0;
            // The count of marked rows is the next free row. This holds because every branch marks
            // column 0 on any row it writes, keeping the filled rows contiguous from the top.
            int lstrowcnt = Enumerable.Count(Enumerable.Range(0, lstARIND.GetLength(0)), i => lstARIND[i, 0] != null);
            ind = lstrowcnt;
            NameCnt = lstrowcnt;
            inNameCnt = lstrowcnt;
            inBdayCnt = lstrowcnt;
            ResCountry = lstrowcnt;
            TINCnt = lstrowcnt;
            AddressFreeCnt = lstrowcnt;
            nameTypCnt = lstrowcnt;
            issBycnt = lstrowcnt;
            incntry = lstrowcnt;
            Inaddcn = lstrowcnt;
            // After this increment, RGCnt is the 1-based group number.
            RGCnt++;
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    case "AccountHolder":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "Individual":
                                    foreach (XElement xele3 in xele2.Elements())
                                    {
                                        switch (xele3.Name.LocalName)
                                        {
                                            // A second ResCountryCode of the same holder moves
                                            // down to the row below, independently of the other
                                            // counters.
                                            case "ResCountryCode":
                                                lstARIND[incntry, 0] = "1";
                                                lstARIND[incntry, 1] = (RGCnt).ToString();
                                                lstARIND[incntry, 2] = (RGARCnt).ToString();
                                                lstARIND[incntry, 3] = xele3.Value;
                                                incntry++;
                                                break;
                                            // TIN text goes into column 4 and issuedBy into column
                                            // 5. issBycnt advances with TINCnt, so both land on
                                            // the same row.
                                            case "TIN":
                                                lstARIND[TINCnt, 0] = "1";
                                                lstARIND[TINCnt, 1] = (RGCnt).ToString();
                                                lstARIND[TINCnt, 2] = (RGARCnt).ToString();
                                                lstARIND[TINCnt, 4] = xele3.Value;
                                                TINCnt++;
                                                if (xele3.HasAttributes)
                                                    lstARIND[issBycnt, 5] = xele3.Attribute("issuedBy").Value;
                                                issBycnt++;
                                                break;
                                            case "Name":
                                                lstARIND[NameCnt, 0] = "1";
                                                lstARIND[NameCnt, 1] = (RGCnt).ToString();
                                                lstARIND[NameCnt, 2] = (RGARCnt).ToString();
                                                // A Name is structured. The nameType attribute goes
                                                // into column 8, and the name parts fill columns 6,
                                                // 7 and 9 to 18 of the same row, as laid out in the
                                                // cases below.
                                                if (xele3.HasAttributes)
                                                    lstARIND[NameCnt, 8] = xele3.Attribute("nameType").Value;
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "PrecedingTitle":
                                                            lstARIND[NameCnt, 6] = xele4.Value;
                                                            break;
                                                        case "Title":
                                                            lstARIND[NameCnt, 7] = xele4.Value;
                                                            break;
                                                        case "FirstName":
                                                            lstARIND[NameCnt, 10] = xele4.Value;
                                                            // FirstName, MiddleName and LastName may have an
                                                            // xnlNameType attribute, stored in the column just
                                                            // left of the name value. Any attribute present must
                                                            // be xnlNameType, or reading it throws.
                                                            if (xele4.HasAttributes)
                                                                lstARIND[NameCnt, 9] = xele4.Attribute("xnlNameType").Value;
                                                            break;
                                                        case "MiddleName":
                                                            lstARIND[NameCnt, 12] = xele4.Value;
                                                            if (xele4.HasAttributes)
                                                                lstARIND[NameCnt, 11] = xele4.Attribute("xnlNameType").Value;
                                                            break;
                                                        case "NamePrefix":
                                                            lstARIND[NameCnt, 13] = xele4.Value;
                                                            break;
                                                        case "LastName":
                                                            lstARIND[NameCnt, 15] = xele4.Value;
                                                            if (xele4.HasAttributes)
                                                                lstARIND[NameCnt, 14] = xele4.Attribute("xnlNameType").Value;
                                                            break;
                                                        case "GenerationIdentifier":
                                                            lstARIND[NameCnt, 16] = xele4.Value;
                                                            break;
                                                        case "Suffix":
                                                            lstARIND[NameCnt, 17] = xele4.Value;
                                                            break;
                                                        case "GeneralSuffix":
                                                            lstARIND[NameCnt, 18] = xele4.Value;
                                                            break;
                                                    }
                                                }
                                                // NameCnt advances only after all parts of a Name
                                                // are read, so each Name element takes exactly one
                                                // row.
                                                NameCnt++;


                                                break;
                                            case "Address":
                                                // Each Address takes one row: the country code in
                                                // column 19, legalAddressType in column 20, free
                                                // text in column 21 and the fixed parts in the
                                                // columns after it.
                                                lstARIND[Inaddcn, 0] = "1";
                                                lstARIND[Inaddcn, 1] = (RGCnt).ToString();
                                                lstARIND[Inaddcn, 2] = (RGARCnt).ToString();
                                                if (xele3.HasAttributes)
                                                    lstARIND[Inaddcn, 20] = xele3.Attribute("legalAddressType").Value;
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "CountryCode":
                                                            lstARIND[Inaddcn, 19] = xele4.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstARIND[Inaddcn, 21] = xele4.Value;
                                                            break;
                                                        case "AddressFix":
                                                            // The fixed address parts map onto columns 22 to 30
                                                            // in the order of the cases below.
                                                            foreach (XElement xele5 in xele4.Elements())
                                                            {
                                                                switch (xele5.Name.LocalName)
                                                                {
                                                                    case "Street":
                                                                        lstARIND[Inaddcn, 22] = xele5.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstARIND[Inaddcn, 23] = xele5.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstARIND[Inaddcn, 24] = xele5.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstARIND[Inaddcn, 25] = xele5.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstARIND[Inaddcn, 26] = xele5.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstARIND[Inaddcn, 27] = xele5.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstARIND[Inaddcn, 28] = xele5.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstARIND[Inaddcn, 29] = xele5.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstARIND[Inaddcn, 30] = xele5.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                Inaddcn++;


                                                break;
                                            // Each Nationality marks and fills column 31 of its
                                            // own next row, so a holder with two nationalities
                                            // uses two rows for them.
                                            case "Nationality":
                                                lstARIND[ind, 0] = "1";
                                                lstARIND[ind, 1] = (RGCnt).ToString();
                                                lstARIND[ind, 2] = (RGARCnt).ToString();
                                                lstARIND[ind, 31] = xele3.Value;
                                                ind++;
                                                break;
                                            // BirthInfo fills columns 32 to 36: the date, city and
                                            // city subentity, then the country information.
                                            case "BirthInfo":
                                                lstARIND[inBdayCnt, 0] = "1";
                                                lstARIND[inBdayCnt, 1] = (RGCnt).ToString();
                                                lstARIND[inBdayCnt, 2] = (RGARCnt).ToString();
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "BirthDate":

                                                            lstARIND[inBdayCnt, 32] = xele4.Value;
                                                            break;
                                                        case "City":
                                                            lstARIND[inBdayCnt, 33] = xele4.Value;
                                                            break;
                                                        case "CitySubentity":
                                                            lstARIND[inBdayCnt, 34] = xele4.Value;
                                                            break;
                                                        // CountryInfo can supply a CountryCode, a
                                                        // FormerCountryName or both, written to columns 35
                                                        // and 36 when present.
                                                        case "CountryInfo":
                                                            foreach (XElement xele5 in xele4.Elements())
                                                            {
                                                                switch (xele5.Name.LocalName)
                                                                {
                                                                    case "CountryCode":
                                                                        lstARIND[inBdayCnt, 35] = xele5.Value;
                                                                        break;
                                                                    case "FormerCountryName":
                                                                        lstARIND[inBdayCnt, 36] = xele5.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                inBdayCnt++;


                                                break;


                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Appends rows for an organisation account holder, starting at the first unmarked row.
        /// ResCountryCode, TIN, Name and Address each keep their own counter from that row. The
        /// column layout is: 3 for residence, 4 and 5 for the TIN and issuedBy, 6 and 7 for
        /// nameType and the name, 8 to 19 for the address.
        /// </summary>
        private static void AccHolderORG(string[,] lstARORG, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            int inArCnt = 0,
                        inAddTCnt = 0,
                        inAddFreCnt = 0,
                        inCtryCodCnt = 0,
                        inNameCnt = 0,
                        inAddFxCnt = 0,
                        inStrCnt = 0,
                        inBuldCnt = 0,
                        inSurCnt = 0,
                        inFlrCnt = 0,
                        inDistCnt = 0,
                        inPOBCnt = 0,
                        inPCCnt = 0,
                        inCityCnt = 0,
                        inCsCnt = 0, inname_InnameCnt = 0, issByCnt = 0, innameTcnt = 0;


            // The next free row comes from counting marked rows, as in the other appending
            // parsers. Every branch below marks the row it writes.
            int lstrowcnt = Enumerable.Count(Enumerable.Range(0, lstARORG.GetLength(0)), i => lstARORG[i, 0] != null);
            inArCnt = lstrowcnt;
            inAddTCnt = lstrowcnt;
            inAddFreCnt = lstrowcnt;
            inCtryCodCnt = lstrowcnt;
            inNameCnt = lstrowcnt;
            inAddFxCnt = lstrowcnt;
            inStrCnt = lstrowcnt;
            inBuldCnt = lstrowcnt;
            inSurCnt = lstrowcnt;
            inFlrCnt = lstrowcnt;
            inDistCnt = lstrowcnt;
            inPOBCnt = lstrowcnt;
            inPCCnt = lstrowcnt;
            inCityCnt = lstrowcnt;
            inCsCnt = lstrowcnt;
            inname_InnameCnt = lstrowcnt;
            issByCnt = lstrowcnt;
            innameTcnt = lstrowcnt;
            // From here on, RGCnt is the 1-based group number written in column 1.
            RGCnt++;
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    case "AccountHolder":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "Organisation":
                                    foreach (XElement xele3 in xele2.Elements())
                                    {
                                        switch (xele3.Name.LocalName)
                                        {
                                            // Only Organisation holders are read here. An account
                                            // held by an Individual adds nothing to this buffer,
                                            // so organisation rows stay contiguous across
                                            // accounts.
                                            case "ResCountryCode":
                                                lstARORG[inArCnt, 0] = "1";
                                                lstARORG[inArCnt, 1] = (RGCnt).ToString();
                                                lstARORG[inArCnt, 2] = (RGARCnt).ToString();
                                                lstARORG[inArCnt, 3] = xele3.Value;
                                                inArCnt++;
                                                break;
                                            // The issuedBy counter advances with the TIN counter,
                                            // so the attribute lands in column 5 beside its TIN in
                                            // column 4.
                                            case "TIN":
                                                lstARORG[inAddTCnt, 0] = "1";
                                                lstARORG[inAddTCnt, 1] = (RGCnt).ToString();
                                                lstARORG[inAddTCnt, 2] = (RGARCnt).ToString();
                                                lstARORG[inAddTCnt, 4] = xele3.Value;
                                                inAddTCnt++;
                                                if (xele3.HasAttributes)
                                                    lstARORG[issByCnt, 5] = xele3.Attribute("issuedBy").Value;
                                                issByCnt++;
                                                break;
                                            // The name goes into column 7 and its nameType into
                                            // column 6. Both counters move together once per Name.
                                            case "Name":
                                                lstARORG[inNameCnt, 0] = "1";
                                                lstARORG[inNameCnt, 1] = (RGCnt).ToString();
                                                lstARORG[inNameCnt, 2] = (RGARCnt).ToString();
                                                lstARORG[inNameCnt, 7] = xele3.Value;
                                                inNameCnt++;
                                                if (xele3.HasAttributes)
                                                    lstARORG[innameTcnt, 6] = xele3.Attribute("nameType").Value;
                                                innameTcnt++;
                                                break;
                                            // Each Address takes one row with its country code in
                                            // column 8, legalAddressType in column 9, free text in
                                            // column 10 and the fixed parts in columns 11 to 19.
                                            case "Address":
                                                lstARORG[inAddFreCnt, 0] = "1";
                                                lstARORG[inAddFreCnt, 1] = (RGCnt).ToString();
                                                lstARORG[inAddFreCnt, 2] = (RGARCnt).ToString();
                                                if (xele3.HasAttributes)
                                                    lstARORG[inAddFreCnt, 9] = xele3.Attribute("legalAddressType").Value;
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "CountryCode":
                                                            lstARORG[inAddFreCnt, 8] = xele4.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstARORG[inAddFreCnt, 10] = xele4.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (XElement xele5 in xele4.Elements())
                                                            {
                                                                switch (xele5.Name.LocalName)
                                                                {
                                                                    case "Street":
                                                                        lstARORG[inAddFreCnt, 11] = xele5.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstARORG[inAddFreCnt, 12] = xele5.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstARORG[inAddFreCnt, 13] = xele5.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstARORG[inAddFreCnt, 14] = xele5.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstARORG[inAddFreCnt, 15] = xele5.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstARORG[inAddFreCnt, 16] = xele5.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstARORG[inAddFreCnt, 17] = xele5.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstARORG[inAddFreCnt, 18] = xele5.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstARORG[inAddFreCnt, 19] = xele5.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                inAddFreCnt++;
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Appends rows for organisation substantial owners of one account report. An owner number
        /// in column 3 tells apart several owners of the same account. The field counters are not
        /// reset between owners, so each kind simply continues down the rows. For example, with two
        /// organisation owners that each have one of every field, starting at row 7, owner 1 fills
        /// row 7 and owner 2 fills row 8.
        /// </summary>
        private static void AccSubOwnerORG(string[,] lstSubOwnerORG, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {

            int inArCnt = 0,
                        inAddTCnt = 0,
                        inAddFreCnt = 0,
                        inCtryCodCnt = 0,
                        inNameCnt = 0,
                        inAddFxCnt = 0,
                        inStrCnt = 0,
                        inBuldCnt = 0,
                        inSurCnt = 0,
                        inFlrCnt = 0,
                        inDistCnt = 0,
                        inPOBCnt = 0,
                        inPCCnt = 0,
                        inCityCnt = 0,
                        inCsCnt = 0, inname_InnameCnt = 0, issByCnt = 0, innameTcnt = 0;


            // The next free row is the count of marked rows. Every branch below marks column 0, so
            // rows from earlier accounts are counted.
            int lstrowcnt = Enumerable.Count(Enumerable.Range(0, lstSubOwnerORG.GetLength(0)), i => lstSubOwnerORG[i, 0] != null);
            inArCnt = lstrowcnt;
            inAddTCnt = lstrowcnt;
            inAddFreCnt = lstrowcnt;
            inCtryCodCnt = lstrowcnt;
            inNameCnt = lstrowcnt;
            inAddFxCnt = lstrowcnt;
            inStrCnt = lstrowcnt;
            inBuldCnt = lstrowcnt;
            inSurCnt = lstrowcnt;
            inFlrCnt = lstrowcnt;
            inDistCnt = lstrowcnt;
            inPOBCnt = lstrowcnt;
            inPCCnt = lstrowcnt;
            inCityCnt = lstrowcnt;
            inCsCnt = lstrowcnt;
            inname_InnameCnt = lstrowcnt;
            issByCnt = lstrowcnt;
            innameTcnt = lstrowcnt;
            RGCnt++;
            // Cntsubown starts at 1 for each account report and advances after every child of
            // every SubstantialOwner, whatever its kind. For example, an account with an
            // Individual owner and then an Organisation owner numbers the organisation 2, which is
            // the number that owner also gets in AccSubOwnerIND's sequence.
            int Cntsubown = 1;
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {

                    // Every SubstantialOwner child of the account report is visited. Owners of the
                    // Individual kind write nothing here but still advance the owner number.
                    case "SubstantialOwner":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "Organisation":
                                    lstrowcnt = new[] { inArCnt, inAddTCnt, inNameCnt, inAddFreCnt }.Max();
                                    inArCnt = inAddTCnt = issByCnt = inNameCnt = innameTcnt = inAddFreCnt = lstrowcnt;
                                    foreach (XElement xele3 in xele2.Elements())
                                    {
                                        switch (xele3.Name.LocalName)
                                        {
                                            case "ResCountryCode":
                                                // The residence code goes into column 4, after the
                                                // marker, group, account position and owner number
                                                // in columns 0 to 3.
                                                lstSubOwnerORG[inArCnt, 0] = "1";
                                                lstSubOwnerORG[inArCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[inArCnt, 2] = (RGARCnt).ToString();
                                                lstSubOwnerORG[inArCnt, 3] = Cntsubown.ToString();
                                                lstSubOwnerORG[inArCnt, 4] = xele3.Value;
                                                inArCnt++;
                                                break;
                                            case "TIN":
                                                lstSubOwnerORG[inAddTCnt, 0] = "1";
                                                lstSubOwnerORG[inAddTCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[inAddTCnt, 2] = (RGARCnt).ToString();
                                                lstSubOwnerORG[inAddTCnt, 3] = Cntsubown.ToString();
                                                lstSubOwnerORG[inAddTCnt, 5] = xele3.Value;
                                                inAddTCnt++;
                                                if (xele3.HasAttributes)
                                                    lstSubOwnerORG[issByCnt, 6] = xele3.Attribute("issuedBy").Value;
                                                issByCnt++;
                                                break;
                                            case "Name":
                                                lstSubOwnerORG[inNameCnt, 0] = "1";
                                                lstSubOwnerORG[inNameCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[inNameCnt, 2] = (RGARCnt).ToString();
                                                lstSubOwnerORG[inNameCnt, 3] = Cntsubown.ToString();
                                                lstSubOwnerORG[inNameCnt, 8] = xele3.Value;
                                                inNameCnt++;
                                                if (xele3.HasAttributes)
                                                    lstSubOwnerORG[innameTcnt, 7] = xele3.Attribute("nameType").Value;
                                                innameTcnt++;
                                                break;
                                            // Each Address takes one row, with country code,
                                            // legalAddressType and free text in columns 9 to 11
                                            // and the fixed parts in columns 12 to 20.
                                            case "Address":
                                                lstSubOwnerORG[inAddFreCnt, 0] = "1";
                                                lstSubOwnerORG[inAddFreCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[inAddFreCnt, 2] = (RGARCnt).ToString();
                                                lstSubOwnerORG[inAddFreCnt, 3] = Cntsubown.ToString();
                                                if (xele3.HasAttributes)
                                                    lstSubOwnerORG[inAddFreCnt, 10] = xele3.Attribute("legalAddressType").Value;
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "CountryCode":
                                                            lstSubOwnerORG[inAddFreCnt, 9] = xele4.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstSubOwnerORG[inAddFreCnt, 11] = xele4.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (XElement xele5 in xele4.Elements())
                                                            {
                                                                switch (xele5.Name.LocalName)
                                                                {
                                                                    case "Street":
                                                                        lstSubOwnerORG[inAddFreCnt, 12] = xele5.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstSubOwnerORG[inAddFreCnt, 13] = xele5.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstSubOwnerORG[inAddFreCnt, 14] = xele5.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstSubOwnerORG[inAddFreCnt, 15] = xele5.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstSubOwnerORG[inAddFreCnt, 16] = xele5.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstSubOwnerORG[inAddFreCnt, 17] = xele5.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstSubOwnerORG[inAddFreCnt, 18] = xele5.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstSubOwnerORG[inAddFreCnt, 19] = xele5.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstSubOwnerORG[inAddFreCnt, 20] = xele5.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                inAddFreCnt++;
                                                break;
                                        }
                                    }
                                    break;
                            }
                            // Advances after each child of a SubstantialOwner, so the next owner
                            // gets the next number.
                            Cntsubown++;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Appends rows for individual substantial owners of one account report. Column 3 holds the
        /// owner number, names use columns 7 to 19, addresses columns 20 to 31, nationality column
        /// 32 and birth info columns 33 to 37. Each kind of field keeps its own counter from the
        /// first free row, so owners with one of each field take one row apiece.
        /// </summary>
        private static void AccSubOwnerIND(string[,] lstSubOwnerIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {

            int ind = 0;
            int inNameCnt = 0, inBdayCnt = 0, Inaddcn = 0, incntry = 0, ResCountry = 0, TINCnt = 0, NameCnt = 0, AddressFreeCnt = 0, nameTypCnt = 0, issBycnt = 0, addTypCnt = 0;
            // The marked-row count is the first free row. Each owner then starts every counter
            // below the rows of the owners before it.
            int lstrowcnt = Enumerable.Count(Enumerable.Range(0, lstSubOwnerIND.GetLength(0)), i => lstSubOwnerIND[i, 0] != null);
            ind = lstrowcnt;
            NameCnt = lstrowcnt;
            inNameCnt = lstrowcnt;
            inBdayCnt = lstrowcnt;
            ResCountry = lstrowcnt;
            TINCnt = lstrowcnt;
            AddressFreeCnt = lstrowcnt;
            nameTypCnt = lstrowcnt;
            issBycnt = lstrowcnt;
            incntry = lstrowcnt;
            Inaddcn = lstrowcnt;
            // Suborw numbers owners from 1 within this account report and advances for every
            // SubstantialOwner child, of either kind.
            int Suborw = 1;
            RGCnt++;
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    // Only Individual children of SubstantialOwner are read here; organisation
                    // owners are handled by AccSubOwnerORG.
                    case "SubstantialOwner":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "Individual":
                                    lstrowcnt = new[] { incntry, TINCnt, NameCnt, Inaddcn, ind, inBdayCnt }.Max();
                                    incntry = TINCnt = issBycnt = NameCnt = Inaddcn = ind = inBdayCnt = lstrowcnt;
                                    foreach (XElement xele3 in xele2.Elements())
                                    {
                                        switch (xele3.Name.LocalName)
                                        {
                                            case "ResCountryCode":
                                                lstSubOwnerIND[incntry, 0] = "1";
                                                lstSubOwnerIND[incntry, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[incntry, 2] = (RGARCnt).ToString();
                                                lstSubOwnerIND[incntry, 3] = Suborw.ToString();
                                                lstSubOwnerIND[incntry, 4] = xele3.Value;
                                                incntry++;
                                                break;
                                            case "TIN":
                                                lstSubOwnerIND[TINCnt, 0] = "1";
                                                lstSubOwnerIND[TINCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[TINCnt, 2] = (RGARCnt).ToString();
                                                lstSubOwnerIND[TINCnt, 3] = Suborw.ToString();
                                                lstSubOwnerIND[TINCnt, 5] = xele3.Value;
                                                TINCnt++;
                                                if (xele3.HasAttributes)
                                                    lstSubOwnerIND[issBycnt, 6] = xele3.Attribute("issuedBy").Value;
                                                issBycnt++;
                                                break;
                                            // The Name branch fills one row: nameType in column 9,
                                            // titles in columns 7 and 8, then the name parts and
                                            // their xnlNameType attributes in columns 10 to 19.
                                            case "Name":
                                                lstSubOwnerIND[NameCnt, 0] = "1";
                                                lstSubOwnerIND[NameCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[NameCnt, 2] = (RGARCnt).ToString();
                                                lstSubOwnerIND[NameCnt, 3] = Suborw.ToString();
                                                if (xele3.HasAttributes)
                                                    lstSubOwnerIND[NameCnt, 9] = xele3.Attribute("nameType").Value;
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "PrecedingTitle":
                                                            lstSubOwnerIND[NameCnt, 7] = xele4.Value;
                                                            break;
                                                        case "Title":
                                                            lstSubOwnerIND[NameCnt, 8] = xele4.Value;
                                                            break;
                                                        case "FirstName":
                                                            lstSubOwnerIND[NameCnt, 11] = xele4.Value;
                                                            if (xele4.HasAttributes)
                                                                lstSubOwnerIND[NameCnt, 10] = xele4.Attribute("xnlNameType").Value;
                                                            break;
                                                        case "MiddleName":
                                                            lstSubOwnerIND[NameCnt, 13] = xele4.Value;
                                                            if (xele4.HasAttributes)
                                                                lstSubOwnerIND[NameCnt, 12] = xele4.Attribute("xnlNameType").Value;
                                                            break;
                                                        case "NamePrefix":
                                                            lstSubOwnerIND[NameCnt, 14] = xele4.Value;
                                                            break;
                                                        case "LastName":
                                                            lstSubOwnerIND[NameCnt, 16] = xele4.Value;
                                                            if (xele4.HasAttributes)
                                                                lstSubOwnerIND[NameCnt, 15] = xele4.Attribute("xnlNameType").Value;
                                                            break;
                                                        case "GenerationIdentifier":
                                                            lstSubOwnerIND[NameCnt, 17] = xele4.Value;
                                                            break;
                                                        case "Suffix":
                                                            lstSubOwnerIND[NameCnt, 18] = xele4.Value;
                                                            break;
                                                        case "GeneralSuffix":
                                                            lstSubOwnerIND[NameCnt, 19] = xele4.Value;
                                                            break;
                                                    }
                                                }
                                                NameCnt++;


                                                break;
                                            // Each Address takes one row with its country code in
                                            // column 20, legalAddressType in column 21, free text
                                            // in column 22 and the fixed parts in columns 23 to
                                            // 31.
                                            case "Address":
                                                lstSubOwnerIND[Inaddcn, 0] = "1";
                                                lstSubOwnerIND[Inaddcn, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[Inaddcn, 2] = (RGARCnt).ToString();
                                                lstSubOwnerIND[Inaddcn, 3] = Suborw.ToString();
                                                if (xele3.HasAttributes)
                                                    lstSubOwnerIND[Inaddcn, 21] = xele3.Attribute("legalAddressType").Value;
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "CountryCode":
                                                            lstSubOwnerIND[Inaddcn, 20] = xele4.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstSubOwnerIND[Inaddcn, 22] = xele4.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (XElement xele5 in xele4.Elements())
                                                            {
                                                                switch (xele5.Name.LocalName)
                                                                {
                                                                    case "Street":
                                                                        lstSubOwnerIND[Inaddcn, 23] = xele5.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstSubOwnerIND[Inaddcn, 24] = xele5.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstSubOwnerIND[Inaddcn, 25] = xele5.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstSubOwnerIND[Inaddcn, 26] = xele5.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstSubOwnerIND[Inaddcn, 27] = xele5.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstSubOwnerIND[Inaddcn, 28] = xele5.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstSubOwnerIND[Inaddcn, 29] = xele5.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstSubOwnerIND[Inaddcn, 30] = xele5.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstSubOwnerIND[Inaddcn, 31] = xele5.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                Inaddcn++;


                                                break;
                                            // Each Nationality uses its own next row and fills
                                            // column 32, tagged with the owner number.
                                            case "Nationality":
                                                lstSubOwnerIND[ind, 0] = "1";
                                                lstSubOwnerIND[ind, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[ind, 2] = (RGARCnt).ToString();
                                                lstSubOwnerIND[ind, 3] = Suborw.ToString();
                                                lstSubOwnerIND[ind, 32] = xele3.Value;
                                                ind++;
                                                break;
                                            // BirthInfo fills columns 33 to 37: the date, city,
                                            // city subentity, then country code and former country
                                            // name from CountryInfo.
                                            case "BirthInfo":
                                                lstSubOwnerIND[inBdayCnt, 0] = "1";
                                                lstSubOwnerIND[inBdayCnt, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[inBdayCnt, 2] = (RGARCnt).ToString();
                                                foreach (XElement xele4 in xele3.Elements())
                                                {
                                                    switch (xele4.Name.LocalName)
                                                    {
                                                        case "BirthDate":

                                                            lstSubOwnerIND[inBdayCnt, 33] = xele4.Value;
                                                            break;
                                                        case "City":
                                                            lstSubOwnerIND[inBdayCnt, 34] = xele4.Value;
                                                            break;
                                                        case "CitySubentity":
                                                            lstSubOwnerIND[inBdayCnt, 35] = xele4.Value;
                                                            break;
                                                        case "CountryInfo":
                                                            foreach (XElement xele5 in xele4.Elements())
                                                            {
                                                                switch (xele5.Name.LocalName)
                                                                {
                                                                    case "CountryCode":
                                                                        lstSubOwnerIND[inBdayCnt, 36] = xele5.Value;
                                                                        break;
                                                                    case "FormerCountryName":
                                                                        lstSubOwnerIND[inBdayCnt, 37] = xele5.Value;
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                inBdayCnt++;


                                                break;


                                        }
                                    }
                                    break;
                            }
                            // Advances once per SubstantialOwner child, so owner numbers rise in
                            // document order within the account.
                            Suborw++;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Fills exactly one row, RGARCntlst, for the account. Unlike the holder parsers, it does
        /// not scan for a free row: the caller's document-wide account counter chooses it. For
        /// example, the third AccountReport in the file lands on buffer row 2, which is sheet row
        /// 8. Columns 0 to 2 carry the marker, the 1-based group number and the account's position
        /// within its group.
        /// </summary>
        private static void AccReport(string[,] lstAR, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    case "DocSpec":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "DocTypeIndic":
                                    // The marker, group and account position are set only when the
                                    // DocSpec has a DocTypeIndic. The remaining DocSpec ids fill
                                    // columns 4 to 6.
                                    lstAR[RGARCntlst, 0] = "1";
                                    lstAR[RGARCntlst, 1] = (RGCnt + 1).ToString();
                                    lstAR[RGARCntlst, 2] = (RGARCnt).ToString();
                                    lstAR[RGARCntlst, 3] = xele2.Value;
                                    break;
                                case "DocRefId":
                                    lstAR[RGARCntlst, 4] = xele2.Value;
                                    break;
                                case "CorrMessageRefId":
                                    lstAR[RGARCntlst, 5] = xele2.Value;
                                    break;
                                case "CorrDocRefId":
                                    lstAR[RGARCntlst, 6] = xele2.Value;
                                    break;

                            }
                        }
                        break;
                    // Balance in column 7 and currCode in column 8. If the balance has any
                    // attribute, currCode must be among them, or reading it throws.
                    case "AccountBalance":
                        lstAR[RGARCntlst, 7] = xele1.Value;
                        if (xele1.HasAttributes)
                        {
                            lstAR[RGARCntlst, 8] = xele1.Attribute("currCode").Value;
                        }
                        break;
                    case "AccountNumber":
                        lstAR[RGARCntlst, 9] = xele1.Value;
                        if (xele1.HasAttributes)
                        {
                            // AcctNumberType is the only attribute read from AccountNumber, stored
                            // in column 10 beside the number.
                            lstAR[RGARCntlst, 10] = xele1.Attribute("AcctNumberType").Value;
                        }
                        break;
                    case "AccountClosed":
                        lstAR[RGARCntlst, 11] = xele1.Value;
                        break;
                    // Only AcctHolderType is taken from AccountHolder here, into column 12. The
                    // holder's own details are handled by the holder parsers.
                    case "AccountHolder":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "AcctHolderType":
                                    lstAR[RGARCntlst, 12] = xele2.Value;
                                    break;
                            }
                        }
                        break;
                    // The CARRef pool-report references, GIIN, message id and document id, fill
                    // columns 13 to 15.
                    case "CARRef":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "PoolReportReportingFIGIIN":
                                    lstAR[RGARCntlst, 13] = xele2.Value;
                                    break;
                                case "PoolReportMessageRefId":
                                    lstAR[RGARCntlst, 14] = xele2.Value;
                                    break;
                                case "PoolReportDocRefId":
                                    lstAR[RGARCntlst, 15] = xele2.Value;
                                    break;
                            }
                        }
                        break;
                    case "AdditionalData":
                        // AdditionalData is read two levels down, through whatever item elements
                        // it holds. When there are several items, the last ItemName and
                        // ItemContent remain, because each overwrites the same two cells.
                        foreach (XElement xele2 in xele1.Elements().Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                case "ItemName":
                                    lstAR[RGARCntlst, 16] = xele2.Value;
                                    break;
                                case "ItemContent":
                                    lstAR[RGARCntlst, 17] = xele2.Value;
                                    break;
                            }
                        }
                        break;
                }
            }
        }
        private static void AccReport_Old(string[,] lstARO,string[,] lstSOW,string[,] lstIND, XElement xele)
        {
            bool bchk = ((xele.Elements().Where(ff => ff.Name.LocalName == "AccountHolder")).Elements().Where(xx => xx.Name.LocalName == "Organisation")).Any();
            bool bchk1 = ((xele.Elements().Where(ff => ff.Name.LocalName == "AccountHolder")).Elements().Where(xx => xx.Name.LocalName == "Individual")).Any();
            if (bchk)
            {
                foreach (XElement xele1 in xele.Elements())
                {
                    switch (xele1.Name.LocalName)
                    {
                        case "AccountHolder":
                            foreach (XElement xele2 in xele1.Elements())
                            {
                                switch (xele2.Name.LocalName)
                                {
                                    case "Organisation":
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "ResCountryCode":
                                                    lstARO[iARACHO, 10] = xele3.Value;
                                                    break;
                                                case "TIN":
                                                    lstARO[iARACHO, 11] = xele3.Value;
                                                    if (xele3.HasAttributes)
                                                        lstARO[iARACHO, 12] = xele3.Attribute("issuedBy").Value;
                                                    break;
                                                case "Name":
                                                    lstARO[iARACHO, 14] = xele3.Value;
                                                    if (xele3.HasAttributes)
                                                        lstARO[iARACHO, 13] = xele3.Attribute("nameType").Value;
                                                    break;
                                                case "Address":
                                                    foreach (XElement xele4 in xele3.Elements())
                                                    {
                                                        switch (xele4.Name.LocalName)
                                                        {
                                                            case "CountryCode":
                                                                lstARO[iARACHO, 15] = xele4.Value;
                                                                break;
                                                            case "AddressFree":
                                                                lstARO[iARACHO, 16] = xele4.Value;
                                                                break;
                                                            case "AddressFix":
                                                                foreach (XElement xele5 in xele4.Elements())
                                                                {
                                                                    switch (xele5.Name.LocalName)
                                                                    {
                                                                        case "Street":
                                                                            lstARO[iARACHO, 17] = xele5.Value;
                                                                            break;
                                                                        case "BuildingIdentifier":
                                                                            lstARO[iARACHO, 18] = xele5.Value;
                                                                            break;
                                                                        case "SuiteIdentifier":
                                                                            lstARO[iARACHO, 19] = xele5.Value;
                                                                            break;
                                                                        case "FloorIdentifier":
                                                                            lstARO[iARACHO, 20] = xele5.Value;
                                                                            break;
                                                                        case "DistrictName":
                                                                            lstARO[iARACHO, 21] = xele5.Value;
                                                                            break;
                                                                        case "POB":
                                                                            lstARO[iARACHO, 22] = xele5.Value;
                                                                            break;
                                                                        case "PostCode":
                                                                            lstARO[iARACHO, 23] = xele5.Value;
                                                                            break;
                                                                        case "City":
                                                                            lstARO[iARACHO, 24] = xele5.Value;
                                                                            break;
                                                                        case "CountrySubentity":
                                                                            lstARO[iARACHO, 25] = xele5.Value;
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case "Individual":
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "ResCountryCode":
                                                    lstIND[iARACHO, 10] = xele3.Value;
                                                    break;
                                                case "TIN":
                                                    lstIND[iARACHO, 11] = xele3.Value;
                                                    if (xele3.HasAttributes)
                                                        lstIND[iARACHO, 12] = xele3.Attribute("issuedBy").Value;
                                                    break;
                                                case "Name":
                                                    foreach (XElement xele4 in xele3.Elements())
                                                    {
                                                        switch (xele4.Name.LocalName)
                                                        {
                                                            case "PrecedingTitle":
                                                                lstIND[iARACHO, 13] = xele4.Value;
                                                                break;
                                                            case "Title":
                                                                lstIND[iARACHO, 14] = xele4.Value;
                                                                break;
                                                            case "FirstName":
                                                                lstIND[iARACHO, 16] = xele4.Value;
                                                                break;
                                                            case "MiddleName":
                                                                lstIND[iARACHO, 18] = xele4.Value;
                                                                break;
                                                            case "LastName":
                                                                lstIND[iARACHO, 21] = xele4.Value;
                                                                break;
                                                            case "GenerationIdentifier":
                                                                lstIND[iARACHO, 22] = xele4.Value;
                                                                break;
                                                            case "Suffix":
                                                                lstIND[iARACHO, 23] = xele4.Value;
                                                                break;
                                                            case "GeneralSuffix":
                                                                lstIND[iARACHO, 24] = xele4.Value;
                                                                break;
                                                        }
                                                    }
                                                    break;
                                                case "Address":
                                                    foreach (XElement xele4 in xele3.Elements())
                                                    {
                                                        switch (xele4.Name.LocalName)
                                                        {
                                                            case "CountryCode":
                                                                lstIND[iARACHO, 25] = xele4.Value;
                                                                break;
                                                            case "AddressFree":
                                                                lstIND[iARACHO, 26] = xele4.Value;
                                                                break;
                                                            case "AddressFix":
                                                                foreach (XElement xele5 in xele4.Elements())
                                                                {
                                                                    switch (xele5.Name.LocalName)
                                                                    {
                                                                        case "Street":
                                                                            lstIND[iARACHO, 27] = xele5.Value;
                                                                            break;
                                                                        case "BuildingIdentifier":
                                                                            lstIND[iARACHO, 28] = xele5.Value;
                                                                            break;
                                                                        case "SuiteIdentifier":
                                                                            lstIND[iARACHO, 29] = xele5.Value;
                                                                            break;
                                                                        case "FloorIdentifier":
                                                                            lstIND[iARACHO, 30] = xele5.Value;
                                                                            break;
                                                                        case "DistrictName":
                                                                            lstIND[iARACHO, 31] = xele5.Value;
                                                                            break;
                                                                        case "POB":
                                                                            lstIND[iARACHO, 32] = xele5.Value;
                                                                            break;
                                                                        case "PostCode":
                                                                            lstIND[iARACHO, 33] = xele5.Value;
                                                                            break;
                                                                        case "City":
                                                                            lstIND[iARACHO, 34] = xele5.Value;
                                                                            break;
                                                                        case "CountrySubentity":
                                                                            lstIND[iARACHO, 35] = xele5.Value;
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    break;
                                                case "Nationality":
                                                    lstIND[iARACHO, 36] = xele3.Value;
                                                    break;
                                                case "BirthInfo":
                                                    foreach (XElement xele4 in xele3.Elements())
                                                    {
                                                        switch (xele4.Name.LocalName)
                                                        {
                                                            case "BirthDate":
                                                                lstIND[iARACHO, 37] = xele4.Value;
                                                                break;
                                                            case "City":
                                                                lstIND[iARACHO, 38] = xele4.Value;
                                                                break;
                                                            case "CitySubentity":
                                                                lstIND[iARACHO, 39] = xele4.Value;
                                                                break;
                                                            case "CountryInfo":
                                                                foreach (XElement xele5 in xele4.Elements())
                                                                {
                                                                    switch (xele5.Name.LocalName)
                                                                    {
                                                                        case "CountryCode":
                                                                            lstIND[iARACHO, 40] = xele5.Value;
                                                                            break;
                                                                        case "FormerCountryName":
                                                                            lstIND[iARACHO, 41] = xele5.Value;
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        case "SubstantialOwner":
                            foreach (XElement xele2 in xele1.Elements())
                            {

                                switch (xele2.Name.LocalName)
                                {
                                    case "ResCountryCode":
                                        lstSOW[iARSOW, 5] = xele2.Value;
                                        break;
                                    case "TIN":
                                        lstSOW[iARSOW, 6] = xele2.Value;
                                        break;
                                    case "Name":
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "PrecedingTitle":
                                                    lstSOW[iARSOW, 7] = xele3.Value;
                                                    break;
                                                case "Title":
                                                    lstSOW[iARSOW, 8] = xele3.Value;
                                                    break;
                                                case "FirstName":
                                                    lstSOW[iARSOW, 10] = xele3.Value;
                                                    if (xele3.HasAttributes)
                                                        lstSOW[iARSOW, 9] = xele3.Attribute("xnlNameType").Value;
                                                    break;
                                                case "MiddleName":
                                                    lstSOW[iARSOW, 12] = xele3.Value;
                                                    if (xele3.HasAttributes)
                                                        lstSOW[iARSOW, 11] = xele3.Attribute("xnlNameType").Value;
                                                    break;
                                                case "NamePrefix":
                                                    lstSOW[iARSOW, 13] = xele3.Value;
                                                    break;
                                                case "LastName":
                                                    lstSOW[iARSOW, 15] = xele3.Value;
                                                    if (xele3.HasAttributes)
                                                        lstSOW[iARSOW, 14] = xele3.Attribute("xnlNameType").Value;
                                                    break;
                                                case "GenerationIdentifier":
                                                    lstSOW[iARSOW, 16] = xele3.Value;
                                                    break;
                                                case "Suffix":
                                                    lstSOW[iARSOW, 17] = xele3.Value;
                                                    break;
                                                case "GeneralSuffix":
                                                    lstSOW[iARSOW, 18] = xele3.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "Address":
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "CountryCode":
                                                    lstSOW[iARSOW, 19] = xele3.Value;
                                                    break;
                                                case "AddressFree":
                                                    lstSOW[iARSOW, 20] = xele3.Value;
                                                    break;
                                                case "AddressFix":
                                                    foreach (XElement xele4 in xele3.Elements())
                                                    {
                                                        switch (xele4.Name.LocalName)
                                                        {
                                                            case "Street":
                                                                lstSOW[iARSOW, 21] = xele4.Value;
                                                                break;
                                                            case "BuildingIdentifier":
                                                                lstSOW[iARSOW, 22] = xele4.Value;
                                                                break;
                                                            case "SuiteIdentifier":
                                                                lstSOW[iARSOW, 23] = xele4.Value;
                                                                break;
                                                            case "FloorIdentifier":
                                                                lstSOW[iARSOW, 24] = xele4.Value;
                                                                break;
                                                            case "DistrictName":
                                                                lstSOW[iARSOW, 25] = xele4.Value;
                                                                break;
                                                            case "POB":
                                                                lstSOW[iARSOW, 26] = xele4.Value;
                                                                break;
                                                            case "PostCode":
                                                                lstSOW[iARSOW, 27] = xele4.Value;
                                                                break;
                                                            case "City":
                                                                lstSOW[iARSOW, 28] = xele4.Value;
                                                                break;
                                                            case "CountrySubentity":
                                                                lstSOW[iARSOW, 29] = xele4.Value;
                                                                break;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case "Nationality":
                                        lstSOW[iARSOW, 30] = xele2.Value;
                                        break;
                                    case "BirthInfo":
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            switch (xele3.Name.LocalName)
                                            {
                                                case "BirthDate":
                                                    lstSOW[iARSOW, 31] = xele3.Value;
                                                    break;
                                                case "City":
                                                    lstSOW[iARSOW, 32] = xele3.Value;
                                                    break;
                                                case "CitySubentity":
                                                    lstSOW[iARSOW, 33] = xele3.Value;
                                                    break;
                                                case "CountryInfo":
                                                    foreach (XElement xele4 in xele3.Elements())
                                                    {
                                                        switch (xele4.Name.LocalName)
                                                        {
                                                            case "CountryCode":
                                                                lstSOW[iARSOW, 34] = xele4.Value;
                                                                break;
                                                            case "FormerCountryName":
                                                                lstSOW[iARSOW, 35] = xele4.Value;
                                                                break;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            iARSOW++;
                            break;
                    }
                }
                iARACHO++;
            }
            else
            {
                if (bchk1)
                {
                    foreach (XElement xele1 in xele.Elements())
                    {
                        switch (xele1.Name.LocalName)
                        {
                            case "DocSpec":
                                foreach (XElement xele2 in xele1.Elements())
                                {
                                    switch (xele2.Name.LocalName)
                                    {
                                        case "DocTypeIndic":
                                            lstIND[iARAHI, 0] = xele2.Value;
                                            lstSOW[iARSOW, 0] = xele2.Value;
                                            break;
                                        case "DocRefId":
                                            lstIND[iARAHI, 1] = xele2.Value;
                                            lstSOW[iARSOW, 1] = xele2.Value;
                                            break;
                                        case "CorrMessageRefId":
                                            lstIND[iARAHI, 2] = xele2.Value;
                                            lstSOW[iARSOW, 2] = xele2.Value;
                                            break;
                                        case "CorrDocRefId":
                                            lstIND[iARAHI, 3] = xele2.Value;
                                            lstSOW[iARSOW, 3] = xele2.Value;
                                            break;
                                    }
                                }
                                break;
                            case "AccountNumber":
                                lstIND[iARAHI, 4] = xele1.Value;
                                lstSOW[iARSOW, 4] = xele1.Value;
                                break;
                            case "AccountHolder":
                                foreach (XElement xele2 in xele1.Elements())
                                {
                                    switch (xele2.Name.LocalName)
                                    {
                                        case "Organisation":
                                            foreach (XElement xele3 in xele2.Elements())
                                            {
                                                switch (xele3.Name.LocalName)
                                                {
                                                    case "ResCountryCode":
                                                        lstIND[iARAHI, 10] = xele3.Value;
                                                        break;
                                                    case "TIN":
                                                        lstIND[iARAHI, 11] = xele3.Value;
                                                        if (xele3.HasAttributes)
                                                            lstIND[iARAHI, 12] = xele3.Attribute("issuedBy").Value;
                                                        break;
                                                    case "Name":
                                                        lstIND[iARAHI, 14] = xele3.Value;
                                                        if (xele3.HasAttributes)
                                                            lstIND[iARAHI, 13] = xele3.Attribute("nameType").Value;
                                                        break;
                                                    case "Address":
                                                        foreach (XElement xele4 in xele3.Elements())
                                                        {
                                                            switch (xele4.Name.LocalName)
                                                            {
                                                                case "CountryCode":
                                                                    lstIND[iARAHI, 15] = xele4.Value;
                                                                    break;
                                                                case "AddressFree":
                                                                    lstIND[iARAHI, 16] = xele4.Value;
                                                                    break;
                                                                case "AddressFix":
                                                                    foreach (XElement xele5 in xele4.Elements())
                                                                    {
                                                                        switch (xele5.Name.LocalName)
                                                                        {
                                                                            case "Street":
                                                                                lstIND[iARAHI, 17] = xele5.Value;
                                                                                break;
                                                                            case "BuildingIdentifier":
                                                                                lstIND[iARAHI, 18] = xele5.Value;
                                                                                break;
                                                                            case "SuiteIdentifier":
                                                                                lstIND[iARAHI, 19] = xele5.Value;
                                                                                break;
                                                                            case "FloorIdentifier":
                                                                                lstIND[iARAHI, 20] = xele5.Value;
                                                                                break;
                                                                            case "DistrictName":
                                                                                lstIND[iARAHI, 21] = xele5.Value;
                                                                                break;
                                                                            case "POB":
                                                                                lstIND[iARAHI, 22] = xele5.Value;
                                                                                break;
                                                                            case "PostCode":
                                                                                lstIND[iARAHI, 23] = xele5.Value;
                                                                                break;
                                                                            case "City":
                                                                                lstIND[iARAHI, 24] = xele5.Value;
                                                                                break;
                                                                            case "CountrySubentity":
                                                                                lstIND[iARAHI, 25] = xele5.Value;
                                                                                break;
                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                            break;
                                        case "Individual":
                                            foreach (XElement xele3 in xele2.Elements())
                                            {
                                                switch (xele3.Name.LocalName)
                                                {
                                                    case "ResCountryCode":
                                                        lstIND[iARAHI, 10] = xele3.Value;
                                                        break;
                                                    case "TIN":
                                                        lstIND[iARAHI, 11] = xele3.Value;
                                                        if (xele3.HasAttributes)
                                                            lstIND[iARAHI, 12] = xele3.Attribute("issuedBy").Value;
                                                        break;
                                                    case "Name":
                                                        foreach (XElement xele4 in xele3.Elements())
                                                        {
                                                            switch (xele4.Name.LocalName)
                                                            {
                                                                case "PrecedingTitle":
                                                                    lstIND[iARAHI, 13] = xele4.Value;
                                                                    break;
                                                                case "Title":
                                                                    lstIND[iARAHI, 14] = xele4.Value;
                                                                    break;
                                                                case "FirstName":
                                                                    lstIND[iARAHI, 16] = xele4.Value;
                                                                    if (xele4.HasAttributes)
                                                                        lstIND[iARAHI, 15] = xele4.Attribute("xnlNameType").Value;
                                                                    break;
                                                                case "MiddleName":
                                                                    lstIND[iARAHI, 18] = xele4.Value;
                                                                    if (xele4.HasAttributes)
                                                                        lstIND[iARAHI, 17] = xele4.Attribute("xnlNameType").Value;
                                                                    break;
                                                                case "NamePrefix":
                                                                    lstIND[iARAHI, 19] = xele4.Value;
                                                                    break;
                                                                case "LastName":
                                                                    lstIND[iARAHI, 21] = xele4.Value;
                                                                    if (xele4.HasAttributes)
                                                                        lstIND[iARAHI, 20] = xele4.Attribute("xnlNameType").Value;
                                                                    break;
                                                                case "GenerationIdentifier":
                                                                    lstIND[iARAHI, 22] = xele4.Value;
                                                                    break;
                                                                case "Suffix":
                                                                    lstIND[iARAHI, 23] = xele4.Value;
                                                                    break;
                                                                case "GeneralSuffix":
                                                                    lstIND[iARAHI, 24] = xele4.Value;
                                                                    break;
                                                            }
                                                        }
                                                        break;
                                                    case "Address":
                                                        foreach (XElement xele4 in xele3.Elements())
                                                        {
                                                            switch (xele4.Name.LocalName)
                                                            {
                                                                case "CountryCode":
                                                                    lstIND[iARAHI, 25] = xele4.Value;
                                                                    break;
                                                                case "AddressFree":
                                                                    lstIND[iARAHI, 26] = xele4.Value;
                                                                    break;
                                                                case "AddressFix":
                                                                    foreach (XElement xele5 in xele4.Elements())
                                                                    {
                                                                        switch (xele5.Name.LocalName)
                                                                        {
                                                                            case "Street":
                                                                                lstIND[iARAHI, 27] = xele5.Value;
                                                                                break;
                                                                            case "BuildingIdentifier":
                                                                                lstIND[iARAHI, 28] = xele5.Value;
                                                                                break;
                                                                            case "SuiteIdentifier":
                                                                                lstIND[iARAHI, 29] = xele5.Value;
                                                                                break;
                                                                            case "FloorIdentifier":
                                                                                lstIND[iARAHI, 30] = xele5.Value;
                                                                                break;
                                                                            case "DistrictName":
                                                                                lstIND[iARAHI, 31] = xele5.Value;
                                                                                break;
                                                                            case "POB":
                                                                                lstIND[iARAHI, 32] = xele5.Value;
                                                                                break;
                                                                            case "PostCode":
                                                                                lstIND[iARAHI, 33] = xele5.Value;
                                                                                break;
                                                                            case "City":
                                                                                lstIND[iARAHI, 34] = xele5.Value;
                                                                                break;
                                                                            case "CountrySubentity":
                                                                                lstIND[iARAHI, 35] = xele5.Value;
                                                                                break;
                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        break;
                                                    case "Nationality":
                                                        lstIND[iARAHI, 36] = xele3.Value;
                                                        break;
                                                    case "BirthInfo":
                                                        foreach (XElement xele4 in xele3.Elements())
                                                        {
                                                            switch (xele4.Name.LocalName)
                                                            {
                                                                case "BirthDate":
                                                                    lstIND[iARAHI, 37] = xele4.Value;
                                                                    break;
                                                                case "City":
                                                                    lstIND[iARAHI, 38] = xele4.Value;
                                                                    break;
                                                                case "CitySubentity":
                                                                    lstIND[iARAHI, 39] = xele4.Value;
                                                                    break;
                                                                case "CountryInfo":
                                                                    foreach (XElement xele5 in xele4.Elements())
                                                                    {
                                                                        switch (xele5.Name.LocalName)
                                                                        {
                                                                            case "CountryCode":
                                                                                lstIND[iARAHI, 40] = xele5.Value;
                                                                                break;
                                                                            case "FormerCountryName":
                                                                                lstIND[iARAHI, 41] = xele5.Value;
                                                                                break;
                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                            break;
                                        case "AcctHolderType":
                                            lstIND[iARAHI, 26] = xele2.Value;
                                            break;
                                    }
                                }
                                break;
                            case "AccountBalance":
                                lstIND[iARAHI, 5] = xele1.Value;
                                if (xele1.HasAttributes)
                                {
                                    lstIND[iARAHI, 6] = xele1.Attribute("currCode").Value;
                                }
                                break;
                            case "Payment":
                                foreach (XElement xele2 in xele1.Elements())
                                {
                                    switch (xele2.Name.LocalName)
                                    {

                                        case "Type":
                                            lstIND[iARAHI, 9] = xele2.Value;
                                            break;
                                        case "PaymentAmnt":
                                            lstIND[iARAHI, 7] = xele2.Value;
                                            if (xele2.HasAttributes)
                                            {
                                                lstIND[iARAHI, 8] = xele2.Attribute("currCode").Value;
                                            }
                                            break;
                                    }
                                }
                                break;
                            case "SubstantialOwner":
                                foreach (XElement xele2 in xele1.Elements())
                                {

                                    switch (xele2.Name.LocalName)
                                    {
                                        case "ResCountryCode":
                                            lstSOW[iARSOW, 5] = xele2.Value;
                                            break;
                                        case "TIN":
                                            lstSOW[iARSOW, 6] = xele2.Value;
                                            break;
                                        case "Name":
                                            foreach (XElement xele3 in xele2.Elements())
                                            {
                                                switch (xele3.Name.LocalName)
                                                {
                                                    case "PrecedingTitle":
                                                        lstSOW[iARSOW, 7] = xele3.Value;
                                                        break;
                                                    case "Title":
                                                        lstSOW[iARSOW, 8] = xele3.Value;
                                                        break;
                                                    case "FirstName":
                                                        lstSOW[iARSOW, 10] = xele3.Value;
                                                        if (xele3.HasAttributes)
                                                            lstSOW[iARSOW, 9] = xele3.Attribute("xnlNameType").Value;
                                                        break;
                                                    case "MiddleName":
                                                        lstSOW[iARSOW, 12] = xele3.Value;
                                                        if (xele3.HasAttributes)
                                                            lstSOW[iARSOW, 11] = xele3.Attribute("xnlNameType").Value;
                                                        break;
                                                    case "NamePrefix":
                                                        lstSOW[iARSOW, 13] = xele3.Value;
                                                        break;
                                                    case "LastName":
                                                        lstSOW[iARSOW, 15] = xele3.Value;
                                                        if (xele3.HasAttributes)
                                                            lstSOW[iARSOW, 14] = xele3.Attribute("xnlNameType").Value;
                                                        break;
                                                    case "GenerationIdentifier":
                                                        lstSOW[iARSOW, 16] = xele3.Value;
                                                        break;
                                                    case "Suffix":
                                                        lstSOW[iARSOW, 17] = xele3.Value;
                                                        break;
                                                    case "GeneralSuffix":
                                                        lstSOW[iARSOW, 18] = xele3.Value;
                                                        break;
                                                }
                                            }
                                            break;
                                        case "Address":
                                            foreach (XElement xele3 in xele2.Elements())
                                            {
                                                switch (xele3.Name.LocalName)
                                                {
                                                    case "CountryCode":
                                                        lstSOW[iARSOW, 19] = xele3.Value;
                                                        break;
                                                    case "AddressFree":
                                                        lstSOW[iARSOW, 20] = xele3.Value;
                                                        break;
                                                    case "AddressFix":
                                                        foreach (XElement xele4 in xele3.Elements())
                                                        {
                                                            switch (xele4.Name.LocalName)
                                                            {
                                                                case "Street":
                                                                    lstSOW[iARSOW, 21] = xele4.Value;
                                                                    break;
                                                                case "BuildingIdentifier":
                                                                    lstSOW[iARSOW, 22] = xele4.Value;
                                                                    break;
                                                                case "SuiteIdentifier":
                                                                    lstSOW[iARSOW, 23] = xele4.Value;
                                                                    break;
                                                                case "FloorIdentifier":
                                                                    lstSOW[iARSOW, 24] = xele4.Value;
                                                                    break;
                                                                case "DistrictName":
                                                                    lstSOW[iARSOW, 25] = xele4.Value;
                                                                    break;
                                                                case "POB":
                                                                    lstSOW[iARSOW, 26] = xele4.Value;
                                                                    break;
                                                                case "PostCode":
                                                                    lstSOW[iARSOW, 27] = xele4.Value;
                                                                    break;
                                                                case "City":
                                                                    lstSOW[iARSOW, 28] = xele4.Value;
                                                                    break;
                                                                case "CountrySubentity":
                                                                    lstSOW[iARSOW, 29] = xele4.Value;
                                                                    break;
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                            break;
                                        case "Nationality":
                                            lstSOW[iARSOW, 30] = xele2.Value;
                                            break;
                                        case "BirthInfo":
                                            foreach (XElement xele3 in xele2.Elements())
                                            {
                                                switch (xele3.Name.LocalName)
                                                {
                                                    case "BirthDate":
                                                        lstSOW[iARSOW, 31] = xele3.Value;
                                                        break;
                                                    case "City":
                                                        lstSOW[iARSOW, 32] = xele3.Value;
                                                        break;
                                                    case "CitySubentity":
                                                        lstSOW[iARSOW, 33] = xele3.Value;
                                                        break;
                                                    case "CountryInfo":
                                                        foreach (XElement xele4 in xele3.Elements())
                                                        {
                                                            switch (xele4.Name.LocalName)
                                                            {
                                                                case "CountryCode":
                                                                    lstSOW[iARSOW, 34] = xele4.Value;
                                                                    break;
                                                                case "FormerCountryName":
                                                                    lstSOW[iARSOW, 35] = xele4.Value;
                                                                    break;
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                            break;
                                    }

                                }
                                iARSOW++;
                                break;

                            default:
                                break;
                        }
                    }
                    iARAHI++;
                }
            }
        }

        /// <summary>
        /// Appends pool report rows after the last marked row. The DocSpec parts, AccountCount,
        /// AccountPoolReportType and PoolBalance each have their own counter, so a pool report with
        /// one of each fills a single row. Every branch writes the marker and group number, so any
        /// row it touches is counted by the next call's scan. For example, with two pool reports
        /// already stored, this one starts at row 2.
        /// </summary>
        private static void PoolReport(string[,] lstPR, XElement xele, int RGCnt)
        {
            // All counters start at the first free row, found by counting marked rows. The buffer
            // is exactly as tall as the number of pool reports, so each report is expected to fill
            // one row.
            int lstrowcnt = Enumerable.Count(Enumerable.Range(0, lstPR.GetLength(0)), i => lstPR[i, 0] != null), lstdoc = lstrowcnt, lstaccnt = lstrowcnt, lstacctyp = lstrowcnt, lstbalanc = lstrowcnt, lstDocrefid = lstrowcnt, lstCorrMRid = lstrowcnt, lstCorDRid = lstrowcnt;
            // After this increment, RGCnt is the 1-based group number written in column 1.
            RGCnt++;
            foreach (XElement xele1 in xele.Elements())
            {
                switch (xele1.Name.LocalName)
                {
                    case "DocSpec":
                        foreach (XElement xele2 in xele1.Elements())
                        {
                            switch (xele2.Name.LocalName)
                            {
                                // Each DocSpec part has its own counter. A missing part leaves its
                                // column empty on the row without shifting later pool reports,
                                // because the next call rescans for the free row.
                                case "DocTypeIndic":
                                    lstPR[lstdoc, 0] = "1";
                                    lstPR[lstdoc, 1] = (RGCnt).ToString();
                                    lstPR[lstdoc, 2] = xele2.Value;
                                    lstdoc++;
                                    break;
                                case "DocRefId":
                                    lstPR[lstDocrefid, 0] = "1";
                                    lstPR[lstDocrefid, 1] = (RGCnt).ToString();
                                    lstPR[lstDocrefid, 3] = xele2.Value;
                                    lstDocrefid++;
                                    break;
                                case "CorrMessageRefId":
                                    lstPR[lstCorrMRid, 0] = "1";
                                    lstPR[lstCorrMRid, 1] = (RGCnt).ToString();
                                    lstPR[lstCorrMRid, 4] = xele2.Value;
                                    lstCorrMRid++;
                                    break;
                                case "CorrDocRefId":
                                    lstPR[lstCorDRid, 0] = "1";
                                    lstPR[lstCorDRid, 1] = (RGCnt).ToString();
                                    lstPR[lstCorDRid, 5] = xele2.Value;
                                    lstCorDRid++;
                                    break;

                            }
                        }
                        break;
                    // AccountCount goes into column 6 of the next account-count row, which is the
                    // report's shared row when it appears once.
                    case "AccountCount":
                        lstPR[lstaccnt, 0] = "1";
                        lstPR[lstaccnt, 1] = (RGCnt).ToString();
                        lstPR[lstaccnt, 6] = xele1.Value;
                        lstaccnt++;
                        break;
                    case "AccountPoolReportType":
                        lstPR[lstacctyp, 0] = "1";
                        lstPR[lstacctyp, 1] = (RGCnt).ToString();
                        lstPR[lstacctyp, 7] = xele1.Value;
                        lstacctyp++;
                        break;
                    // The pool balance goes into column 8 and its currCode attribute into column
                    // 9. An attribute other than currCode on its own would make the read throw.
                    case "PoolBalance":
                        lstPR[lstbalanc, 0] = "1";
                        lstPR[lstbalanc, 1] = (RGCnt).ToString();
                        lstPR[lstbalanc, 8] = xele1.Value;
                        if (xele1.HasAttributes)
                            lstPR[lstbalanc, 9] = xele1.Attribute("currCode").Value;
                        lstbalanc++;
                        break;
                }
            }
        }

        /// <summary>
        /// Ends the Excel process behind eobj. It takes the process id that owns the application's
        /// main window, searches the running processes named Excel for that id and kills the match,
        /// then stops. Other Excel instances are left running, because only the matching id is
        /// killed; if none matches, nothing happens.
        /// </summary>
        public void ExcelKiller(Microsoft.Office.Interop.Excel.ApplicationClass eobj)
        {
            uint id;
            // Hwnd is read through the COM object, so this must be called while eobj is still a
            // live reference.
            GetWindowThreadProcessId(eobj.Application.Hwnd, out id);
            Process[] ProList = Process.GetProcessesByName("Excel");
            foreach (Process pParent in ProList)
            {
                if (pParent.Id == id)
                {
                    // Kill ends the process at once, without letting Excel save or prompt. The
                    // caller has already closed the workbook by this point.
                    pParent.Kill();
                    break;
                }
            }
            foreach (Process pParent in ProList)
                pParent.Dispose();
        }
    }

}
