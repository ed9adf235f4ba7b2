/*
 * Turns a CRS XML file into an Excel workbook by filling a copy of a template through Excel
 * interop. XmlToExcelRendering opens the template, loads and checks the XML, and walks the message
 * header and reporting body, handing each element to a static helper. Some helpers write one sheet
 * region directly. The account-report helpers append rows to large in-memory string grids shared
 * across calls. Three of them find their next free row by counting filled rows in the grid, the
 * other two take a row counter from the caller, so they must run once per AccountReport in
 * document order. After the walk each grid goes to its sheet in one range write, the workbook is
 * saved under the output name, and the Excel process is closed and ended.
 */
using System;
using System.Xml.Linq;
using System.Data;
using System.IO;
using System.Diagnostics;
using MySql.Data.MySqlClient;
using CommonClass;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Collections.Generic;


namespace FATCA_Return
{
    /// <summary>
    /// Instances hold no state that a render reads: every grid and counter lives in
    /// XmlToExcelRendering's locals and reaches the static helpers as arguments, so one render's
    /// rows never carry into another's.
    /// </summary>
    class ClsRenderingCRS
    {
       #region
        /// <summary>
        /// Win32 call that returns the thread owning a window and writes that window's process id
        /// to the out parameter; ExcelKiller uses it to map the Excel main window to its process.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        /// <summary>
        /// Renders the CRS XML at XMLfile into a workbook saved at StrExcelFileOut. The steps run
        /// in a fixed order: open the template, load and count the XML, check the root name, walk
        /// the tree into sheets and grids, write the grids, then save. An exception leaves the
        /// output unsaved and reaches the caller after the finally block has closed Excel. A wrong
        /// root instead shows a message and returns normally.
        /// </summary>
        public void XmlToExcelRendering(string XMLfile, string StrExcelFileOut)
        {
            // Declared outside the try so the finally block can see whatever was created; either
            // stays null if Excel failed to start or the template failed to open, and the cleanup
            // then skips it.
            ApplicationClass EObj = null;
            Workbook Vobj = null;
            try
            {
                // The template path is plain concatenation of the application base folder, the
                // Path app setting and a fixed subpath, so Path must end with a directory
                // separator. A Path of Tpl\ gives the base folder's
                // Tpl\1002\FATCARenderingTemp.xlsx. A missing setting is null, which concatenates
                // as empty.
                String sPath = System.AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + "1002\\FATCARenderingTemp.xlsx";

                // Starts an Excel automation instance; its main window handle is what ExcelKiller
                // later uses to find and end this process.
                EObj = new ApplicationClass();
                // Opens the template for editing, with the positional arguments Workbooks.Open
                // expects. The template itself is never saved in this method: results leave
                // through SaveAs under the output name, and Close runs with SaveChanges false.
                Vobj = EObj.Workbooks.Open(sPath, 0, false, 5, "", "", true, XlPlatform.xlWindows, "\t", false, false, 0, true, null, null);
                // Each sheet is looked up by its exact tab name, so the template must contain all
                // eight names as written. The header, DocSpecs and ReportingFI sheets get direct
                // writes from the helpers during the walk; the other five get the grids at the
                // end.
                Worksheet WsMH = Vobj.Sheets["Message Header"] as Worksheet;
                Worksheet WsFRDOC = Vobj.Sheets["FATCA FI-DocSpecs"] as Worksheet;
                Worksheet WsFRF = Vobj.Sheets["FATCA - ReportingFI"] as Worksheet;
                Worksheet WsAR = Vobj.Sheets["AccountReport"] as Worksheet;
                Worksheet WsARP = Vobj.Sheets["AR_Payment"] as Worksheet;
                Worksheet WsARIND = Vobj.Sheets["AR_AccountHolder - Individual"] as Worksheet;
                Worksheet WsARORG = Vobj.Sheets["AR_AccountHolder- Organisation"] as Worksheet;
                Worksheet WsSubOwnerIND = Vobj.Sheets["AR_ControllingPerson"] as Worksheet;

                // Parses the whole input into memory. A missing file or malformed XML throws here,
                // while Excel is already running, so it is the finally block that closes Excel in
                // that case.
                XDocument xmlDoc = XDocument.Load(XMLfile);

                // Root.DescendantsAndSelf().Elements() reaches every element below the root at any
                // depth, each once, and matching on LocalName ignores namespaces. Each count is
                // therefore the document-wide number of elements with that name, wherever they
                // sit. For two ReportingGroups of three AccountReports each, the AccountReport
                // count is 6.
                var iFATCANo = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "FATCA").Count();
                var iSPONSORNo = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Sponsor").Count();
                var iINTERMED = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Intermediary").Count();
                // iAccountReport sets the height of the AccountReport range written after the
                // walk, rows 6 to 5 + iAccountReport. For example, 3 account reports give B6:R8.
                var iAccountReport = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "AccountReport").Count();
                var iPoolReport = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "PoolReport").Count();
                var iNilReport = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "NilReport").Count();
                var iIndividual = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Individual").Count();
                var iReportingGroups = xmlDoc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "ReportingGroup").Count();


                string[,] lstSponsor = new string[iSPONSORNo, 7];
                // The account-level grids have a fixed 100000 rows. Every helper writes at a row
                // index taken from a counter or from the filled-row count. More than 100000 rows
                // for one sheet therefore overruns the array and throws IndexOutOfRangeException,
                // which ends the render before saving.
                string[,] lstAR = new string[100000, 22];
                string[,] lstIMED = new string[iINTERMED, 6];
                string[,] lstARIND = new string[100000, 21];
                string[,] lstARORG = new string[100000, 18];
                string[,] lstARP = new string[100000, 7];
                // Grid widths are at least what the sheet ranges take. The controlling-person
                // sheet takes 38 columns, B to AM, from lstARAO's 38. Individual holders take 37,
                // B to AL, from this grid's 42, and organisation holders take 21, B to V, from
                // lstSubOwnerORG's 22.
                string[,] lstSubOwnerIND = new string[100000, 42];
                string[,] lstSubOwnerORG = new string[100000, 22];
                string[,] lstAROrg = new string[100000, 22];
                string[,] lstARAO = new string[100000, 38];
                string[,] lstARPool = new string[iPoolReport, 10];
                string[,] lstNilReport = new string[iNilReport, 8];

                string Strdob = string.Empty;
                // Zero-based index of the ReportingGroup being walked. The helpers write it plus
                // one, so the first group appears as 1 in the group column.
                int iRGCnt = 0;
                // Row in the AccountReport grid for the next report. It counts reports across all
                // groups and is never reset, so the first report of the second group follows the
                // last report of the first.
                int iRGARCnt = 0;
                // Next free row in the payment grid. It is passed by reference so that Payment
                // advances it once per Payment element, and its final value is the row count used
                // for the AR_Payment range.
                int iRGSCnt = 0;
                // Serial number written into column A of both ReportingFI sheets.
                int iFRNo = 1;

                // The root check runs only after Excel is open and the XML is loaded. Returning
                // here still runs the finally block, so Excel is closed and no output file is
                // deleted or written.
                if (xmlDoc.Root.Name.LocalName.ToString() != "CRS_OECD")
                {
                    MessageBox.Show("Invalid Xml Input!!");
                    return;
                }
                // Only direct children of the root are dispatched, by local name, so a namespace
                // prefix makes no difference; a child other than MessageSpec or CrsBody is passed
                // over without effect.
                foreach (XElement xele in xmlDoc.Root.Elements())
                {
                    string strele = xele.Name.LocalName;
                    switch (strele)
                    {
                        case "MessageSpec":
                            {
                                // Writes the header row straight to the Message Header sheet
                                // without touching any grid, so its position among the root's
                                // children does not affect the other output.
                                MessageSpec(WsMH, xele);
                                break;
                            }
                        case "CrsBody":
                            {
                                // Only ReportingFI and ReportingGroup children of CrsBody are
                                // rendered. The group counter is declared outside this loop, so
                                // with several CrsBody elements group numbers keep counting across
                                // them.
                                foreach (XElement fatcaEleRoot in xele.Elements()) //REPORTING FI ROOT
                                {
                                    // Declared inside the loop, so it restarts at 1 for every
                                    // child of CrsBody. Within one ReportingGroup it numbers the
                                    // AccountReports 1, 2, 3, and the helpers write it as the
                                    // report number.
                                    int iFatcaSrNo = 1;
                                    strele = fatcaEleRoot.Name.LocalName;
                                    switch (strele)
                                    {
                                        case "ReportingFI":
                                            {
                                                // Both ReportingFI helpers walk the same element:
                                                // one writes the identity rows to the ReportingFI
                                                // sheet, the other the DocSpec and FilerCategory
                                                // row. Both write at fixed rows from 6, so a second
                                                // ReportingFI in the input overwrites the first on
                                                // these sheets.
                                                ReportingFI(WsFRF, fatcaEleRoot, iFRNo);
                                                ReportingFIDOC(WsFRDOC, fatcaEleRoot, iFRNo);
                                                break;
                                            }
                                        case "ReportingGroup":
                                            {
                                                // Only AccountReport children of a group are
                                                // rendered; any other child of the group falls
                                                // through the switch below.
                                                foreach (XElement reportGrpele in fatcaEleRoot.Elements())
                                                {
                                                    strele = reportGrpele.Name.LocalName;
                                                    switch (strele)
                                                    {
                                                        case "AccountReport":
                                                            {
                                                                // Argument order differs from the parameter names.
                                                                // The report number iFatcaSrNo lands in AccReport's
                                                                // RGARCnt, and the running row iRGARCnt lands in its
                                                                // RGARCntlst. The AccountReport grid therefore gets
                                                                // one row per report at the running index, with the
                                                                // report number in column 2.
                                                                AccReport(lstARORG, reportGrpele, iRGCnt, iFatcaSrNo, iRGARCnt);

                                                                // Payment gets the shared payment row by reference
                                                                // and leaves it past the last Payment row it wrote,
                                                                // so the next report's payments continue directly
                                                                // below.
                                                                Payment(lstARP, reportGrpele, iRGCnt, iFatcaSrNo, ref iRGSCnt);
                                                                // The holder and controlling-person helpers take no
                                                                // row from the caller. They find their next free row
                                                                // by counting rows marked in column 0, so they rely
                                                                // on every earlier call having marked its rows. A
                                                                // report whose holder is an Organisation adds
                                                                // nothing to the individual grid, and the reverse
                                                                // also holds.
                                                                AccHolderIND(lstSubOwnerIND, reportGrpele, iRGCnt, iFatcaSrNo, iRGARCnt);
                                                                AccHolderORG(lstSubOwnerORG, reportGrpele, iRGCnt, iFatcaSrNo, iRGARCnt);
                                                                // Controlling persons go to lstARAO, the grid
                                                                // written to the AR_ControllingPerson sheet.
                                                                CtrllongPerson(lstARAO, reportGrpele, iRGCnt, iFatcaSrNo, iRGARCnt);
                                                                // Both counters advance only after all five helpers
                                                                // have used them, so every helper sees the same row
                                                                // and report number for this report.
                                                                iRGARCnt++;
                                                                iFatcaSrNo++;
                                                                break;
                                                            }
                                                    }
                                                }
                                                // Advances once a group is finished, whether or not
                                                // the group held any AccountReport.
                                                iRGCnt++;
                                                break;
                                            }
                                    }
                                }
                                break;
                            }
                    }
                }

                // The buffer names do not follow the sheets. lstARORG holds AccountReport rows,
                // lstSubOwnerIND holds individual account holders, lstSubOwnerORG holds
                // organisation holders, and lstARAO holds controlling persons. Data starts at row
                // 6 on these sheets. With 3 reports this range is B6:R8, 3 rows by 17 columns
                // taken from the top-left of the buffer. The payment range has one row per
                // Payment, over columns B to H (indices 0 to 6). With no report or payment a range
                // keeps one row, which stays empty, so the header in row 5 is never written.
                WsAR.get_Range("B6", "R" + (5 + Math.Max(iAccountReport, 1))).Value2 = lstARORG;
                // Worked through: two payments in report 1 and one in report 2 leave iRGSCnt at 3,
                // giving B6:H8.
                WsARP.get_Range("B6", "H" + (5 + Math.Max(iRGSCnt, 1))).Value2 = lstARP;
                // These three ranges always cover all 100000 rows of their grids, from row 6 down
                // to row 100005. Every template row below the data in these columns is therefore
                // written as empty.
                WsARIND.get_Range("B6", "AL" + 100005).Value2 = lstSubOwnerIND;
                WsARORG.get_Range("B6", "V" + 100005).Value2 = lstSubOwnerORG;
                WsSubOwnerIND.get_Range("B6", "AM" + 100005).Value2 = lstARAO;

                // An existing output file is deleted before saving. If it cannot be deleted, for
                // example because it is open, File.Delete throws, nothing is saved, and the
                // finally block still closes Excel.
                if (File.Exists(StrExcelFileOut)) File.Delete(StrExcelFileOut);
                // SaveAs writes the filled workbook under the output name. From here on the open
                // workbook is the saved copy, not the template.
                Vobj.SaveAs(StrExcelFileOut, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing);

               
                // Success is shown before the audit call. If that call throws, the file is already
                // saved and the user has already seen the success message, and the exception still
                // reaches the caller.
                MessageBox.Show("XML rendered successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "RENDER XML", "FATCA CRS", "RENDER XML", DateTime.Now, "XML Rendered successfully");
            }
            catch (Exception ex)
            {
                // Passes the exception on to the caller once the finally block has cleaned up
                // Excel.
                throw ex;
            }
            finally
            {
                // Cleanup runs on success, on the wrong-root return and on any exception after
                // Excel started.
                if (Vobj != null)
                {
                    // Closing with SaveChanges false discards anything not written by SaveAs, so
                    // the template file on disk keeps its contents even when the render fails. The
                    // workbook wrapper is released afterwards.
                    Vobj.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(Vobj);
                }
                // ExcelKiller reads the application's window handle, so it must run before the
                // application wrapper is released on the next line.
                if (EObj != null) ExcelKiller(EObj);
                if (EObj != null) Marshal.ReleaseComObject(EObj);
                // Collects COM wrappers that were never released one by one, such as the worksheet
                // and range objects taken during the render, so their references to Excel are
                // dropped.
                GC.Collect();

            }
        }

        /// <summary>
        /// Writes one row to the FI-DocSpecs sheet from a ReportingFI element. It holds the serial
        /// number, the four DocSpec fields and FilerCategory in columns A to F of row 6. Children
        /// are matched by local name, and a field given twice keeps its later value.
        /// </summary>
        private static void ReportingFIDOC(Worksheet WsFRDOC, XElement xele, int iFatcaSrNo)
        {
            try
            {
                string[,] lst = new string[1, 6];
                foreach (XElement ele in xele.Elements())
                {
                    String strele = ele.Name.LocalName;
                    switch (strele)
                    {
                        case "DocSpec":
                            {
                                foreach (XElement DocTypeIndicEle in ele.Elements())
                                {
                                    strele = DocTypeIndicEle.Name.LocalName;
                                    switch (strele)
                                    {
                                        case "DocTypeIndic":
                                            {
                                                // The serial number is set only when a DocTypeIndic
                                                // is present, so a DocSpec without one leaves column
                                                // A empty.
                                                lst[0, 0] = iFatcaSrNo.ToString();
                                                lst[0, 1] = DocTypeIndicEle.Value;
                                                break;
                                            }
                                        case "DocRefId":
                                            {
                                                lst[0, 2] = DocTypeIndicEle.Value;
                                                break;
                                            }
                                        case "CorrMessageRefId":
                                            {
                                                lst[0, 3] = DocTypeIndicEle.Value;
                                                break;
                                            }
                                        case "CorrDocRefId":
                                            {
                                                lst[0, 4] = DocTypeIndicEle.Value;
                                                break;
                                            }
                                    }
                                }
                                break;

                            }
                        // FilerCategory is read as a direct child of ReportingFI, beside DocSpec
                        // rather than inside it. Value is the concatenated text of the element.
                        case "FilerCategory":
                            {
                                
                                lst[0, 5] = ele.Value;
                                break;
                            }
                    }

                }
                // A6:F6 is exactly one row of six cells, matching the 1 by 6 grid, so any earlier
                // content of that row is replaced and absent fields come out empty.
                WsFRDOC.get_Range("A6", "F6").Value2 = lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the ReportingFI identity to its sheet as a block of rows from row 6.
        /// ResCountryCode, IN, Name and Address each fill their own columns from the top row down,
        /// independently of one another. Row i thus holds the i-th country, i-th IN, i-th name and
        /// i-th address together, and every row carries the serial number in column A.
        /// </summary>
        private static void ReportingFI(Worksheet WsFRF, XElement xele, int iFatcaSrNo)
        {
            try
            {
                // The counts use Descendants, so they include nested elements of that name too.
                // Each direct child is also a descendant, so the row count is never smaller than
                // what the loop below writes.
                int iCnrtyRow = FunPriGetCountofChildEle(xele, "ResCountryCode");
                int iTINRow = FunPriGetCountofChildEle(xele, "IN");
                int iNameRow = FunPriGetCountofChildEle(xele, "Name");
                int iAddressRow = FunPriGetCountofChildEle(xele, "Address");

                // The block height is the longest of the four lists. One country, two INs, one
                // name and one address give 2 rows, A6:S7, and row 7 then holds only the second IN
                // and the serial number.
                int iMax = (new List<int> { iCnrtyRow, iTINRow, iNameRow, iAddressRow }).Max<int>();

                string[,] lst = new string[iMax, 19];
                // Each counter is the next row for its kind of child. The paired counters (IN with
                // its attributes, Name with nameType, Address with legalAddressType) advance
                // together, so an element's attributes land in its own row.
                int iCnrty = 0; int iTINCnt = 0; int iTINInd = 0; int iName = 0; int iNameType = 0; int iAddrcountry = 0; int iLegalAddrType = 0;
                // Column A is filled on every row up front, including rows that only one list
                // reaches, so each row of the block carries the serial number.
                for (int i = 0; i < iMax; i++)
                    lst[i, 0] = (iFatcaSrNo).ToString();
                foreach (XElement ele in xele.Elements())
                {
                    String strele = ele.Name.LocalName;
                    switch (strele)
                    {
                        // ResCountryCode values stack down column 1, one row per element.
                        case "ResCountryCode":
                            {
                                lst[iCnrty, 1] = ele.Value;
                                iCnrty++;
                                break;
                            }
                        case "IN":
                            {
                                // The IN value goes in column 2, with issuedBy in 3 and INType in
                                // 4 of the same row.
                                lst[iTINCnt, 2] = ele.Value;
                                iTINCnt++;
                                // HasAttributes is true for any attribute, so an IN carrying one
                                // must carry both issuedBy and INType. If either is absent,
                                // Attribute returns null, reading Value throws, and the render
                                // ends.
                                if (ele.HasAttributes)
                                {
                                    string issuedByval = ele.Attribute("issuedBy").Value;
                                    string INTypeval = ele.Attribute("INType").Value;
                                    lst[iTINInd, 3] = issuedByval;
                                    lst[iTINInd, 4] = INTypeval;
                                }
                                iTINInd++;
                                break;
                            }
                        // The name text goes in column 6 and nameType in column 5 of the same row.
                        // Any attribute on Name requires nameType.
                        case "Name":
                            {
                                lst[iName, 6] = ele.Value;
                                iName++;
                                if (ele.HasAttributes)
                                {
                                    string nametypeval = ele.Attribute("nameType").Value;

                                    lst[iNameType, 5] = nametypeval;
                                }
                                iNameType++;
                                break;
                            }
                        // One Address fills one row: CountryCode in column 7, legalAddressType in
                        // 8, AddressFree in 9 and the AddressFix parts in 10 to 18. Any attribute
                        // on the element requires legalAddressType.
                        case "Address":
                            {
                                if (ele.HasAttributes)
                                {
                                    string legaladdrtypevalue = ele.Attribute("legalAddressType").Value;

                                    lst[iLegalAddrType, 8] = legaladdrtypevalue;
                                }
                                foreach (XElement CountryCode in ele.Elements())
                                {
                                    strele = CountryCode.Name.LocalName;
                                    switch (strele)
                                    {
                                        case "CountryCode":
                                            {
                                                lst[iAddrcountry, 7] = CountryCode.Value;
                                                break;
                                            }
                                        case "AddressFree":
                                            {
                                                lst[iAddrcountry, 9] = CountryCode.Value;
                                                break;
                                            }
                                        case "AddressFix":
                                            {


                                                // AddressFix parts are matched by local name and
                                                // each goes to its fixed column; an unknown part is
                                                // skipped, and a repeated part keeps the later
                                                // value.
                                                foreach (XElement Street in CountryCode.Elements())
                                                {
                                                    strele = Street.Name.LocalName;
                                                    switch (strele)
                                                    {
                                                        case "Street":
                                                            {
                                                                lst[iAddrcountry, 10] = Street.Value;
                                                                break;
                                                            }
                                                        case "BuildingIdentifier":
                                                            {
                                                                lst[iAddrcountry, 11] = Street.Value;
                                                                break;
                                                            }
                                                        case "SuiteIdentifier":
                                                            {
                                                                lst[iAddrcountry, 12] = Street.Value;
                                                                break;
                                                            }
                                                        case "FloorIdentifier":
                                                            {
                                                                lst[iAddrcountry, 13] = Street.Value;
                                                                break;
                                                            }
                                                        case "DistrictName":
                                                            {
                                                                lst[iAddrcountry, 14] = Street.Value;
                                                                break;
                                                            }
                                                        case "POB":
                                                            {
                                                                lst[iAddrcountry, 15] = Street.Value;
                                                                break;
                                                            }
                                                        case "PostCode":
                                                            {
                                                                lst[iAddrcountry, 16] = Street.Value;
                                                                break;
                                                            }
                                                        case "City":
                                                            {
                                                                lst[iAddrcountry, 17] = Street.Value;
                                                                break;
                                                            }
                                                        case "CountrySubentity":
                                                            {
                                                                lst[iAddrcountry, 18] = Street.Value;
                                                                break;
                                                            }
                                                    }
                                                }
                                                break;

                                            }
                                    }
                                }
                                // The address counters move once per Address element, after all
                                // its parts are written, so the next Address starts a new row.
                                iAddrcountry++;
                                iLegalAddrType++;
                                iFatcaSrNo++;
                                break;
                            }

                    }
                }

                // The range spans exactly iMax rows and 19 columns, A to S, matching the grid's
                // shape cell for cell.
                WsFRF.get_Range("A6", "S" + (6 + iMax - 1)).Value2 = lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Counts elements at any depth under xele whose local name matches, ignoring namespace;
        /// xele itself is not counted. ReportingFI uses the count to size its block.
        /// </summary>
        private static int FunPriGetCountofChildEle(XElement xele, string eleName)
        {
            int iCount = (from n in xele.Descendants().Where(d => d.Name.LocalName == eleName) select n).Count<XElement>();
            return iCount;
        }

        /// <summary>
        /// Copies MessageSpec children into one row of the Message Header sheet, B4 to L4, each
        /// known child in its own column. Unknown children are ignored, a repeated child keeps its
        /// later value, and a missing one leaves its cell empty. Value joins the text of the
        /// element and all its descendants, so a child with nested content lands as one string.
        /// </summary>
        private static void MessageSpec(Worksheet WsMH, XElement xele)
        {
            try
            {
                string[,] lst = new string[1, 11];
                foreach (XElement ele in xele.Elements())
                {
                    switch (ele.Name.LocalName)
                    {
                        case "SendingCompanyIN":
                            {
                                lst[0, 0] = ele.Value;
                                break;
                            }
                        case "TransmittingCountry":
                            {
                                lst[0, 1] = ele.Value;
                                break;
                            }
                        case "ReceivingCountry":
                            {
                                lst[0, 2] = ele.Value;
                                break;
                            }
                        case "MessageType":
                            {
                                lst[0, 3] = ele.Value;
                                break;
                            }
                        case "Warning":
                            {
                                lst[0, 4] = ele.Value;
                                break;
                            }
                        case "Contact":
                            {
                                lst[0, 5] = ele.Value;
                                break;
                            }
                        case "MessageRefId":
                            {
                                lst[0, 6] = ele.Value;
                                break;
                            }
                        case "MessageTypeIndic":
                            {
                                lst[0, 7] = ele.Value;
                                break;
                            }
                        case "CorrMessageRefId":
                            {
                                lst[0, 8] = ele.Value;
                                break;
                            }
                        case "ReportingPeriod":
                            {
                                lst[0, 9] = ele.Value;
                                break;
                            }
                        case "Timestamp":
                            {
                                lst[0, 10] = ele.Value;
                                break;
                            }

                    }
                }
                // B to L is 11 columns, matching the grid's width of 11.
                WsMH.get_Range("B4", "L4").Value2 = lst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Appends one row to the payment grid for each Payment element of an AccountReport, at the
        /// caller's shared row counter. The columns hold the constant 1, the one-based group
        /// number, the report number, the amount, its currCode, the Type and the PaymentTypeDesc.
        /// Other children of the report are ignored here.
        /// </summary>
        private static void Payment(string[,] lstPay, XElement xele, int RGCnt, int RGARCnt, ref int RGARPaymentCnt)
        {
            foreach (XElement AccountReportele in xele.Elements())
            {
                string strele = AccountReportele.Name.LocalName;
                switch (strele)
                {
                    case "Payment":
                        {
                            foreach (XElement Paymentele in AccountReportele.Elements())
                            {
                                strele = Paymentele.Name.LocalName;
                                switch (strele)
                                {
                                    // Only PaymentAmnt sets the row's first three columns. A
                                    // Payment without one still takes a row, and its Type and
                                    // description then sit in a row whose key columns are empty.
                                    case "PaymentAmnt":
                                        {
                                            lstPay[RGARPaymentCnt, 0] = "1";
                                            lstPay[RGARPaymentCnt, 1] = (RGCnt + 1).ToString();
                                            lstPay[RGARPaymentCnt, 2] = RGARCnt.ToString();
                                            lstPay[RGARPaymentCnt, 3] = Paymentele.Value;
                                            if (Paymentele.HasAttributes)
                                            {
                                                // Any attribute on PaymentAmnt requires currCode, or
                                                // reading its Value throws.
                                                string CountryCodeval = Paymentele.Attribute("currCode").Value;

                                                lstPay[RGARPaymentCnt, 4] = CountryCodeval;
                                            }
                                            break;
                                        }
                                    case "Type":
                                        {
                                            lstPay[RGARPaymentCnt, 5] = Paymentele.Value;
                                            break;
                                        }
                                    case "PaymentTypeDesc":
                                        {
                                            lstPay[RGARPaymentCnt, 6] = Paymentele.Value;
                                            break;
                                        }
                                }
                            }
                            // Moves past this Payment's row even when it wrote nothing, so the
                            // counter equals the number of Payment elements seen so far across all
                            // reports.
                            RGARPaymentCnt++;
                            break;

                        }
                }
            }
        }



        /// <summary>
        /// Appends the rows for an Individual account holder of one AccountReport to the grid it is
        /// given. Columns 0 to 2 hold the constant 1, the one-based group number and the report
        /// number. TIN, name parts, address, nationality and birth information follow, each kind in
        /// its own columns. As in ReportingFI, each repeatable kind fills rows from a shared start
        /// row on its own, so the first of every kind shares the first row.
        /// </summary>
        private static void AccHolderIND(string[,] lstARIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            // The next free row is the number of rows whose column 0 is set. Every row the
            // appenders touch gets 1 in column 0, and they fill rows contiguously from 0, so this
            // count is the first unused row. The scan covers all 100000 rows on every call.
            int iRowCnt = Enumerable.Range(0, lstARIND.GetLength(0)).Count(r => lstARIND[r, 0] != null);
            // All kind indexes start at that row and advance independently. With 3 rows already
            // filled and a holder having 2 ResCountryCode, 1 TIN, 1 Name and 1 Address, row 3 gets
            // the first country, the TIN, the name and the address. Row 4 gets only the second
            // country, and the next call starts at 5.
            int iTINInd = iRowCnt, iNameInd = iRowCnt, iLegalAddrInd = iRowCnt, iBirthInfoInd = iRowCnt, iARIND = iRowCnt, iIssByInd = iRowCnt;
            int iNatInd = iRowCnt;
            // Local copy made one-based for the group column; the caller's counter is unchanged.
            RGCnt = RGCnt + 1;
            foreach (XElement AccountReportele in xele.Elements())
            {


                string strele = AccountReportele.Name.LocalName;
                switch (strele)
                {
                    case "AccountHolder":
                        {
                            foreach (XElement AccountHolderele in AccountReportele.Elements())
                            {
                                strele = AccountHolderele.Name.LocalName;
                                switch (strele)
                                {
                                    // Only an Individual holder is handled here. For a report with
                                    // an Organisation holder this method writes nothing.
                                    case "Individual":
                                        {
                                            foreach (XElement Individualele in AccountHolderele.Elements())
                                            {
                                                strele = Individualele.Name.LocalName;
                                                switch (strele)
                                                {
                                                    // Every branch below writes columns 0 to 2 before
                                                    // its data. This labels the row and also marks it
                                                    // filled for the next call's row count.
                                                    case "ResCountryCode":
                                                        {
                                                            lstARIND[iARIND, 0] = "1";
                                                            lstARIND[iARIND, 1] = RGCnt.ToString();
                                                            lstARIND[iARIND, 2] = RGARCnt.ToString();
                                                            lstARIND[iARIND, 3] = Individualele.Value;
                                                            iARIND++;
                                                            break;
                                                        }
                                                    // The TIN value goes in column 4 and its issuedBy in
                                                    // column 5, through a second index kept in step with
                                                    // the TIN index.
                                                    case "TIN":
                                                        {

                                                            lstARIND[iTINInd, 0] = "1";
                                                            lstARIND[iTINInd, 1] = (RGCnt).ToString();
                                                            lstARIND[iTINInd, 2] = RGARCnt.ToString();
                                                            lstARIND[iTINInd, 4] = Individualele.Value;
                                                            iTINInd++;
                                                            // Any attribute on TIN requires issuedBy, or the
                                                            // Value read throws.
                                                            if (Individualele.HasAttributes)
                                                            {
                                                                string issuedByval = Individualele.Attribute("issuedBy").Value;

                                                                lstARIND[iIssByInd, 5] = issuedByval;
                                                            }
                                                            iIssByInd++;
                                                            break;
                                                        }
                                                    // One Name fills columns 6 to 18 of one row. Titles
                                                    // go in 6 and 7 and nameType in 8. FirstName,
                                                    // MiddleName and LastName each get an xnlNameType
                                                    // column followed by the value, NamePrefix goes in
                                                    // 13, and the suffix fields in 16 to 18.
                                                    case "Name":
                                                        {
                                                            lstARIND[iNameInd, 0] = "1";
                                                            lstARIND[iNameInd, 1] = (RGCnt).ToString();
                                                            lstARIND[iNameInd, 2] = RGARCnt.ToString();

                                                            if (Individualele.HasAttributes)
                                                            {
                                                                string nametypeval = Individualele.Attribute("nameType").Value;

                                                                lstARIND[iNameInd, 8] = nametypeval;
                                                            }
                                                            // Each name part is matched by local name. A part
                                                            // with any attribute must carry xnlNameType, and a
                                                            // repeated part keeps its later value.
                                                            foreach (XElement NameORGele in Individualele.Elements())
                                                            {
                                                                strele = NameORGele.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "PrecedingTitle":
                                                                        {
                                                                            lstARIND[iNameInd, 6] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "Title":
                                                                        {
                                                                            lstARIND[iNameInd, 7] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "FirstName":
                                                                        {
                                                                            if (NameORGele.HasAttributes)
                                                                            {
                                                                                string xnlnametypevalue = NameORGele.Attribute("xnlNameType").Value;

                                                                                lstARIND[iNameInd, 9] = xnlnametypevalue;
                                                                            }
                                                                            lstARIND[iNameInd, 10] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "MiddleName":
                                                                        {
                                                                            if (NameORGele.HasAttributes)
                                                                            {
                                                                                string xnlnametypevalue = NameORGele.Attribute("xnlNameType").Value;

                                                                                lstARIND[iNameInd, 11] = xnlnametypevalue;
                                                                            }
                                                                            lstARIND[iNameInd, 12] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "NamePrefix":
                                                                        {
                                                                            lstARIND[iNameInd, 13] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "LastName":
                                                                        {
                                                                            if (NameORGele.HasAttributes)
                                                                            {
                                                                                string xnlnametypevalue = NameORGele.Attribute("xnlNameType").Value;

                                                                                lstARIND[iNameInd, 14] = xnlnametypevalue;
                                                                            }
                                                                            lstARIND[iNameInd, 15] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "GenerationIdentifier":
                                                                        {
                                                                            lstARIND[iNameInd, 16] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "Suffix":
                                                                        {
                                                                            lstARIND[iNameInd, 17] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "GeneralSuffix":
                                                                        {
                                                                            lstARIND[iNameInd, 18] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                }
                                                            }
                                                            iNameInd++;
                                                            break;
                                                        }
                                                    // An Address uses columns 19 to 30: CountryCode 19,
                                                    // legalAddressType 20, AddressFree 21, and the nine
                                                    // AddressFix parts 22 to 30 in the same order as on
                                                    // the ReportingFI sheet.
                                                    case "Address":
                                                        {
                                                            lstARIND[iLegalAddrInd, 0] = "1";
                                                            lstARIND[iLegalAddrInd, 1] = (RGCnt).ToString();
                                                            lstARIND[iLegalAddrInd, 2] = RGARCnt.ToString();

                                                            if (Individualele.HasAttributes)
                                                            {
                                                                string legaladdrtypevalue = Individualele.Attribute("legalAddressType").Value;

                                                                lstARIND[iLegalAddrInd, 20] = legaladdrtypevalue;
                                                            }
                                                            foreach (XElement CountryCodele in Individualele.Elements())
                                                            {
                                                                strele = CountryCodele.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "CountryCode":
                                                                        {
                                                                            lstARIND[iLegalAddrInd, 19] = CountryCodele.Value;
                                                                            break;
                                                                        }
                                                                    case "AddressFree":
                                                                        {
                                                                            lstARIND[iLegalAddrInd, 21] = CountryCodele.Value;
                                                                            break;
                                                                        }
                                                                    // AddressFix children go to fixed columns by local
                                                                    // name; unknown parts are skipped.
                                                                    case "AddressFix":
                                                                        {
                                                                            foreach (XElement Street in CountryCodele.Elements())
                                                                            {
                                                                                strele = Street.Name.LocalName;
                                                                                switch (strele)
                                                                                {
                                                                                    case "Street":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 22] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "BuildingIdentifier":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 23] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "SuiteIdentifier":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 24] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "FloorIdentifier":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 25] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "DistrictName":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 26] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "POB":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 27] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "PostCode":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 28] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "City":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 29] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "CountrySubentity":
                                                                                        {
                                                                                            lstARIND[iLegalAddrInd, 30] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                }

                                                            }
                                                            iLegalAddrInd++;

                                                            break;
                                                        }
                                                    // Each Nationality takes its own row in column 31,
                                                    // counted apart from the other kinds.
                                                    case "Nationality":
                                                        {
                                                            lstARIND[iNatInd, 0] = "1";
                                                            lstARIND[iNatInd, 1] = (RGCnt).ToString();
                                                            lstARIND[iNatInd, 2] = RGARCnt.ToString();
                                                            lstARIND[iNatInd, 31] = Individualele.Value;
                                                            iNatInd++;
                                                            break;
                                                        }
                                                    // BirthInfo fills columns 32 to 36: BirthDate, City,
                                                    // CitySubentity, then the CountryInfo CountryCode
                                                    // and FormerCountryName. BirthDate is copied as text
                                                    // without conversion.
                                                    case "BirthInfo":
                                                        {
                                                            lstARIND[iBirthInfoInd, 0] = "1";
                                                            lstARIND[iBirthInfoInd, 1] = (RGCnt).ToString();
                                                            lstARIND[iBirthInfoInd, 2] = RGARCnt.ToString();


                                                            foreach (XElement BirthInfoele in Individualele.Elements())
                                                            {
                                                                strele = BirthInfoele.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "BirthDate":
                                                                        {


                                                                            lstARIND[iBirthInfoInd, 32] = BirthInfoele.Value;

                                                                            break;
                                                                        }
                                                                    case "City":
                                                                        {
                                                                            lstARIND[iBirthInfoInd, 33] = BirthInfoele.Value;
                                                                            break;
                                                                        }
                                                                    case "CitySubentity":
                                                                        {
                                                                            lstARIND[iBirthInfoInd, 34] = BirthInfoele.Value;
                                                                            break;
                                                                        }
                                                                    case "CountryInfo":
                                                                        {
                                                                            foreach (XElement CountryInfoele in BirthInfoele.Elements())
                                                                            {
                                                                                strele = CountryInfoele.Name.LocalName;
                                                                                switch (strele)
                                                                                {
                                                                                    case "CountryCode":
                                                                                        {

                                                                                            lstARIND[iBirthInfoInd, 35] = CountryInfoele.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "FormerCountryName":
                                                                                        {
                                                                                            lstARIND[iBirthInfoInd, 36] = CountryInfoele.Value;
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }

                                                                            break;
                                                                        }
                                                                }

                                                            }
                                                            iBirthInfoInd++;
                                                            break;
                                                        }

                                                }

                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Appends the rows for an Organisation account holder to the organisation grid. Columns 0
        /// to 2 hold the constant 1, the one-based group number and the report number.
        /// ResCountryCode goes in 3, IN in 4 with issuedBy 5 and INType 6, nameType in 7, Name in
        /// 8, and the address in 9 to 20. It finds its start row and advances its per-kind indexes
        /// the same way as AccHolderIND.
        /// </summary>
        private static void AccHolderORG(string[,] lstARORG, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            // Counts marked rows to find the first free one, under the same contiguity rule as the
            // individual grid. Only this method writes the organisation grid, so only organisation
            // rows are counted.
            int iRowCnt = Enumerable.Range(0, lstARORG.GetLength(0)).Count(r => lstARORG[r, 0] != null);
            int iTIN = iRowCnt;
            int iNameORG = iRowCnt;
            int iLegalAddORG = iRowCnt;
            int iARORG = iRowCnt;
            int iTININType = iRowCnt;
            int inametype = iRowCnt;
            RGCnt = RGCnt + 1;
            foreach (XElement AccountReportele in xele.Elements())
            {

                string strele = AccountReportele.Name.LocalName;
                switch (strele)
                {
                    case "AccountHolder":
                        {
                            foreach (XElement AccountHolderele in AccountReportele.Elements())
                            {
                                strele = AccountHolderele.Name.LocalName;
                                switch (strele)
                                {
                                    // Only Organisation holders are handled; a report with an
                                    // Individual holder leaves this grid unchanged.
                                    case "Organisation":
                                        {
                                            foreach (XElement ORGele in AccountHolderele.Elements())
                                            {
                                                strele = ORGele.Name.LocalName;
                                                switch (strele)
                                                {
                                                    case "ResCountryCode":
                                                        {
                                                            lstARORG[iARORG, 0] = "1";
                                                            lstARORG[iARORG, 1] = (RGCnt).ToString();
                                                            lstARORG[iARORG, 2] = RGARCnt.ToString();
                                                            lstARORG[iARORG, 3] = ORGele.Value;
                                                            iARORG++;
                                                            break;
                                                        }
                                                    // The IN value goes in column 4. Its issuedBy and
                                                    // INType go in columns 5 and 6 through an index kept
                                                    // in step.
                                                    case "IN":
                                                        {
                                                            lstARORG[iTIN, 0] = "1";
                                                            lstARORG[iTIN, 1] = (RGCnt).ToString();
                                                            lstARORG[iTIN, 2] = RGARCnt.ToString();
                                                            lstARORG[iTIN, 4] = ORGele.Value;
                                                            iTIN++;
                                                            // Any attribute on IN requires both issuedBy and
                                                            // INType; a missing one makes Attribute return null
                                                            // and the Value read throws.
                                                            if (ORGele.HasAttributes)
                                                            {
                                                                string issuedByval = ORGele.Attribute("issuedBy").Value;
                                                                string INTypeval = ORGele.Attribute("INType").Value;

                                                                lstARORG[iTININType, 5] = issuedByval;
                                                                lstARORG[iTININType, 6] = INTypeval;
                                                            }
                                                            iTININType++;
                                                            break;
                                                        }

                                                    // The organisation name is a single text value in
                                                    // column 8, not split into parts. Any attribute
                                                    // requires nameType, which goes in column 7.
                                                    case "Name":
                                                        {
                                                            lstARORG[iNameORG, 0] = "1";
                                                            lstARORG[iNameORG, 1] = (RGCnt).ToString();
                                                            lstARORG[iNameORG, 2] = RGARCnt.ToString();
                                                            lstARORG[iNameORG, 8] = ORGele.Value;
                                                            iNameORG++;
                                                            if (ORGele.HasAttributes)
                                                            {
                                                                string nametypeval = ORGele.Attribute("nameType").Value;

                                                                lstARORG[inametype, 7] = nametypeval;
                                                            }
                                                            inametype++;
                                                            break;
                                                        }
                                                    // Address marks its row first, then takes
                                                    // legalAddressType 10, CountryCode 9, AddressFree 11
                                                    // and the AddressFix parts 12 to 20. The index
                                                    // advances once per Address.
                                                    case "Address":
                                                        {
                                                            lstARORG[iLegalAddORG, 0] = "1";
                                                            lstARORG[iLegalAddORG, 1] = (RGCnt).ToString();
                                                            lstARORG[iLegalAddORG, 2] = RGARCnt.ToString();

                                                            if (ORGele.HasAttributes)
                                                            {
                                                                string legaladdrtypevalue = ORGele.Attribute("legalAddressType").Value;

                                                                lstARORG[iLegalAddORG, 10] = legaladdrtypevalue;
                                                            }

                                                            foreach (XElement CountryCode in ORGele.Elements())
                                                            {
                                                                strele = CountryCode.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "CountryCode":
                                                                        {
                                                                            lstARORG[iLegalAddORG, 9] = CountryCode.Value;
                                                                            break;
                                                                        }
                                                                    case "AddressFree":
                                                                        {
                                                                            lstARORG[iLegalAddORG, 11] = CountryCode.Value;
                                                                            break;
                                                                        }
                                                                    case "AddressFix":
                                                                        {


                                                                            foreach (XElement Street in CountryCode.Elements())
                                                                            {
                                                                                strele = Street.Name.LocalName;
                                                                                switch (strele)
                                                                                {
                                                                                    case "Street":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 12] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "BuildingIdentifier":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 13] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "SuiteIdentifier":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 14] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "FloorIdentifier":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 15] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "DistrictName":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 16] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "POB":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 17] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "PostCode":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 18] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "City":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 19] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "CountrySubentity":
                                                                                        {
                                                                                            lstARORG[iLegalAddORG, 20] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }
                                                                            break;

                                                                        }
                                                                }

                                                            }
                                                            iLegalAddORG++;
                                                            break;
                                                        }
                                                }

                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills the AccountReport grid row at RGARCntlst with the report's DocSpec, balance,
        /// account number and flags, holder type and controlling-person type. Columns 0 to 2
        /// (constant 1, one-based group, report number) are set only with DocTypeIndic; without one
        /// the row still gets its data columns. A field given more than once keeps its last value.
        /// </summary>
        private static void AccReport(string[,] lstAR, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            foreach (XElement AccountReportele in xele.Elements())
            {
                string strele = AccountReportele.Name.LocalName;
                switch (strele)
                {
                    // DocSpec gives columns 3 to 6: DocTypeIndic, DocRefId, CorrMessageRefId and
                    // CorrDocRefId.
                    case "DocSpec":
                        {
                            foreach (XElement DocTypeIndicEle in AccountReportele.Elements())
                            {
                                strele = DocTypeIndicEle.Name.LocalName;
                                switch (strele)
                                {
                                    case "DocTypeIndic":
                                        {
                                            lstAR[RGARCntlst, 0] = "1";
                                            lstAR[RGARCntlst, 1] = (RGCnt + 1).ToString();
                                            lstAR[RGARCntlst, 2] = RGARCnt.ToString();
                                            lstAR[RGARCntlst, 3] = DocTypeIndicEle.Value;

                                            break;
                                        }
                                    case "DocRefId":
                                        {
                                            lstAR[RGARCntlst, 4] = DocTypeIndicEle.Value;

                                            break;
                                        }
                                    case "CorrMessageRefId":
                                        {
                                            lstAR[RGARCntlst, 5] = DocTypeIndicEle.Value;
                                            break;
                                        }
                                    case "CorrDocRefId":
                                        {
                                            lstAR[RGARCntlst, 6] = DocTypeIndicEle.Value;
                                            break;
                                        }
                                }
                            }
                            break;

                        }
                    // The AccountBalance value goes in column 7. If the element has any attribute,
                    // currCode goes in column 8 and must then exist.
                    case "AccountBalance":
                        {
                            lstAR[RGARCntlst, 7] = AccountReportele.Value;
                            if (AccountReportele.HasAttributes)
                            {
                                string currCodeval = AccountReportele.Attribute("currCode").Value;
                                lstAR[RGARCntlst, 8] = currCodeval;
                            }
                            break;
                        }
                    case "AccountNumber":
                        {
                            lstAR[RGARCntlst, 9] = AccountReportele.Value;
                            if (AccountReportele.HasAttributes)
                            {

                                // Any attribute on AccountNumber requires all four of
                                // AcctNumberType, UndocumentedAccount, ClosedAccount and
                                // DormantAccount, which fill columns 10 to 13. A missing one makes
                                // Attribute return null and the Value read throws.
                                string AcctNumberTypeval = AccountReportele.Attribute("AcctNumberType").Value;
                                string UndocumentedAccountval = AccountReportele.Attribute("UndocumentedAccount").Value;
                                string ClosedAccountval = AccountReportele.Attribute("ClosedAccount").Value;
                                string DormantAccountval = AccountReportele.Attribute("DormantAccount").Value;

                                lstAR[RGARCntlst, 10] = AcctNumberTypeval;
                                lstAR[RGARCntlst, 11] = UndocumentedAccountval;
                                lstAR[RGARCntlst, 12] = ClosedAccountval;
                                lstAR[RGARCntlst, 13] = DormantAccountval;
                            }
                            break;
                        }

                    // Only AcctHolderType is taken from the holder, into column 14; the holder's
                    // Individual or Organisation details are rendered by the holder methods.
                    case "AccountHolder":
                        {
                            foreach (XElement AccountHolderele in AccountReportele.Elements())
                            {
                                strele = AccountHolderele.Name.LocalName;
                                switch (strele)
                                {
                                    case "AcctHolderType":
                                        {
                                            lstAR[RGARCntlst, 14] = AccountHolderele.Value;
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    // Each ControllingPerson writes its CtrlgPersonType to the same column 15, so
                    // with several persons the report row shows the last one's type. The persons
                    // themselves go to the controlling-person grid.
                    case "ControllingPerson":
                        {
                            foreach (XElement ControllingPersonele in AccountReportele.Elements())
                            {
                                strele = ControllingPersonele.Name.LocalName;
                                switch (strele)
                                {
                                    case "CtrlgPersonType":
                                        {
                                            lstAR[RGARCntlst, 15] = ControllingPersonele.Value;
                                            break;
                                        }
                                }
                            }
                            break;
                        }

                }
            }
        }

        /// <summary>
        /// This appends the individual controlling persons of one account report to the buffer it
        /// is given. Column 3 numbers the report's ControllingPerson elements from 1. The start row
        /// and per-kind indexes work as in AccHolderIND, and each ControllingPerson element moves
        /// all indexes to the first row below the rows of the persons before it, so no row mixes
        /// two persons.
        /// </summary>
        private static void CtrllongPerson(string[,] lstSubOwnerIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            // Start row from the count of marked rows, as in AccHolderIND; only this method writes
            // this grid.
            int iRowCnt = Enumerable.Range(0, lstSubOwnerIND.GetLength(0)).Count(r => lstSubOwnerIND[r, 0] != null);
            int iARIND = iRowCnt, iTININD = iRowCnt, iNameInd = iRowCnt, iLegalAddrInd = iRowCnt, iBirthInfoInd = iRowCnt,
                iNatInd = iRowCnt;
            int iIssByInd = iRowCnt;
            // Numbers the report's ControllingPerson elements from 1, restarting on every call,
            // that is with every AccountReport.
            int iCntr = 1;
            // One-based group number for column 1; the caller's value is unchanged.
            RGCnt = RGCnt + 1;
            foreach (XElement AccountReportele in xele.Elements())
            {
                string strele = AccountReportele.Name.LocalName;
                switch (strele)
                {
                    case "ControllingPerson":
                        {
                            // Moves every index to the highest so far, the first row no earlier
                            // person of this report has used. From an empty grid, person 1 with 2
                            // ResCountryCode and 1 Name fills rows 0 and 1. Person 2 then starts
                            // all indexes at 2, and its rows carry 2 in column 3. The issuedBy
                            // index is set here but not compared, since it moves in step with the
                            // TIN index.
                            iARIND = iTININD = iNameInd = iLegalAddrInd = iBirthInfoInd = iNatInd = iIssByInd = new[] { iARIND, iTININD, iNameInd, iLegalAddrInd, iBirthInfoInd, iNatInd }.Max();
                            foreach (XElement Individualele in AccountReportele.Elements())
                            {
                                strele = Individualele.Name.LocalName;
                                switch (strele)
                                {

                                    // Only the Individual child of a ControllingPerson is rendered
                                    // here; CtrlgPersonType is read by AccReport.
                                    case "Individual":
                                        {
                                            foreach (XElement ResCountryCodeele in Individualele.Elements())
                                            {
                                                strele = ResCountryCodeele.Name.LocalName;
                                                switch (strele)
                                                {
                                                    // Person rows also carry the person number in column
                                                    // 3, which shifts every data column one place right
                                                    // of the account-holder layout. ResCountryCode goes
                                                    // in 4, TIN 5, issuedBy 6, name parts 7 to 19,
                                                    // address 20 to 31, nationality 32 and birth
                                                    // information 33 to 37.
                                                    case "ResCountryCode":
                                                        {
                                                            lstSubOwnerIND[iARIND, 0] = "1";
                                                            lstSubOwnerIND[iARIND, 1] = RGCnt.ToString();
                                                            lstSubOwnerIND[iARIND, 2] = RGARCnt.ToString();
                                                            lstSubOwnerIND[iARIND, 3] = iCntr.ToString();
                                                            lstSubOwnerIND[iARIND, 4] = ResCountryCodeele.Value;
                                                            iARIND++;
                                                            break;
                                                        }

                                                    case "TIN":
                                                        {
                                                            lstSubOwnerIND[iTININD, 0] = "1";
                                                            lstSubOwnerIND[iTININD, 1] = (RGCnt).ToString();
                                                            lstSubOwnerIND[iTININD, 2] = RGARCnt.ToString();
                                                            lstSubOwnerIND[iTININD, 3] = iCntr.ToString();
                                                            lstSubOwnerIND[iTININD, 5] = ResCountryCodeele.Value;
                                                            iTININD++;
                                                            // Any attribute on TIN requires issuedBy, or the
                                                            // Value read throws.
                                                            if (ResCountryCodeele.HasAttributes)
                                                            {
                                                                string issuedByval = ResCountryCodeele.Attribute("issuedBy").Value;

                                                                lstSubOwnerIND[iIssByInd, 6] = issuedByval;

                                                            }
                                                            iIssByInd++;
                                                            break;
                                                        }
                                                    case "Name":
                                                        {
                                                            lstSubOwnerIND[iNameInd, 0] = "1";
                                                            lstSubOwnerIND[iNameInd, 1] = (RGCnt).ToString();
                                                            lstSubOwnerIND[iNameInd, 2] = RGARCnt.ToString();
                                                            lstSubOwnerIND[iNameInd, 3] = iCntr.ToString();
                                                            if (ResCountryCodeele.HasAttributes)
                                                            {
                                                                string nametypeval = ResCountryCodeele.Attribute("nameType").Value;

                                                                lstSubOwnerIND[iNameInd, 9] = nametypeval;

                                                            }


                                                            // Name parts follow the individual-holder order,
                                                            // each one column further right. A name part with
                                                            // any attribute must carry xnlNameType.
                                                            foreach (XElement NameORGele in ResCountryCodeele.Elements())
                                                            {
                                                                strele = NameORGele.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "PrecedingTitle":
                                                                        {
                                                                            lstSubOwnerIND[iNameInd, 7] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "Title":
                                                                        {
                                                                            lstSubOwnerIND[iNameInd, 8] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "FirstName":
                                                                        {
                                                                            if (NameORGele.HasAttributes)
                                                                            {
                                                                                string xnlnametypevalue = NameORGele.Attribute("xnlNameType").Value;

                                                                                lstSubOwnerIND[iNameInd, 10] = xnlnametypevalue;
                                                                            }
                                                                            lstSubOwnerIND[iNameInd, 11] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "MiddleName":
                                                                        {
                                                                            if (NameORGele.HasAttributes)
                                                                            {
                                                                                string xnlnametypevalue = NameORGele.Attribute("xnlNameType").Value;

                                                                                lstSubOwnerIND[iNameInd, 12] = xnlnametypevalue;
                                                                            }
                                                                            lstSubOwnerIND[iNameInd, 13] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "NamePrefix":
                                                                        {
                                                                            lstSubOwnerIND[iNameInd, 14] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "LastName":
                                                                        {
                                                                            if (NameORGele.HasAttributes)
                                                                            {
                                                                                string xnlnametypevalue = NameORGele.Attribute("xnlNameType").Value;

                                                                                lstSubOwnerIND[iNameInd, 15] = xnlnametypevalue;
                                                                            }
                                                                            lstSubOwnerIND[iNameInd, 16] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "GenerationIdentifier":
                                                                        {
                                                                            lstSubOwnerIND[iNameInd, 17] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "Suffix":
                                                                        {
                                                                            lstSubOwnerIND[iNameInd, 18] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                    case "GeneralSuffix":
                                                                        {
                                                                            lstSubOwnerIND[iNameInd, 19] = NameORGele.Value;
                                                                            break;
                                                                        }
                                                                }
                                                            }
                                                            iNameInd++;
                                                            break;
                                                        }

                                                    // The address uses CountryCode 20, legalAddressType
                                                    // 21, AddressFree 22 and the AddressFix parts 23 to
                                                    // 31.
                                                    case "Address":
                                                        {
                                                            lstSubOwnerIND[iLegalAddrInd, 0] = "1";
                                                            lstSubOwnerIND[iLegalAddrInd, 1] = (RGCnt).ToString();
                                                            lstSubOwnerIND[iLegalAddrInd, 2] = RGARCnt.ToString();
                                                            lstSubOwnerIND[iLegalAddrInd, 3] = iCntr.ToString();
                                                            if (ResCountryCodeele.HasAttributes)
                                                            {
                                                                string legaladdrtypevalue = ResCountryCodeele.Attribute("legalAddressType").Value;

                                                                lstSubOwnerIND[iLegalAddrInd, 21] = legaladdrtypevalue;
                                                            }

                                                            foreach (XElement CountryCodele in ResCountryCodeele.Elements())
                                                            {
                                                                strele = CountryCodele.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "CountryCode":
                                                                        {
                                                                            lstSubOwnerIND[iLegalAddrInd, 20] = CountryCodele.Value;
                                                                            break;
                                                                        }
                                                                    case "AddressFree":
                                                                        {
                                                                            lstSubOwnerIND[iLegalAddrInd, 22] = CountryCodele.Value;
                                                                            break;
                                                                        }
                                                                    case "AddressFix":
                                                                        {
                                                                            foreach (XElement Street in CountryCodele.Elements())
                                                                            {
                                                                                strele = Street.Name.LocalName;
                                                                                switch (strele)
                                                                                {
                                                                                    case "Street":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 23] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "BuildingIdentifier":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 24] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "SuiteIdentifier":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 25] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "FloorIdentifier":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 26] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "DistrictName":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 27] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "POB":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 28] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "PostCode":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 29] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "City":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 30] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                    case "CountrySubentity":
                                                                                        {
                                                                                            lstSubOwnerIND[iLegalAddrInd, 31] = Street.Value;
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }
                                                                            break;

                                                                        }
                                                                }

                                                            }
                                                            iLegalAddrInd++;
                                                            break;
                                                        }

                                                    // Each Nationality takes its own row, in column 32.
                                                    case "Nationality":
                                                        {
                                                            lstSubOwnerIND[iNatInd, 0] = "1";
                                                            lstSubOwnerIND[iNatInd, 1] = (RGCnt).ToString();
                                                            lstSubOwnerIND[iNatInd, 2] = RGARCnt.ToString();
                                                            lstSubOwnerIND[iNatInd, 3] = iCntr.ToString();
                                                            lstSubOwnerIND[iNatInd, 32] = ResCountryCodeele.Value;
                                                            iNatInd++;
                                                            break;
                                                        }

                                                    case "BirthInfo":
                                                        {
                                                            lstSubOwnerIND[iBirthInfoInd, 0] = "1";
                                                            lstSubOwnerIND[iBirthInfoInd, 1] = (RGCnt).ToString();
                                                            lstSubOwnerIND[iBirthInfoInd, 2] = RGARCnt.ToString();

                                                            // Birth fields are BirthDate 33, City 34 and
                                                            // CitySubentity 35, with CountryInfo's CountryCode
                                                            // 36 and FormerCountryName 37; BirthDate is copied
                                                            // as text.
                                                            foreach (XElement BirthInfoele in ResCountryCodeele.Elements())
                                                            {
                                                                strele = BirthInfoele.Name.LocalName;
                                                                switch (strele)
                                                                {
                                                                    case "BirthDate":
                                                                        {
                                                                            lstSubOwnerIND[iBirthInfoInd, 33] = BirthInfoele.Value;

                                                                            break;
                                                                        }
                                                                    case "City":
                                                                        {
                                                                            lstSubOwnerIND[iBirthInfoInd, 34] = BirthInfoele.Value;
                                                                            break;
                                                                        }
                                                                    case "CitySubentity":
                                                                        {
                                                                            lstSubOwnerIND[iBirthInfoInd, 35] = BirthInfoele.Value;
                                                                            break;
                                                                        }
                                                                    case "CountryInfo":
                                                                        {

                                                                            foreach (XElement CountryInfoele in BirthInfoele.Elements())
                                                                            {
                                                                                strele = CountryInfoele.Name.LocalName;
                                                                                switch (strele)
                                                                                {
                                                                                    case "CountryCode":
                                                                                        {
                                                                                            lstSubOwnerIND[iBirthInfoInd, 36] = CountryInfoele.Value;

                                                                                            break;
                                                                                        }
                                                                                    case "FormerCountryName":
                                                                                        {
                                                                                            lstSubOwnerIND[iBirthInfoInd, 37] = CountryInfoele.Value;
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }

                                                                            break;
                                                                        }
                                                                }

                                                            }
                                                            iBirthInfoInd++;
                                                            break;
                                                        }
                                                }
                                            }
                                            break;
                                        }
                                }
                            }

                            // Advances the person number only after all of this person's children
                            // are written.
                            iCntr++;
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Ends the Excel process behind eobj. It maps Excel's main window handle to a process id,
        /// kills the running process named Excel with that id, and leaves every other Excel process
        /// running. Every Process object the lookup returns is disposed.
        /// </summary>
        public void ExcelKiller(ApplicationClass eobj)
        {
            uint processID;
            // Hwnd is read through the live automation object, so this must run while Excel is
            // still running and before its wrapper is released.
            GetWindowThreadProcessId((IntPtr)eobj.Application.Hwnd, out processID);
            // Looks processes up by name without extension; each returned Process holds an OS
            // handle, which is why the loop disposes every one.
            Process[] procs = Process.GetProcessesByName("Excel");

            for (int i = 0; i < procs.Length; i++)
            {
                Process proc = procs[i];
                // Matching on the id is what keeps other Excel instances alive. The Win32 id is a
                // uint and Process.Id is an int, so it is cast for the comparison.
                if (proc.Id == (int)processID)
                    proc.Kill();
                proc.Dispose();
            }
        }
        public static int iRGSNo = 0;
        public static int iRGINo = 0;
        public static int iARACHO = 0;
        public static int iARSOW = 0;
        public static int iPR = 0;
        public static int iARAHI = 0;
       #endregion
    }
}
