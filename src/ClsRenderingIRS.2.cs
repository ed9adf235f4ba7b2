/*
 * Renders a FATCA XML return into an Excel workbook that starts as a copy of a template. The entry
 * method checks the root, walks the MessageSpec and FATCA branches in document order and hands
 * each element to a static filler. Header and reporting FI data are written straight to their
 * sheets. Every other section fills a string grid whose rows carry a constant "1", the 1-based
 * reporting group number and, for account data, the account report number, so rows on different
 * sheets can be matched. Fillers that append find their next free row by counting rows whose first
 * column is set. Each grid is then copied to its sheet from Excel row 6, and the workbook is saved
 * to the output path.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CommonClass;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using MySql.Data.MySqlClient;
using NPOI.XSSF.UserModel;
using System.Xml;
using System.Configuration;

namespace FATCA_Return
{
    /// <summary>
    /// Holds the static counters below and the fillers. Every grid is a local of the entry method
    /// and is passed to the fillers as an argument, so grid contents last for one rendering call
    /// while the static counters keep their values across calls.
    /// </summary>
    class ClsRenderingIRS
    {
        /// <summary>
        /// Static, so one value is shared by every instance and carries over from one rendering
        /// call to the next. Sponsor and Intermediary each add one per call. No grid row or sheet
        /// cell depends on it.
        /// </summary>
        public static int iRGSNo = 0;
        public static int iRGINo = 0;
        public static int iARACHO = 0;
        public static int iARSOW = 0;
        public static int iPR = 0;
        public static int iARAHI = 0;
        /// <summary>
        /// Entry point. StrExcelFileOut is replaced by the rendered workbook. The XML must have a
        /// FATCA_OECD root, matched by local name, so any namespace is accepted. Filling runs in
        /// one pass over the XML and copying to sheets runs in a second pass. The counters gathered
        /// in the first pass (account reports, payments) size the copy ranges of the second. Any
        /// exception reaches the caller after the finally block runs.
        /// </summary>
        public void XmlToExcelRendering(string XMLfile,string StrExcelFileOut)
        {
            try
            {
                // Built by plain concatenation: the application base directory, the Path app
                // setting, a fixed folder segment and the template file name. The template is only
                // read. All edits go to the in-memory workbook, which is saved under
                // StrExcelFileOut.
                string StrExcelFile = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + "1001" + "\\FATCARenderingTemp.xlsx";
                // The whole template is loaded into memory, so each sheet fetched below is the
                // template's own sheet. Rows above Excel row 6 keep their template content, except
                // row 4 of Message Header, which MessageSpec writes.
                IWorkbook workbook = new XSSFWorkbook(File.OpenRead(StrExcelFile));
                // Sheets are fetched by exact name. NPOI returns null for a name the template
                // lacks, and the first CreateRow on that sheet then throws, which sends the
                // exception to the caller through the catch block.
                ISheet WsMH = workbook.GetSheet("Message Header");
                ISheet WsFRDOC = workbook.GetSheet("FATCA FI-DocSpecs");
                ISheet WsFRF = workbook.GetSheet("FATCA - ReportingFI");
                ISheet WsRGSD = workbook.GetSheet("ReportingGroup-DocSpecs-Sponsor");
                ISheet WsRGS = workbook.GetSheet("ReportingGroup-Sponsor");
                ISheet WsRGID = workbook.GetSheet("ReportingGroup-DocSpecs-Inter");
                ISheet WsRGI = workbook.GetSheet("ReportingGroup-Intermediary");
                ISheet WsS = workbook.GetSheet("NilReport");
                // The AccountReport sheet receives lstAR. lstARIND is copied to the individual
                // account holder sheet held in WsAHI.
                ISheet WsARIND = workbook.GetSheet("AccountReport");
                ISheet WsARCHO = workbook.GetSheet("AR_Payment");
                ISheet WsAHI = workbook.GetSheet("AR_AccountHolder - Individual");
                ISheet WsAHO = workbook.GetSheet("AR_AccountHolder- Organisation");
                ISheet WsSOI = workbook.GetSheet("AR_SubOwner- Individual");
                ISheet WsSOW = workbook.GetSheet("AR_SubOwner- Organisation");
                ISheet WsPR = workbook.GetSheet("PoolReport");

                // Loads the whole XML into memory. Every name match below uses LocalName, so
                // prefixes and namespaces in the file do not change which branch runs.
                XDocument doc = XDocument.Load(XMLfile);
                int j = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "FATCA").Count();
                int i = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Sponsor").Count();
                int k = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Intermediary").Count();
                // These counts use DescendantsAndSelf().Elements(), which visits each element
                // below the root once, so each count is the number of elements with that local
                // name at any depth. arcount sets how many AccountReport sheet rows are copied.
                // lstAR rows are indexed by iRGARC, which advances once per AccountReport handled
                // inside a ReportingGroup.
                int arcount = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "AccountReport").Count();
                // prcount sizes lstPR exactly. PoolReport appends one row for each PoolReport
                // element whose fields each appear once, so the grid fills with no spare row.
                int prcount = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "PoolReport").Count();
                int nilcount = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "NilReport").Count();
                int n = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "Individual").Count();
                // rgcount sizes the three grids indexed by group: lstRGSDOC, lstRGIDOC and lstS.
                // Example: a FATCA element with two ReportingGroup children gives rgcount 2, so
                // each of those grids has rows 0 and 1, matching iSendRG values 0 and 1.
                int rgcount = doc.Root.DescendantsAndSelf().Elements().Where(d => d.Name.LocalName == "ReportingGroup").Count();
                // One row per reporting group, indexed by the group index, so a group without a
                // Sponsor leaves its row empty.
                string[,] lstRGSDOC = new string[rgcount, 7];
                // Sponsor appends to this grid, so its 100000 rows bound how many sponsor rows one
                // file can produce. Of its 22 columns, the copy below writes columns 0 to 18,
                // which are all the columns Sponsor fills.
                string[,] lstRGS = new string[100000, 22];
                // As with the sponsor doc grid, the rows are indexed by group index, one per
                // reporting group.
                string[,] lstRGIDOC = new string[rgcount, 6];
                // Intermediary appends to this grid in the same layout as lstRGS. Columns 0 to 18
                // of its 21 are copied to the sheet.
                string[,] lstRGI = new string[100000, 21];
                // Row r holds the AccountReport handled when iRGARC was r, so account reports are
                // counted across all groups in document order. Columns 0 to 17 are copied.
                string[,] lstAR = new string[100000, 18];
                // Row r holds the (r + 1)-th Payment element handled in the file, counted by
                // iRGARCNT across all account reports.
                string[,] lstARCHO = new string[100000, 7];
                // Individual account holder rows appended by AccHolderIND. Columns 0 to 36 of its
                // 42 are copied to the individual account holder sheet.
                string[,] lstARIND = new string[100000, 42];
                // Organisation account holder rows appended by AccHolderORG. Columns 0 to 19 are
                // copied.
                string[,] lstAHO = new string[100000, 22];
                // Individual substantial owner rows appended by AccSubOwnerIND. All 38 columns, A
                // to AL, are copied.
                string[,] lstSOI = new string[100000, 38];
                // Organisation substantial owner rows appended by AccSubOwnerORG. Columns 0 to 20
                // are copied.
                string[,] lstSOW = new string[100000, 22];
                // One row per PoolReport element in the file. PoolReport appends to it from the
                // first free row.
                string[,] lstPR = new string[prcount, 10];
                // Indexed by group index and sized by the number of reporting groups in the file.
                string[,] lstS = new string[rgcount, 8];
                // Holds the local name being switched on. The same variable is reused at every
                // nesting level, so after an inner switch it no longer names the outer element.
                string XMLRed = "";
                // 0-based index of the current ReportingGroup among the FATCA element's
                // ReportingGroup children. Fillers index the per-group grids with it and write it
                // plus one as the group number.
                int iSendRG = 0;
                // 0-based count of AccountReport elements handled so far across all groups, used
                // as the lstAR row. Example: the first account report in the file lands on row 0
                // and the fourth on row 3, whatever groups they belong to.
                int iRGARC = 0;
                // Payment row cursor shared by all account reports. Payment advances it through
                // ref. After the walk it equals the number of Payment elements handled, which sets
                // the AR_Payment copy range.
                int iRGARCNT = 0;
                // Not changed anywhere in this method, so ReportingFI and ReportingFIDOC always
                // receive 1 as their serial number.
                int iRGARCntlst = 1;

                // Checked after the grids are allocated but before any sheet is touched. A wrong
                // root writes no output file, and the finally block still runs on this return.
                if (doc.Root.Name.LocalName.ToString() != "FATCA_OECD")
                {
                    MessageBox.Show("Invalid Xml Input!!");
                    return;
                }

                // Only the root's direct children are switched on. MessageSpec and FATCA are
                // handled, and any other child is skipped.
                foreach (var node in doc.Root.Elements())
                {
                    XMLRed = node.Name.LocalName;
                    switch (XMLRed)
                    {
                        case "MessageSpec":
                            // Writes Message Header row 4 directly, with no grid in between. A
                            // second MessageSpec would write over the same row.
                            MessageSpec(WsMH, node);
                            break;
                        case "FATCA":                            
                            // Children of each FATCA element in document order. ReportingFI and
                            // ReportingGroup are handled, and anything else is skipped.
                            foreach (var nodeFATCA in node.Elements())
                            {
                                // Declared inside the loop, so it is 1 again for every FATCA
                                // child. Within a ReportingGroup it numbers account reports 1, 2,
                                // 3 and so on, and the next group starts again at 1. Example:
                                // groups holding two and three account reports number them 1, 2
                                // and then 1, 2, 3.
                                int iFatcaSrNo = 1;
                                XMLRed = nodeFATCA.Name.LocalName;
                                switch (XMLRed)
                                {
                                    case "ReportingFI":
                                        ReportingFI(WsFRF, nodeFATCA, iRGARCntlst);
                                        // ReportingFI is given the "FATCA - ReportingFI" sheet and
                                        // ReportingFIDOC the "FATCA FI-DocSpecs" sheet.
                                        // iRGARCntlst is still 1 here, so the serial
                                        // column reads "1". Both methods write from Excel row 6,
                                        // so a later ReportingFI in the same file replaces the
                                        // rows of an earlier one.
                                        ReportingFIDOC(WsFRDOC, nodeFATCA, iRGARCntlst);
                                        break;
                                    case "ReportingGroup":                                       
                                        // Children of the group are dispatched by name in document
                                        // order. A group can hold several AccountReport elements.
                                        // Its DocSpec rows and its nil-report row each take the
                                        // single grid row of that group, so a repeat within one
                                        // group overwrites the earlier values there.
                                        foreach (var nodeRG in nodeFATCA.Elements())
                                        {
                                            XMLRed = nodeRG.Name.LocalName;
                                            switch (XMLRed)
                                            {
                                                case "Sponsor":
                                                    // SponsorDOC writes the group's DocSpec row at index
                                                    // iSendRG. Sponsor then appends its country, TIN,
                                                    // name and address rows to lstRGS with the same
                                                    // group number, so the two sheets can be joined on
                                                    // that number.
                                                    SponsorDOC(lstRGSDOC, nodeRG, iSendRG);
                                                    Sponsor(lstRGS, nodeRG, iSendRG);
                                                    break;
                                                case "Intermediary":
                                                    // The same pair as for Sponsor. It writes the
                                                    // intermediary's DocSpec row and then appends its
                                                    // detail rows.
                                                    IntermediaryDOC(lstRGIDOC, nodeRG, iSendRG);
                                                    Intermediary(lstRGI, nodeRG, iSendRG);
                                                    break;
                                                case "AccountReport":
                                                    // All six account report fillers read the same
                                                    // AccountReport element. iFatcaSrNo is the report's
                                                    // number within the group, and iRGARC is its row in
                                                    // lstAR. The holder and sub-owner fillers do not use
                                                    // iRGARC as a row; they append at their own next
                                                    // free rows.
                                                    AccReport(lstAR, nodeRG, iSendRG, iFatcaSrNo, iRGARC);
                                                    // The payment cursor goes by ref because an account
                                                    // report may hold zero, one or several Payment
                                                    // elements, and rows from later reports must follow
                                                    // the last row written.
                                                    Payment(lstARCHO, nodeRG, iSendRG, iFatcaSrNo, ref iRGARCNT);
                                                    AccHolderIND(lstARIND, nodeRG, iSendRG, iFatcaSrNo, iRGARC);
                                                    AccHolderORG(lstAHO, nodeRG, iSendRG, iFatcaSrNo, iRGARC);
                                                    AccSubOwnerIND(lstSOI, nodeRG, iSendRG, iFatcaSrNo, iRGARC);
                                                    AccSubOwnerORG(lstSOW, nodeRG, iSendRG, iFatcaSrNo, iRGARC);
                                                    // Both counters advance only after all six fillers
                                                    // have run. Every row from this AccountReport
                                                    // therefore carries the same report number, and the
                                                    // next report moves to the next lstAR row.
                                                    iRGARC++;
                                                    iFatcaSrNo++;
                                                    break;
                                                case "NilReport":
                                                    // Fills row iSendRG of lstS, so the nil report sits
                                                    // on its group's row.
                                                    NilReport(lstS, nodeRG, iSendRG);
                                                    break;
                                                case "PoolReport":
                                                    // Appends to lstPR at its next free row, tagged with
                                                    // this group's number.
                                                    PoolReport(lstPR, nodeRG, iSendRG);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        // Advanced once per ReportingGroup, even for a group with
                                        // no handled children, so group numbers follow the order
                                        // of the groups in the file.
                                        iSendRG = iSendRG + 1;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
           

                // CellRangeAddress.ValueOf turns A1 notation into 0-based indices. Example: with
                // three reporting groups, "A6:G8" gives rows 5 to 7 and columns 0 to 6, which are
                // the seven columns of lstRGSDOC. Rows 1 to 5 of the template are left as they are.
                string rgcRange = "A6:G" + (5 + Math.Max(rgcount, 1));
                CellRangeAddress rgcRegion = CellRangeAddress.ValueOf(rgcRange);
                int rgcStartRow = rgcRegion.FirstRow;
                int rgcEndRow = rgcRegion.LastRow;
                int rgcStartColumn = rgcRegion.FirstColumn;
                int rgcEndColumn = rgcRegion.LastColumn;
                // With no ReportingGroup elements the grid is empty, so the range keeps one row
                // (ValueOf rejects a range that ends above its start) and the copy is skipped.
                if (lstRGSDOC.Length > 0)
                {
                    // rgc walks sheet rows from index 5, and rgc1 walks grid rows from 0. The two
                    // advance together, so grid row n lands on Excel row n + 6.
                    for (int rgc = rgcStartRow, rgc1 = 0; rgc <= rgcEndRow; rgc++, rgc1++)
                    {
                        // A row is created for every grid row in range, even an empty one. Cells
                        // are created under it only for grid values that are not empty.
                        IRow RGrowIndex = WsRGSD.CreateRow(rgc);
                        for (int rgcc = rgcStartColumn, rgcc1 = 0; rgcc <= rgcEndColumn; rgcc++, rgcc1++)
                        {
                            if (!string.IsNullOrEmpty(lstRGSDOC[rgc1, rgcc1]))
                            {
                                // GetRow returns the row just created, and GetCell after
                                // CreateCell returns the new cell. The value therefore goes into a
                                // fresh cell whose column is the grid column plus the range's
                                // first column, which is 0 for column A.
                                RGrowIndex = WsRGSD.GetRow(rgc);
                                ICell RGCRowColumn = RGrowIndex.CreateCell(rgcc);
                                if (RGrowIndex == null) break;
                                RGCRowColumn = RGrowIndex.GetCell(rgcc);
                                // SetCellValue with a string stores text, so numbers and dates
                                // from the XML appear as strings in the sheet.
                                RGCRowColumn.SetCellValue(lstRGSDOC[rgc1, rgcc1]);
                            }
                        }
                    }
                }

                // Covers all 100000 lstRGS rows. ValueOf gives rows 5 to 100004, so grid rows 0 to
                // 99999 map onto them one to one, and columns A to S are grid columns 0 to 18.
                string rgRange = "A6:S" + (100000 + 5);
                CellRangeAddress rgRegion = CellRangeAddress.ValueOf(rgRange);
                rgcStartRow = rgRegion.FirstRow;
                rgcEndRow = rgRegion.LastRow;
                rgcStartColumn = rgRegion.FirstColumn;
                rgcEndColumn = rgRegion.LastColumn;
                // All 100000 rows are created on the sheet, however many sponsor rows were filled.
                // Only non-empty grid cells get cells.
                for (int rgc = rgcStartRow, rgc1 = 0; rgc <= rgcEndRow; rgc++, rgc1++)
                {
                    IRow RGrowIndex = WsRGS.CreateRow(rgc);
                    for (int rgcc = rgcStartColumn, rgcc1 = 0; rgcc <= rgcEndColumn; rgcc++, rgcc1++)
                    {
                        if (!string.IsNullOrEmpty(lstRGS[rgc1, rgcc1]))
                        {
                            RGrowIndex = WsRGS.GetRow(rgc);
                            ICell RGCRowColumn = RGrowIndex.CreateCell(rgcc);
                            if (RGrowIndex == null) break;
                            RGCRowColumn = RGrowIndex.GetCell(rgcc);
                            RGCRowColumn.SetCellValue(lstRGS[rgc1, rgcc1]);
                        }
                    }
                }

                // Example: two reporting groups give "A6:F7", which covers the six columns of
                // lstRGIDOC.
                rgcRange = "A6:F" + (5 + Math.Max(rgcount, 1));
                rgcRegion = CellRangeAddress.ValueOf(rgcRange);
                rgcStartRow = rgcRegion.FirstRow;
                rgcEndRow = rgcRegion.LastRow;
                rgcStartColumn = rgcRegion.FirstColumn;
                rgcEndColumn = rgcRegion.LastColumn;
                // Skipped when the file has no ReportingGroup elements.
                if (lstRGIDOC.Length > 0)
                {
                    // Same pairing as the sponsor DocSpec copy: grid row n, the group with index
                    // n, goes to Excel row n + 6.
                    for (int rgc = rgcStartRow, rgc1 = 0; rgc <= rgcEndRow; rgc++, rgc1++)
                    {
                        IRow RGrowIndex = WsRGID.CreateRow(rgc);
                        for (int rgcc = rgcStartColumn, rgcc1 = 0; rgcc <= rgcEndColumn; rgcc++, rgcc1++)
                        {
                            if (!string.IsNullOrEmpty(lstRGIDOC[rgc1, rgcc1]))
                            {
                                RGrowIndex = WsRGID.GetRow(rgc);
                                ICell RGCRowColumn = RGrowIndex.CreateCell(rgcc);
                                if (RGrowIndex == null) break;
                                RGCRowColumn = RGrowIndex.GetCell(rgcc);
                                RGCRowColumn.SetCellValue(lstRGIDOC[rgc1, rgcc1]);
                            }
                        }
                    }
                }

                // Same full-height range for lstRGI. Columns A to S take grid columns 0 to 18,
                // which are all the columns Intermediary fills.
                rgRange = "A6:S" + (100000 + 5);
                rgRegion = CellRangeAddress.ValueOf(rgRange);
                rgcStartRow = rgRegion.FirstRow;
                rgcEndRow = rgRegion.LastRow;
                rgcStartColumn = rgRegion.FirstColumn;
                rgcEndColumn = rgRegion.LastColumn;
                for (int rgc = rgcStartRow, rgc1 = 0; rgc <= rgcEndRow; rgc++, rgc1++)
                {
                    IRow RGrowIndex = WsRGI.CreateRow(rgc);
                    for (int rgcc = rgcStartColumn, rgcc1 = 0; rgcc <= rgcEndColumn; rgcc++, rgcc1++)
                    {
                        if (!string.IsNullOrEmpty(lstRGI[rgc1, rgcc1]))
                        {
                            RGrowIndex = WsRGI.GetRow(rgc);
                            ICell RGCRowColumn = RGrowIndex.CreateCell(rgcc);
                            if (RGrowIndex == null) break;
                            RGCRowColumn = RGrowIndex.GetCell(rgcc);
                            RGCRowColumn.SetCellValue(lstRGI[rgc1, rgcc1]);
                        }
                    }
                }

                // 6 + arcount − 1 is the same end row as 5 + arcount, so there is one row per
                // AccountReport. Example: arcount = 4 gives "A6:R9", rows 5 to 8 and columns 0 to
                // 17, all 18 columns of lstAR. With arcount = 0 the range keeps one row, A6:R6,
                // which stays empty.
                string range = "A6:R" + (6 + Math.Max(arcount, 1) - 1);
                CellRangeAddress cr = CellRangeAddress.ValueOf(range);
                int aiftr = cr.FirstRow;
                int ailtr = cr.LastRow;
                int aiftc = cr.FirstColumn;
                int ailtc = cr.LastColumn;
                // Only grid rows below max(arcount, 1) are copied. When every AccountReport sits
                // directly under a ReportingGroup, iRGARC numbers the same elements that arcount
                // counts, so every filled row falls in range.
                for (int aio = aiftr, aio1 = 0; aio <= ailtr; aio++, aio1++)
                {
                    IRow airi = WsARIND.CreateRow(aio);
                    for (int aic = aiftc, aic1 = 0; aic <= ailtc; aic++, aic1++)
                    {
                        if (!string.IsNullOrEmpty(lstAR[aio1, aic1]))
                        {
                            airi = WsARIND.GetRow(aio);
                            ICell aici = airi.CreateCell(aic);
                            if (airi == null) break;
                            aici = airi.GetCell(aic);
                            aici.SetCellValue(lstAR[aio1, aic1]);
                        }
                    }
                }

                //iARCHO: one row per Payment, counted by iRGARCNT
                range = "A6:G" + (5 + Math.Max(iRGARCNT, 1));
                // Example: five payments across all account reports give iRGARCNT 5 and the range
                // "A6:G10", so grid rows 0 to 4 go to sheet rows 5 to 9. With no payments, the
                // range A6:G6 covers one empty row.
                cr = CellRangeAddress.ValueOf(range);
                int chftr = cr.FirstRow;
                int chltr = cr.LastRow;
                int chftc = cr.FirstColumn;
                int chltc = cr.LastColumn;

                // Empty grid cells are skipped. A payment without Type or PaymentTypeDesc
                // therefore leaves those cells absent rather than holding empty strings.
                for (int chairi = chftr, chaio = 0; chairi <= chltr; chairi++, chaio++)
                {
                    IRow airi = WsARCHO.CreateRow(chairi);
                    for (int chaic = chftc, chaic1 = 0; chaic <= chltc; chaic++, chaic1++)
                    {
                        if (!string.IsNullOrEmpty(lstARCHO[chaio, chaic1]))
                        {
                            airi = WsARCHO.GetRow(chairi);
                            ICell aici = airi.CreateCell(chaic);
                            if (airi == null) break;
                            aici = airi.GetCell(chaic);
                            aici.SetCellValue(lstARCHO[chaio, chaic1]);
                        }
                    }
                }

                //iARHI
                range = "A6:AK" + (100000 + 5);
                cr = CellRangeAddress.ValueOf(range);
                int ahiftr = cr.FirstRow;
                int ahiltr = cr.LastRow;
                int ahiftc = cr.FirstColumn;
                int ahiltc = cr.LastColumn;
                for (int ahio = ahiftr, ahio1 = 0; ahio <= ahiltr; ahio++, ahio1++)
                {
                    IRow ahiri = WsAHI.CreateRow(ahio);
                    for (int ahic = ahiftc, ahic1 = 0; ahic <= ahiltc; ahic++, ahic1++)
                    {
                        if (!string.IsNullOrEmpty(lstARIND[ahio1, ahic1]))
                        {
                            ahiri = WsAHI.GetRow(ahio);
                            ICell ahici = ahiri.CreateCell(ahic);
                            if (ahiri == null) break;
                            ahici = ahiri.GetCell(ahic);
                            ahici.SetCellValue(lstARIND[ahio1, ahic1]);
                        }
                    }
                }

                //iAHO
                range = "A6:T" + (100000 + 5);
                cr = CellRangeAddress.ValueOf(range);
                int ahoftr = cr.FirstRow;
                int aholtr = cr.LastRow;
                int ahoftc = cr.FirstColumn;
                int aholtc = cr.LastColumn;
                for (int ahoo = ahoftr, ahoo1 = 0; ahoo <= aholtr; ahoo++, ahoo1++)
                {
                    IRow ahori = WsAHO.CreateRow(ahoo);
                    for (int ahoc = ahoftc, ahoc1 = 0; ahoc <= aholtc; ahoc++, ahoc1++)
                    {
                        if (!string.IsNullOrEmpty(lstAHO[ahoo1, ahoc1]))
                        {
                            ahori = WsAHO.GetRow(ahoo);
                            ICell ahoci = ahori.CreateCell(ahoc);
                            if (ahori == null) break;
                            ahoci = ahori.GetCell(ahoc);
                            ahoci.SetCellValue(lstAHO[ahoo1, ahoc1]);
                        }
                    }
                }

                //iSOsW
                range = "A6:U" + (100000 + 5);
                cr = CellRangeAddress.ValueOf(range);
                int sowftr = cr.FirstRow;
                int sowltr = cr.LastRow;
                int sowftc = cr.FirstColumn;
                int sowltc = cr.LastColumn;
                for (int sowo = sowftr, sowo1 = 0; sowo <= sowltr; sowo++, sowo1++)
                {
                    IRow sowri = WsSOW.CreateRow(sowo);
                    for (int sowc = sowftc, sowc1 = 0; sowc <= sowltc; sowc++, sowc1++)
                    {
                        if (!string.IsNullOrEmpty(lstSOW[sowo1, sowc1]))
                        {
                            sowri = WsSOW.GetRow(sowo);
                            ICell sowci = sowri.CreateCell(sowc);
                            if (sowri == null) break;
                            sowci = sowri.GetCell(sowc);
                            sowci.SetCellValue(lstSOW[sowo1, sowc1]);
                        }
                    }
                }

                //iSOI
                range = "A6:AL" + (100000 + 5);
                cr = CellRangeAddress.ValueOf(range);
                int soiftr = cr.FirstRow;
                int soiltr = cr.LastRow;
                int soiftc = cr.FirstColumn;
                int soiltc = cr.LastColumn;
                for (int soio = soiftr, soio1 = 0; soio <= soiltr; soio++, soio1++)
                {
                    IRow soiri = WsSOI.CreateRow(soio);
                    for (int soic = soiftc, soic1 = 0; soic <= soiltc; soic++, soic1++)
                    {
                        if (!string.IsNullOrEmpty(lstSOI[soio1, soic1]))
                        {
                            soiri = WsSOI.GetRow(soio);
                            ICell soici = soiri.CreateCell(soic);
                            if (soiri == null) break;
                            soici = soiri.GetCell(soic);
                            soici.SetCellValue(lstSOI[soio1, soic1]);
                        }
                    }
                }


                // Columns A to H are the eight nil-report columns, with one row per reporting
                // group in the file.
                string nilRange = "A6:H" + (5 + Math.Max(rgcount, 1));
                CellRangeAddress cr2 = CellRangeAddress.ValueOf(nilRange);
                int niltr = cr2.FirstRow;
                int nilltr = cr2.LastRow;
                int niltc = cr2.FirstColumn;
                int nilltc = cr2.LastColumn;

                // lstS has rgcount × 8 entries, so this copy is skipped exactly when rgcount is 0.
                if (lstS.Length > 0)
                {
                    for (int nisrta = niltr, snta1 = 0; nisrta <= nilltr; nisrta++, snta1++)
                    {
                        IRow Snri = WsS.CreateRow(nisrta);
                        for (int snaic = niltc, snaic1 = 0; snaic <= nilltc; snaic++, snaic1++)
                        {
                            if (!string.IsNullOrEmpty(lstS[snta1, snaic1]))
                            {
                                Snri = WsS.GetRow(nisrta);
                                ICell Snci = Snri.CreateCell(snaic);
                                if (Snri == null) break;
                                Snci = Snri.GetCell(snaic);
                                Snci.SetCellValue(lstS[snta1, snaic1]);
                            }
                        }
                    }
                }


                // Columns A to J are columns 0 to 9 of lstPR, with one row per PoolReport element
                // in the file.
                string prRange = "A6:J" + (5 + Math.Max(prcount, 1));
                CellRangeAddress cr3 = CellRangeAddress.ValueOf(prRange);
                int prftr = cr3.FirstRow;
                int prltr = cr3.LastRow;
                int prftc = cr3.FirstColumn;
                int prltc = cr3.LastColumn;

                // lstPR has prcount × 10 entries, so the copy runs only when the file holds at
                // least one PoolReport.
                if (lstPR.Length > 0)
                {
                    for (int c = prftr, r = 0; c <= prltr; c++, r++)
                    {
                        IRow prri = WsPR.CreateRow(c);
                        for (int pr = prftc, prc1 = 0; pr <= prltc; pr++, prc1++)
                        {
                            if (!string.IsNullOrEmpty(lstPR[r, prc1]))
                            {
                                prri = WsPR.GetRow(c);
                                ICell prci = prri.CreateCell(pr);
                                if (prri == null) break;
                                prci = prri.GetCell(pr);
                                prci.SetCellValue(lstPR[r, prc1]);
                            }
                        }
                    }
                }



                // An existing output file is deleted before the new one is created. If the delete
                // throws, for example because the file is open elsewhere, the exception goes to
                // the caller and no new output is written.
                if (File.Exists(StrExcelFileOut))
                    File.Delete(StrExcelFileOut);
                // The stream is disposed when the block ends, so the file is complete before the
                // success message appears.
                using (FileStream fileData = File.Create(StrExcelFileOut))
                {
                    workbook.Write(fileData);
                }
                // Closes the workbook after it has been written. It is not used again in this
                // call.
                workbook.Close();

                // Reached only when every step above succeeded.
                MessageBox.Show("XML rendered successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // MessageBox.Show blocks until the user closes the message, so the audit record is
                // written after that. If the audit call throws, the output file already exists.
                ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "RENDER XML", "FATCA IRS", "RENDER XML", DateTime.Now, "XML Rendered successfully");
            }
            catch (Exception ex)
            {
                // Rethrows to the caller. The success message and the audit record are skipped,
                // and the output file may not exist.
                throw ex;
            }
            finally
            {
               
                // Runs on success, after the invalid-root return and after an exception.
                GC.Collect();
            }
        }
        /// <summary>
        /// Fills row RGCnt (the 0-based group index) of the intermediary DocSpec grid from the
        /// DocSpec children: column 0 "1", column 1 the group number RGCnt + 1, then DocTypeIndic,
        /// DocRefId, CorrMessageRefId and CorrDocRefId in columns 2 to 5. It reads no
        /// FilerCategory, which fits the grid's six columns. A second Intermediary in the same
        /// group overwrites the row.
        /// </summary>
        private static void IntermediaryDOC(string[,] lstSIDOC, XElement xele, int RGCnt)
        {
            try
            {
                // Only DocSpec children are read. The Intermediary's name, TIN and address are
                // left to Intermediary.
                foreach (var node in xele.Elements())
                {
                    var elementName = node.Name.LocalName;
                    switch (elementName)
                    {
                        case "DocSpec":
                            foreach (var nodeDocSpec in node.Elements())
                            {
                                elementName = nodeDocSpec.Name.LocalName;
                                switch (elementName)
                                {
                                    case "DocTypeIndic":
                                        // The two key columns are set only with DocTypeIndic, so a
                                        // DocSpec without it leaves values in the row but no keys.
                                        // Example: RGCnt 1 writes "1" and "2".
                                        lstSIDOC[RGCnt, 0] = "1";
                                        lstSIDOC[RGCnt, 1] = (RGCnt + 1).ToString();
                                        lstSIDOC[RGCnt, 2] = nodeDocSpec.Value;
                                        break;
                                    case "DocRefId":
                                        lstSIDOC[RGCnt, 3] = nodeDocSpec.Value;
                                        break;
                                    case "CorrMessageRefId":
                                        lstSIDOC[RGCnt, 4] = nodeDocSpec.Value;
                                        break;
                                    case "CorrDocRefId":
                                        lstSIDOC[RGCnt, 5] = nodeDocSpec.Value;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        default:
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
        /// Appends the Intermediary's ResCountryCode, TIN, Name and Address data to lstSI from the
        /// first free row. Each field kind has its own row cursor, so the first of each kind shares
        /// one row, the second of each kind the next row, and so on. The number of rows is the
        /// largest of the four counts. Each row written gets "1" in column 0 and the group number
        /// in column 1.
        /// </summary>
        private static void Intermediary(string[,] lstSI, XElement xele, int RGCnt)
        {
            int rowNoLastIdx = lstSI.GetLength(0);
            // Counts rows whose column 0 is set. Every row written below sets column 0, and rows
            // fill from 0 with no gaps, so the count is the index of the next free row. Example:
            // after an earlier intermediary filled rows 0 and 1, prow is 2.
            int prow = Enumerable.Range(0, rowNoLastIdx).Count(i => lstSI[i, 0] != null);
            // All cursors start at the first free row. intRow moves with tinRow and nameRow with
            // baseRow, so attributes land on the row of their element.
            int baseRow = prow, intRow = prow, tinRow = prow, addrRow = prow, nameRow = prow, resCntryRow = prow;
            // Turns the 0-based group index into the 1-based group number written to column 1.
            RGCnt = RGCnt + 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "ResCountryCode":
                        // The n-th ResCountryCode of this intermediary goes to row prow + n − 1,
                        // column 2.
                        lstSI[resCntryRow, 0] = "1";
                        lstSI[resCntryRow, 1] = RGCnt.ToString();
                        lstSI[resCntryRow, 2] = node.Value;
                        resCntryRow = resCntryRow + 1;
                        break;
                    case "TIN":
                        lstSI[tinRow, 0] = "1";
                        lstSI[tinRow, 1] = RGCnt.ToString();
                        // TIN text goes to column 3 of the TIN's row.
                        lstSI[tinRow, 3] = node.Value;
                        tinRow = tinRow + 1;
                        // HasAttributes is true for any attribute, so a TIN with attributes is
                        // expected to carry issuedBy. Its value goes to column 4 on the TIN's row,
                        // because intRow still equals that row here.
                        if (node.HasAttributes)
                        {
                            lstSI[intRow, 4] = node.Attribute("issuedBy").Value;
                        }
                        intRow = intRow + 1;
                        break;
                    case "Name":
                        lstSI[baseRow, 0] = "1";
                        lstSI[baseRow, 1] = RGCnt.ToString();
                        // Name text goes to column 6 and its nameType attribute to column 5.
                        // nameRow trails baseRow by one after the increment, so both values sit on
                        // the same row.
                        lstSI[baseRow, 6] = node.Value;
                        baseRow = baseRow + 1;
                        if (node.HasAttributes)
                        {
                            lstSI[nameRow, 5] = node.Attribute("nameType").Value;
                        }
                        nameRow = nameRow + 1;
                        break;
                    case "Address":
                        // Address rows get legalAddressType in column 8, CountryCode in 7,
                        // AddressFree in 9 and the AddressFix parts in 10 to 18, from Street
                        // through CountrySubentity.
                        lstSI[addrRow, 0] = "1";
                        lstSI[addrRow, 1] = RGCnt.ToString();
                        if (node.HasAttributes)
                        {
                            lstSI[addrRow, 8] = node.Attribute("legalAddressType").Value;
                        }
                        //structure and free
                        foreach (var nodeIns in node.Elements())
                        {
                            elementName = nodeIns.Name.LocalName;
                            switch (elementName)
                            {
                                case "CountryCode":
                                    lstSI[addrRow, 7] = nodeIns.Value;
                                    break;
                                case "AddressFree":
                                    lstSI[addrRow, 9] = nodeIns.Value;
                                    break;
                                case "AddressFix":
                                    // Only the named AddressFix children are mapped. A repeated
                                    // part overwrites the earlier value on the same row.
                                    foreach (var nodeTNSde in nodeIns.Elements())
                                    {
                                        elementName = nodeTNSde.Name.LocalName;
                                        switch (elementName)
                                        {
                                            case "Street":
                                                lstSI[addrRow, 10] = nodeTNSde.Value;
                                                break;
                                            case "BuildingIdentifier":
                                                lstSI[addrRow, 11] = nodeTNSde.Value;
                                                break;
                                            case "SuiteIdentifier":
                                                lstSI[addrRow, 12] = nodeTNSde.Value;
                                                break;
                                            case "FloorIdentifier":
                                                lstSI[addrRow, 13] = nodeTNSde.Value;
                                                break;
                                            case "DistrictName":
                                                lstSI[addrRow, 14] = nodeTNSde.Value;
                                                break;
                                            case "POB":
                                                lstSI[addrRow, 15] = nodeTNSde.Value;
                                                break;
                                            case "PostCode":
                                                lstSI[addrRow, 16] = nodeTNSde.Value;
                                                break;
                                            case "City":
                                                lstSI[addrRow, 17] = nodeTNSde.Value;
                                                break;
                                            case "CountrySubentity":
                                                lstSI[addrRow, 18] = nodeTNSde.Value;
                                                break;
                                            default:
                                                break;
                                        }
                                    }                                    
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Advanced once per Address, after all its children, so every part of one
                        // address stays on one row.
                        addrRow = addrRow + 1;
                        break;
                    default:
                        break;
                }
            }
            // Counts calls across rendering runs because the field is static.
            iRGSNo = iRGSNo + 1;
        }

        /// <summary>
        /// Same row layout as IntermediaryDOC for the group's sponsor DocSpec, plus FilerCategory
        /// in column 6, the seventh column of lstRGSDOC. Row RGCnt belongs to the group with index
        /// RGCnt, and a second Sponsor in one group overwrites it.
        /// </summary>
        public static void SponsorDOC(string[,] lstRGSDOC, XElement xele, int RGCnt)
        {
            try
            {
                foreach (var node in xele.Elements())
                {
                    var elementName = node.Name.LocalName;
                    switch (elementName)
                    {
                        case "DocSpec":
                            foreach (var nodeDocSpec in node.Elements())
                            {
                                elementName = nodeDocSpec.Name.LocalName;
                                switch (elementName)
                                {
                                    case "DocTypeIndic":
                                        // The key columns come with DocTypeIndic only. With RGCnt
                                        // 0 they read "1" and "1".
                                        lstRGSDOC[RGCnt, 0] = "1";
                                        lstRGSDOC[RGCnt, 1] = (RGCnt + 1).ToString();
                                        lstRGSDOC[RGCnt, 2] = nodeDocSpec.Value;
                                        break;
                                    case "DocRefId":
                                        lstRGSDOC[RGCnt, 3] = nodeDocSpec.Value;
                                        break;
                                    case "CorrMessageRefId":
                                        lstRGSDOC[RGCnt, 4] = nodeDocSpec.Value;
                                        break;
                                    case "CorrDocRefId":
                                        lstRGSDOC[RGCnt, 5] = nodeDocSpec.Value;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case "FilerCategory":
                            // FilerCategory is read from the Sponsor element itself, not from its
                            // DocSpec. It is set whatever the DocSpec holds, so a Sponsor with
                            // FilerCategory but no DocTypeIndic gives a row with column 6 filled
                            // and no key columns.
                            lstRGSDOC[RGCnt, 6] = node.Value;
                            break;
                        default:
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
        /// Builds the sponsor's detail rows in lstRGS the same way Intermediary does for lstRGI:
        /// per-kind cursors from the first free row, "1" in column 0 and the group number in column
        /// 1. Example: from row 0, a sponsor with one ResCountryCode, two TINs, one Name and one
        /// Address puts the country, first TIN, name and address on row 0 and the second TIN with
        /// its keys on row 1. The next sponsor starts at row 2.
        /// </summary>
        private static void Sponsor(string[,] lstSI, XElement xele, int RGCnt)
        {
            int rowNoLastIdx = lstSI.GetLength(0);
            // Scans all 100000 rows on each call. The count equals the next free row because rows
            // fill from 0 without gaps and each one sets column 0.
            int prow = Enumerable.Range(0, rowNoLastIdx).Count(i => lstSI[i, 0] != null);
            int baseRow = prow, intRow = prow, tinRow = prow, addrRow = prow, nameRow = prow, resCntryRow = prow;
            RGCnt = RGCnt + 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "ResCountryCode":
                        lstSI[resCntryRow, 0] = "1";
                        lstSI[resCntryRow, 1] = RGCnt.ToString();
                        lstSI[resCntryRow, 2] = node.Value;
                        resCntryRow = resCntryRow + 1;
                        break;
                    case "TIN":
                        lstSI[tinRow, 0] = "1";
                        lstSI[tinRow, 1] = RGCnt.ToString();
                        lstSI[tinRow, 3] = node.Value;
                        tinRow = tinRow + 1;
                        if (node.HasAttributes)
                        {                            
                           // Written on the row of the TIN just stored. intRow and tinRow start
                           // equal and each gains one per TIN, so intRow is that row here.
                           lstSI[intRow, 4] = node.Attribute("issuedBy").Value;                            
                        }
                        intRow = intRow + 1;                      
                        break;
                    case "Name":
                        lstSI[baseRow, 0] = "1";
                        lstSI[baseRow, 1] = RGCnt.ToString();
                        lstSI[baseRow, 6] = node.Value;
                        baseRow = baseRow + 1;
                        if (node.HasAttributes)
                        {
                            // nameRow trails baseRow by one here, so nameType joins its Name's row
                            // in column 5.
                            lstSI[nameRow, 5] = node.Attribute("nameType").Value;
                        }
                        nameRow = nameRow + 1;
                        break;
                    case "Address":
                        lstSI[addrRow, 0] = "1";
                        // Each Address opens a row keyed like the others. Column 8 takes
                        // legalAddressType when the element has attributes.
                        lstSI[addrRow, 1] = RGCnt.ToString();
                        if (node.HasAttributes)
                        {
                            lstSI[addrRow, 8] = node.Attribute("legalAddressType").Value;
                        }
                        //structure and free
                        foreach (var nodeIns in node.Elements())
                        {
                            elementName = nodeIns.Name.LocalName;
                            switch (elementName)
                            {
                                case "CountryCode":
                                    lstSI[addrRow, 7] = nodeIns.Value;
                                    break;
                                case "AddressFree":
                                    lstSI[addrRow, 9] = nodeIns.Value;
                                    break;
                                case "AddressFix":
                                    // AddressFix parts Street to CountrySubentity go to columns 10
                                    // to 18 of the Address row.
                                    foreach (var nodeTNSde in nodeIns.Elements())
                                    {
                                        elementName = nodeTNSde.Name.LocalName;
                                        switch (elementName)
                                        {
                                            case "Street":
                                                lstSI[addrRow, 10] = nodeTNSde.Value;
                                                break;
                                            case "BuildingIdentifier":
                                                lstSI[addrRow, 11] = nodeTNSde.Value;
                                                break;
                                            case "SuiteIdentifier":
                                                lstSI[addrRow, 12] = nodeTNSde.Value;
                                                break;
                                            case "FloorIdentifier":
                                                lstSI[addrRow, 13] = nodeTNSde.Value;
                                                break;
                                            case "DistrictName":
                                                lstSI[addrRow, 14] = nodeTNSde.Value;
                                                break;
                                            case "POB":
                                                lstSI[addrRow, 15] = nodeTNSde.Value;
                                                break;
                                            case "PostCode":
                                                lstSI[addrRow, 16] = nodeTNSde.Value;
                                                break;
                                            case "City":
                                                lstSI[addrRow, 17] = nodeTNSde.Value;
                                                break;
                                            case "CountrySubentity":
                                                lstSI[addrRow, 18] = nodeTNSde.Value;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }                                               
                        // One row per Address. Several CountryCode or AddressFree children in one
                        // Address overwrite each other.
                        addrRow = addrRow + 1;
                        break;
                    default:
                        break;
                }
            }
            // Static counter, shared with Intermediary and kept across rendering calls.
            iRGSNo = iRGSNo + 1;
        }

        /// <summary>
        /// Writes the reporting FI's DocSpec and FilerCategory as one row straight to the FATCA
        /// FI-DocSpecs sheet at Excel row 6. Columns A to F hold the serial number, DocTypeIndic,
        /// DocRefId, CorrMessageRefId, CorrDocRefId and FilerCategory. Each call rewrites that same
        /// row.
        /// </summary>
        private static void ReportingFIDOC(ISheet WsFRDOC, XElement xele, int iFatcaSrNo)
        {
            try
            {
                // A one-row grid local to this call, filled first and then copied to the sheet.
                string[,] lstFIDOC = new string[1, 6];

                foreach (var node in xele.Elements())
                {
                    var elementName = node.Name.LocalName;
                    switch (elementName)
                    {
                        case "DocSpec":
                            foreach (var nodeDocSpec in node.Elements())
                            {
                                elementName = nodeDocSpec.Name.LocalName;
                                switch (elementName)
                                {
                                    case "DocTypeIndic":
                                        // The serial number is stored only together with
                                        // DocTypeIndic.
                                        lstFIDOC[0, 0] = iFatcaSrNo.ToString();
                                        lstFIDOC[0, 1] = nodeDocSpec.Value;
                                        break;
                                    case "DocRefId":
                                        lstFIDOC[0, 2] = nodeDocSpec.Value;
                                        break;
                                    case "CorrMessageRefId":
                                        lstFIDOC[0, 3] = nodeDocSpec.Value;
                                        break;
                                    case "CorrDocRefId":
                                        lstFIDOC[0, 4] = nodeDocSpec.Value;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case "FilerCategory":
                            // Read from the ReportingFI element itself, outside DocSpec.
                            lstFIDOC[0, 5] = node.Value;
                            break;
                        default:
                            break;
                    }
                }

                // A fixed single row: row index 5, columns 0 to 5.
                string rgcRange = "A6:F6";
                CellRangeAddress rgcRegion = CellRangeAddress.ValueOf(rgcRange);
                int rgcStartRow = rgcRegion.FirstRow;
                int rgcEndRow = rgcRegion.LastRow;
                int rgcStartColumn = rgcRegion.FirstColumn;
                int rgcEndColumn = rgcRegion.LastColumn;
                // No empty check here. Every cell from A6 to F6 is created and set, including
                // cells for fields the XML lacks.
                for (int rgc = rgcStartRow, rgc1 = 0; rgc <= rgcEndRow; rgc++, rgc1++)
                {
                    IRow RGrowIndex = WsFRDOC.CreateRow(rgc);
                    for (int rgcc = rgcStartColumn, rgcc1 = 0; rgcc <= rgcEndColumn; rgcc++, rgcc1++)
                    {
                        RGrowIndex = WsFRDOC.GetRow(rgc);
                        ICell RGCRowColumn = RGrowIndex.CreateCell(rgcc);
                        if (RGrowIndex == null) break;
                        RGCRowColumn = RGrowIndex.GetCell(rgcc);
                        RGCRowColumn.SetCellValue(lstFIDOC[rgc1, rgcc1]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the ReportingFI's identity data straight to the FATCA - ReportingFI sheet from
        /// Excel row 6, one row per position: the n-th ResCountryCode, TIN, Name and Address all go
        /// to row n. Columns hold the serial, ResCountryCode, TIN, issuedBy, nameType, Name,
        /// address CountryCode, legalAddressType, AddressFree and the AddressFix parts in 9 to 17.
        /// </summary>
        private static void ReportingFI(ISheet WsFRF, XElement xele, int iFatcaSrNo)
        {
            try
            {
                // The row count is the largest of the ResCountryCode, TIN, Name and Address
                // counts.
                int[] iArray = new int[4] { FunPriGetCountofChildEle(xele, "ResCountryCode"),
                      FunPriGetCountofChildEle(xele, "TIN"),FunPriGetCountofChildEle(xele, "Name")
                      ,FunPriGetCountofChildEle(xele, "Address"),   };
                // Example: one ResCountryCode, two TINs, one Name and one Address give counts 1,
                // 2, 1 and 1, so iMax is 2 and both the grid and the sheet range have two rows.
                int iMax = iArray.Max();

                // Eighteen columns, matching the A to R range copied below.
                string[,] lstFI = new string[iMax, 18];
                // Every row gets the serial number, even a row filled only by a second TIN or
                // Name.
                for (int i = 0; i < iMax; i++)
                    lstFI[i, 0] = iFatcaSrNo.ToString();
                // Each field kind has its own row cursor starting at 0. iIssuedBy, iNameType and
                // iLegal move with iTIN, iName and iAddress.
                int iResCountryCode = 0, iTIN = 0, iName = 0, iAddress = 0;
                int iIssuedBy = 0, iNameType = 0, iLegal = 0;
                foreach (var node in xele.Elements())
                {
                    var elementName = node.Name.LocalName;
                    switch (elementName)
                    {
                        case "ResCountryCode":
                            // The n-th ResCountryCode goes to row n − 1, column 1.
                            lstFI[iResCountryCode, 1] = node.Value;
                            iResCountryCode = iResCountryCode + 1;
                            break;
                        case "TIN":
                            lstFI[iTIN, 2] = node.Value;
                            iTIN = iTIN + 1;
                            if (node.HasAttributes)
                            {
                                // issuedBy joins its TIN in column 3. iTIN has just advanced while
                                // iIssuedBy has not, so iIssuedBy is the TIN's row.
                                lstFI[iIssuedBy, 3] = node.Attribute("issuedBy").Value;
                            }
                            iIssuedBy = iIssuedBy + 1;
                            break;
                        case "Name":
                            lstFI[iName, 5] = node.Value;
                            iName = iName + 1;
                            if (node.HasAttributes)
                            {
                                // iNameType moves with iName, so nameType sits on the row of its
                                // Name.
                                lstFI[iNameType, 4] = node.Attribute("nameType").Value;
                            }
                            iNameType = iNameType + 1;
                            break;
                        case "Address":
                            if (node.HasAttributes)
                            {
                                // legalAddressType goes on the address row before the address's
                                // children are read.
                                lstFI[iLegal, 7] = node.Attribute("legalAddressType").Value;
                            }
                            //structure and free
                            foreach (var nodeIns in node.Elements())
                            {
                                elementName = nodeIns.Name.LocalName;
                                switch (elementName)
                                {
                                    case "CountryCode":
                                        // CountryCode goes to column 6, AddressFree to 8 and the
                                        // AddressFix parts to 9 to 17. Children with other names
                                        // match no case and are skipped.
                                        lstFI[iAddress, 6] = nodeIns.Value;
                                        break;
                                    case "AddressFree":
                                        lstFI[iAddress, 8] = nodeIns.Value;
                                        break;
                                    case "AddressFix":
                                        foreach (var ins in nodeIns.Elements())
                                        {
                                            elementName = ins.Name.LocalName;
                                            switch (elementName)
                                            {
                                                case "Street":
                                                    lstFI[iAddress, 9] = ins.Value;
                                                    break;
                                                case "BuildingIdentifier":
                                                    lstFI[iAddress, 10] = ins.Value;
                                                    break;
                                                case "SuiteIdentifier":
                                                    lstFI[iAddress, 11] = ins.Value;
                                                    break;
                                                case "FloorIdentifier":
                                                    lstFI[iAddress, 12] = ins.Value;
                                                    break;
                                                case "DistrictName":
                                                    lstFI[iAddress, 13] = ins.Value;
                                                    break;
                                                case "POB":
                                                    lstFI[iAddress, 14] = ins.Value;
                                                    break;
                                                case "PostCode":
                                                    lstFI[iAddress, 15] = ins.Value;
                                                    break;
                                                case "City":
                                                    lstFI[iAddress, 16] = ins.Value;
                                                    break;
                                                case "CountrySubentity":
                                                    lstFI[iAddress, 17] = ins.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            // Advanced once per Address, after all its children, together with
                            // iLegal.
                            iAddress = iAddress + 1;
                            iLegal = iLegal + 1;
                            iFatcaSrNo++;
                            break;
                    }
                }
                // Example: iMax 2 gives "A6:R7", which is sheet rows 5 and 6 filled from grid rows
                // 0 and 1.
                string rgcRange = "A6:R" + (6 + (iMax - 1));
                CellRangeAddress rgcRegion = CellRangeAddress.ValueOf(rgcRange);
                int rgcStartRow = rgcRegion.FirstRow;
                int rgcEndRow = rgcRegion.LastRow;
                int rgcStartColumn = rgcRegion.FirstColumn;
                int rgcEndColumn = rgcRegion.LastColumn;
                // Copies the grid with no empty check, so cells are created for absent fields too.
                for (int rgc = rgcStartRow, rgc1 = 0; rgc <= rgcEndRow; rgc++, rgc1++)
                {
                    IRow RGrowIndex = WsFRF.CreateRow(rgc);
                    for (int rgcc = rgcStartColumn, rgcc1 = 0; rgcc <= rgcEndColumn; rgcc++, rgcc1++)
                    {
                        RGrowIndex = WsFRF.GetRow(rgc);
                        ICell RGCRowColumn = RGrowIndex.CreateCell(rgcc);
                        if (RGrowIndex == null) break;
                        RGCRowColumn = RGrowIndex.GetCell(rgcc);
                        RGCRowColumn.SetCellValue(lstFI[rgc1, rgcc1]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts elements at any depth under xele whose local name matches, whatever their
        /// namespace. ReportingFI fills rows from direct children only, so when a name also occurs
        /// deeper, the count can exceed the rows used and the extra rows hold only the serial.
        /// </summary>
        private static int FunPriGetCountofChildEle(XElement xele, string eleName)
        {
            return xele.Descendants().Where(d => d.Name.LocalName == eleName).Count();
        }
        /// <summary>
        /// Copies the MessageSpec children into Excel row 4 of Message Header, one fixed column
        /// each, from SendingCompanyIN in A to Timestamp in J. Unknown children are ignored. A
        /// repeated child overwrites the earlier value because the grid has one row.
        /// </summary>
        private static void MessageSpec(ISheet WsMH, XElement xele)
        {
            try
            {
                string[,] lstMS = new string[1, 10];
                foreach (var node in xele.Elements())
                {
                    var MessageSpec = node.Name.LocalName;
                    switch (MessageSpec)
                    {
                        case "SendingCompanyIN":
                            lstMS[0, 0] = node.Value;
                            break;
                        case "TransmittingCountry":
                            lstMS[0, 1] = node.Value;
                            break;
                        case "ReceivingCountry":
                            lstMS[0, 2] = node.Value;
                            break;
                        case "MessageType":
                            lstMS[0, 3] = node.Value;
                            break;
                        case "Warning":
                            lstMS[0, 4] = node.Value;
                            break;
                        case "Contact":
                            lstMS[0, 5] = node.Value;
                            break;
                        case "MessageRefId":
                            lstMS[0, 6] = node.Value;
                            break;
                        case "CorrMessageRefId":
                            lstMS[0, 7] = node.Value;
                            break;
                        case "ReportingPeriod":
                            lstMS[0, 8] = node.Value;
                            break;
                        case "Timestamp":
                            lstMS[0, 9] = node.Value;
                            break;
                    }
                }
                // Row index 3, columns 0 to 9: the ten grid columns.
                string mhRange = "A4:J4";
                CellRangeAddress mhRegion = CellRangeAddress.ValueOf(mhRange);
                int mhStartRow = mhRegion.FirstRow;
                int mhEndRow = mhRegion.LastRow;
                int mhStartColumn = mhRegion.FirstColumn;
                int mhEndColumn = mhRegion.LastColumn;
                // Every cell of A4:J4 is written, including cells for absent fields.
                for (int mh = mhStartRow, mh1 = 0; mh <= mhEndRow; mh++, mh1++)
                {
                    IRow IDLYrowIndex1 = WsMH.CreateRow(mh);
                    for (int mhc = mhStartColumn, mhc1 = 0; mhc <= mhEndColumn; mhc++, mhc1++)
                    {
                        IDLYrowIndex1 = WsMH.GetRow(mh);
                        ICell IDLYRowColumn2 = IDLYrowIndex1.CreateCell(mhc);
                        if (IDLYrowIndex1 == null) break;
                        IDLYRowColumn2 = IDLYrowIndex1.GetCell(mhc);
                        IDLYRowColumn2.SetCellValue(lstMS[mh1, mhc1]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fills row RGCnt of lstS for a group's NilReport. Column 0 holds "1", columns 1 and 2
        /// both hold the group number, columns 3 and 4 hold DocTypeIndic and DocRefId, and column 7
        /// holds NoAccountToReport. Columns 5 and 6 are not filled here. A second NilReport in the
        /// same group overwrites the row.
        /// </summary>
        private static void NilReport(string[,] lstNil, XElement xele, int RGCnt)
        {
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "NoAccountToReport":
                        // The key columns come with NoAccountToReport only. Example: RGCnt 0
                        // writes "1", "1" and "1" in columns 0 to 2.
                        lstNil[RGCnt, 0] = "1";
                        lstNil[RGCnt, 1] = (RGCnt + 1).ToString();
                        lstNil[RGCnt, 2] = (RGCnt + 1).ToString();
                        lstNil[RGCnt, 7] = node.Value;
                        break;
                    case "DocSpec":
                        foreach (var nodeDocSpec in node.Elements())
                        {
                            elementName = nodeDocSpec.Name.LocalName;
                            switch (elementName)
                            {
                                case "DocTypeIndic":
                                    // Only DocTypeIndic and DocRefId are read from the DocSpec.
                                    lstNil[RGCnt, 3] = nodeDocSpec.Value;
                                    break;
                                case "DocRefId":
                                    lstNil[RGCnt, 4] = nodeDocSpec.Value;
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Appends one lstPay row per Payment child of the AccountReport, starting at the shared
        /// cursor. Column 0 holds "1", column 1 the group number and column 2 the report number
        /// within the group, then the amount, currCode, Type and PaymentTypeDesc fill columns 3 to
        /// 6. The cursor is passed by ref so rows from later reports follow.
        /// </summary>
        private static void Payment(string[,] lstPay, XElement xele, int RGCnt, int RGARCnt, ref int RGARPaymentCnt)
        {
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "Payment":
                        foreach (var nodeIns in node.Elements())
                        {
                            elementName = nodeIns.Name.LocalName;
                            switch (elementName)
                            {
                                case "PaymentAmnt":
                                    // The key columns are written with PaymentAmnt. A Payment
                                    // without PaymentAmnt still takes a row but carries no keys.
                                    lstPay[RGARPaymentCnt, 0] = "1";
                                    lstPay[RGARPaymentCnt, 1] = (RGCnt + 1).ToString();
                                    lstPay[RGARPaymentCnt, 2] = RGARCnt.ToString();
                                    lstPay[RGARPaymentCnt, 3] = nodeIns.Value;
                                    if (nodeIns.HasAttributes)
                                    {
                                        // currCode is read only when the amount element has
                                        // attributes.
                                        lstPay[RGARPaymentCnt, 4] = nodeIns.Attribute("currCode").Value;
                                    }
                                    break;
                                case "Type":
                                    lstPay[RGARPaymentCnt, 5] = nodeIns.Value;
                                    break;
                                case "PaymentTypeDesc":
                                    lstPay[RGARPaymentCnt, 6] = nodeIns.Value;
                                    break;
                            }
                        }
                        break;
                    default:
                        // continue skips the cursor increment, so children other than Payment
                        // (DocSpec, AccountNumber and so on) take no rows.
                        continue;
                }
                // Reached only after a Payment, which gives exactly one row per Payment. Example:
                // reports with two payments and then one payment leave the cursor at 3, with rows
                // 0 to 2 filled.
                RGARPaymentCnt += 1;
            }
        }
        /// <summary>
        /// Appends the individual holder data of one AccountReport to lstARIND from its first free
        /// row. Per-kind row cursors cover ResCountryCode, TIN, Name, Address, Nationality and
        /// BirthInfo, and every row is keyed by "1", the group number and the report number within
        /// the group. A report whose holder is an Organisation adds no rows here. Columns: 3
        /// country, 4 and 5 TIN and issuedBy, 6 to 18 name, 19 to 30 address, 31 nationality, 32 to
        /// 36 birth.
        /// </summary>
        private static void AccHolderIND(string[,] lstARIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            int prow;
            // Counts keyed rows. Every row written below sets column 0, so the count is the first
            // row after the holders of earlier reports.
            prow = Enumerable.Range(0, lstARIND.GetLength(0)).Count(i => lstARIND[i, 0] != null);
            // The cursors are set once per call and are not reset per Individual. Two Individual
            // elements in one AccountReport therefore continue each kind's rows instead of
            // starting a fresh block.
            int resCntryRow = prow, TINRow = prow, IssuedByRow = prow, mNameRow = prow, AddressRow = prow, NationalityRow = prow, BirthInfoRow = prow;
            // The 0-based group index becomes the 1-based group number written to column 1.
            RGCnt = RGCnt + 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "AccountHolder":
                        foreach (var nodeOrg in node.Elements())
                        {
                            elementName = nodeOrg.Name.LocalName;
                            switch (elementName)
                            {
                                case "Individual":
                                    foreach (var nodeIns in nodeOrg.Elements())
                                    {
                                        elementName = nodeIns.Name.LocalName;
                                        switch (elementName)
                                        {
                                            case "ResCountryCode":
                                                // Example: a holder starting at row 4 with two
                                                // ResCountryCode elements puts them on rows 4 and 5,
                                                // each with its own key columns.
                                                lstARIND[resCntryRow, 0] = "1";
                                                lstARIND[resCntryRow, 1] = (RGCnt).ToString();
                                                lstARIND[resCntryRow, 2] = RGARCnt.ToString();
                                                lstARIND[resCntryRow, 3] = nodeIns.Value;
                                                resCntryRow += 1;
                                                break;
                                            case "TIN":
                                                lstARIND[TINRow, 0] = "1";
                                                lstARIND[TINRow, 1] = (RGCnt).ToString();
                                                lstARIND[TINRow, 2] = RGARCnt.ToString();
                                                lstARIND[TINRow, 4] = nodeIns.Value;
                                                TINRow += 1;
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // issuedBy lands in column 5 of the TIN's row,
                                                    // because IssuedByRow trails TINRow by one at this
                                                    // point.
                                                    lstARIND[IssuedByRow, 5] = nodeIns.Attribute("issuedBy").Value;
                                                }
                                                IssuedByRow += 1;
                                                break;
                                            case "Name":
                                                lstARIND[mNameRow, 0] = "1";
                                                lstARIND[mNameRow, 1] = (RGCnt).ToString();
                                                lstARIND[mNameRow, 2] = RGARCnt.ToString();
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // nameType goes to column 8 of the Name row, between
                                                    // Title and the first-name columns.
                                                    lstARIND[mNameRow, 8] = nodeIns.Attribute("nameType").Value;
                                                }
                                                // Name parts come from child elements. FirstName,
                                                // MiddleName and LastName each have an xnlNameType
                                                // column just before their value column.
                                                foreach (var nodeNAme in nodeIns.Elements())
                                                {
                                                    elementName = nodeNAme.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "PrecedingTitle":
                                                            lstARIND[mNameRow, 6] = nodeNAme.Value;
                                                            break;
                                                        case "Title":
                                                            lstARIND[mNameRow, 7] = nodeNAme.Value;
                                                            break;
                                                        case "FirstName":
                                                            if (nodeNAme.HasAttributes)
                                                            {
                                                                lstARIND[mNameRow, 9] = nodeNAme.Attribute("xnlNameType").Value;
                                                            }
                                                            lstARIND[mNameRow, 10] = nodeNAme.Value;
                                                            break;
                                                        case "MiddleName":
                                                            if (nodeNAme.HasAttributes)
                                                            {
                                                                lstARIND[mNameRow, 11] = nodeNAme.Attribute("xnlNameType").Value;
                                                            }
                                                            lstARIND[mNameRow, 12] = nodeNAme.Value;
                                                            break;
                                                        case "NamePrefix":
                                                            lstARIND[mNameRow, 13] = nodeNAme.Value;
                                                            break;
                                                        case "LastName":
                                                            if (nodeNAme.HasAttributes)
                                                            {
                                                                lstARIND[mNameRow, 14] = nodeNAme.Attribute("xnlNameType").Value;
                                                            }
                                                            lstARIND[mNameRow, 15] = nodeNAme.Value;
                                                            break;
                                                        case "GenerationIdentifier":
                                                            lstARIND[mNameRow, 16] = nodeNAme.Value;
                                                            break;
                                                        case "Suffix":
                                                            lstARIND[mNameRow, 17] = nodeNAme.Value;
                                                            break;
                                                        case "GeneralSuffix":
                                                            lstARIND[mNameRow, 18] = nodeNAme.Value;
                                                            break;
                                                    }
                                                }
                                                // One row per Name element. A repeated part inside
                                                // one Name overwrites the earlier value.
                                                mNameRow += 1;
                                                break;
                                            case "Address":
                                                lstARIND[AddressRow, 0] = "1";
                                                lstARIND[AddressRow, 1] = (RGCnt).ToString();
                                                lstARIND[AddressRow, 2] = RGARCnt.ToString();
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // legalAddressType sits in column 20, after
                                                    // CountryCode in 19, followed by AddressFree in 21
                                                    // and the AddressFix parts in 22 to 30.
                                                    lstARIND[AddressRow, 20] = nodeIns.Attribute("legalAddressType").Value;
                                                }
                                                foreach (var nodeADDR in nodeIns.Elements())
                                                {
                                                    elementName = nodeADDR.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "CountryCode":
                                                            lstARIND[AddressRow, 19] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstARIND[AddressRow, 21] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (var nodeTNSde in nodeADDR.Elements())
                                                            {
                                                                elementName = nodeTNSde.Name.LocalName;
                                                                switch (elementName)
                                                                {
                                                                    case "Street":
                                                                        lstARIND[AddressRow, 22] = nodeTNSde.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstARIND[AddressRow, 23] = nodeTNSde.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstARIND[AddressRow, 24] = nodeTNSde.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstARIND[AddressRow, 25] = nodeTNSde.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstARIND[AddressRow, 26] = nodeTNSde.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstARIND[AddressRow, 27] = nodeTNSde.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstARIND[AddressRow, 28] = nodeTNSde.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstARIND[AddressRow, 29] = nodeTNSde.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstARIND[AddressRow, 30] = nodeTNSde.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                // One row per Address, advanced after all its parts
                                                // are stored.
                                                AddressRow += 1;
                                                break;
                                            case "Nationality":
                                                lstARIND[NationalityRow, 0] = "1";
                                                lstARIND[NationalityRow, 1] = (RGCnt).ToString();
                                                lstARIND[NationalityRow, 2] = RGARCnt.ToString();
                                                // Nationality goes to column 31, one row per
                                                // element.
                                                lstARIND[NationalityRow, 31] = nodeIns.Value;
                                                NationalityRow += 1;
                                                break;
                                            case "BirthInfo":
                                                lstARIND[BirthInfoRow, 0] = "1";
                                                lstARIND[BirthInfoRow, 1] = (RGCnt).ToString();
                                                lstARIND[BirthInfoRow, 2] = RGARCnt.ToString();
                                                // BirthDate, City and CitySubentity go to columns 32
                                                // to 34. The CountryCode and FormerCountryName of
                                                // CountryInfo go to 35 and 36.
                                                foreach (var nodeIn in nodeIns.Elements())
                                                {
                                                    elementName = nodeIn.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "BirthDate":
                                                            lstARIND[BirthInfoRow, 32] = nodeIn.Value;
                                                            break;
                                                        case "City":
                                                            lstARIND[BirthInfoRow, 33] = nodeIn.Value;
                                                            break;
                                                        case "CitySubentity":
                                                            lstARIND[BirthInfoRow, 34] = nodeIn.Value;
                                                            break;
                                                        case "CountryInfo":
                                                            foreach (var nodechild in nodeIn.Elements())
                                                            {
                                                                elementName = nodechild.Name.LocalName;
                                                                switch (elementName)
                                                                {
                                                                    case "CountryCode":
                                                                        lstARIND[BirthInfoRow, 35] = nodechild.Value;
                                                                        break;
                                                                    case "FormerCountryName":
                                                                        lstARIND[BirthInfoRow, 36] = nodechild.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                // One row per BirthInfo.
                                                BirthInfoRow += 1;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Same scheme as AccHolderIND for Organisation holders, into lstARORG. Columns hold
        /// ResCountryCode in 3, TIN in 4, issuedBy in 5, nameType in 6 and Name in 7, then
        /// CountryCode in 8, legalAddressType in 9, AddressFree in 10 and the AddressFix parts in
        /// 11 to 19. Only Organisation children of AccountHolder are read, so a report with an
        /// individual holder adds no rows.
        /// </summary>
        private static void AccHolderORG(string[,] lstARORG, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            int rowNoLastIdx = lstARORG.GetLength(0);
            // Each row written below sets column 0, so the count of set rows is the next free row.
            int prow = Enumerable.Range(0, rowNoLastIdx).Count(i => lstARORG[i, 0] != null);
            int resCntryRow = prow, TINRow = prow, IssuedByRow = prow, mNameRow = prow, NameTypeRow = prow, AddressRow = prow;
            RGCnt = RGCnt + 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "AccountHolder":
                        foreach (var nodeOrg in node.Elements())
                        {
                            elementName = nodeOrg.Name.LocalName;
                            switch (elementName)
                            {
                                case "Organisation":
                                    foreach (var nodeIns in nodeOrg.Elements())
                                    {
                                        elementName = nodeIns.Name.LocalName;
                                        switch (elementName)
                                        {
                                            case "ResCountryCode":
                                                // The n-th ResCountryCode of this holder goes to row
                                                // prow + n − 1.
                                                lstARORG[resCntryRow, 0] = "1";
                                                lstARORG[resCntryRow, 1] = (RGCnt).ToString();
                                                lstARORG[resCntryRow, 2] = RGARCnt.ToString();
                                                lstARORG[resCntryRow, 3] = nodeIns.Value;
                                                resCntryRow = resCntryRow + 1;
                                                break;
                                            case "TIN":
                                                lstARORG[TINRow, 0] = "1";
                                                lstARORG[TINRow, 1] = (RGCnt).ToString();
                                                lstARORG[TINRow, 2] = RGARCnt.ToString();
                                                lstARORG[TINRow, 4] = nodeIns.Value;
                                                TINRow = TINRow + 1;
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // issuedBy goes to column 5 on its TIN's row, since
                                                    // IssuedByRow is one behind TINRow here.
                                                    lstARORG[IssuedByRow, 5] = nodeIns.Attribute("issuedBy").Value;
                                                }
                                                IssuedByRow = IssuedByRow + 1;
                                                break;
                                            case "Name":
                                                // Here Name is plain text, not split into parts.
                                                // nameType joins it on the same row because
                                                // NameTypeRow trails mNameRow by one after the
                                                // increment.
                                                lstARORG[mNameRow, 0] = "1";
                                                lstARORG[mNameRow, 1] = (RGCnt).ToString();
                                                lstARORG[mNameRow, 2] = RGARCnt.ToString();
                                                lstARORG[mNameRow, 7] = nodeIns.Value;
                                                mNameRow = mNameRow + 1;
                                                if (nodeIns.HasAttributes)
                                                {
                                                    lstARORG[NameTypeRow, 6] = nodeIns.Attribute("nameType").Value;
                                                }
                                                NameTypeRow = NameTypeRow + 1;
                                                break;
                                            case "Address":
                                                // Each Address opens a keyed row. Its attribute goes
                                                // to column 9 and its parts fill columns 8 and 10 to
                                                // 19.
                                                lstARORG[AddressRow, 0] = "1";
                                                lstARORG[AddressRow, 1] = (RGCnt).ToString();
                                                lstARORG[AddressRow, 2] = RGARCnt.ToString();
                                                if (nodeIns.HasAttributes)
                                                {
                                                    lstARORG[AddressRow, 9] = nodeIns.Attribute("legalAddressType").Value;
                                                }
                                                //structure and free
                                                foreach (var nodeADDR in nodeIns.Elements())
                                                {
                                                    elementName = nodeADDR.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "CountryCode":
                                                            lstARORG[AddressRow, 8] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstARORG[AddressRow, 10] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (var nodeTNSde in nodeADDR.Elements())
                                                            {
                                                                elementName = nodeTNSde.Name.LocalName;
                                                                switch (elementName)
                                                                {
                                                                    case "Street":
                                                                        lstARORG[AddressRow, 11] = nodeTNSde.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstARORG[AddressRow, 12] = nodeTNSde.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstARORG[AddressRow, 13] = nodeTNSde.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstARORG[AddressRow, 14] = nodeTNSde.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstARORG[AddressRow, 15] = nodeTNSde.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstARORG[AddressRow, 16] = nodeTNSde.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstARORG[AddressRow, 17] = nodeTNSde.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstARORG[AddressRow, 18] = nodeTNSde.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstARORG[AddressRow, 19] = nodeTNSde.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                // One row per Address.
                                                AddressRow = AddressRow + 1;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Appends each Organisation substantial owner of one AccountReport to lstSubOwnerORG. Rows
        /// carry "1", the group number, the report number and the owner number iSubCount in columns
        /// 0 to 3. Then come ResCountryCode in 4, TIN in 5, issuedBy in 6, nameType in 7, Name in
        /// 8, CountryCode in 9, legalAddressType in 10, AddressFree in 11 and AddressFix in 12 to
        /// 20.
        /// </summary>
        private static void AccSubOwnerORG(string[,] lstSubOwnerORG, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            int rowNoLastIdx = lstSubOwnerORG.GetLength(0);
            int prow = Enumerable.Range(0, rowNoLastIdx).Count(i => lstSubOwnerORG[i, 0] != null);
            // The cursors start at the free row, and each owner moves them all below the rows of
            // the owners before it, so the owners' rows follow one another in the grid.
            int resCntryRow = prow, TINRow = prow, IssuedByRow = prow, mNameRow = prow, NameTypeRow = prow, AddressRow = prow;
            RGCnt = RGCnt + 1;
            // Owner number. It starts at 1 for each AccountReport and rises by one per child
            // element of every SubstantialOwner, whatever its kind. AccSubOwnerIND counts the same
            // way, so an individual owner and an organisation owner of one report never share a
            // number. Example: children Individual then Organisation give 1 on the individual
            // sheet and 2 on this one.
            int iSubCount = 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "SubstantialOwner":
                        foreach (var nodeOrg in node.Elements())
                        {
                            elementName = nodeOrg.Name.LocalName;
                            switch (elementName)
                            {
                                case "Organisation":
                                    // Example: the previous owner started at row 10 with one
                                    // ResCountryCode, two TINs, one Name and one Address, leaving
                                    // cursors at 11, 12, 11 and 11. The largest, 12, starts this
                                    // owner.
                                    prow = new[] { resCntryRow, TINRow, mNameRow, AddressRow }.Max();
                                    // IssuedByRow and NameTypeRow are reset too. They are left out
                                    // of the maximum because they always equal TINRow and mNameRow
                                    // after each element.
                                    resCntryRow = TINRow = IssuedByRow = mNameRow = NameTypeRow = AddressRow = prow;
                                    foreach (var nodeIns in nodeOrg.Elements())
                                    {
                                        elementName = nodeIns.Name.LocalName;
                                        switch (elementName)
                                        {
                                            case "ResCountryCode":
                                                // Every kind writes all four key columns, so each
                                                // row is keyed even when it holds only a second TIN
                                                // or Name.
                                                lstSubOwnerORG[resCntryRow, 0] = "1";
                                                lstSubOwnerORG[resCntryRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[resCntryRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerORG[resCntryRow, 3] = iSubCount.ToString();
                                                lstSubOwnerORG[resCntryRow, 4] = nodeIns.Value;
                                                resCntryRow = resCntryRow + 1;
                                                break;
                                            case "TIN":
                                                lstSubOwnerORG[TINRow, 0] = "1";
                                                lstSubOwnerORG[TINRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[TINRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerORG[TINRow, 3] = iSubCount.ToString();
                                                lstSubOwnerORG[TINRow, 5] = nodeIns.Value;
                                                TINRow = TINRow + 1;
                                                if (nodeIns.HasAttributes)
                                                {
                                                    lstSubOwnerORG[IssuedByRow, 6] = nodeIns.Attribute("issuedBy").Value;
                                                }
                                                IssuedByRow = IssuedByRow + 1;
                                                break;
                                            case "Name":
                                                lstSubOwnerORG[mNameRow, 0] = "1";
                                                lstSubOwnerORG[mNameRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[mNameRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerORG[mNameRow, 3] = iSubCount.ToString();
                                                lstSubOwnerORG[mNameRow, 8] = nodeIns.Value;
                                                mNameRow = mNameRow + 1;
                                                if (nodeIns.HasAttributes)
                                                {
                                                    lstSubOwnerORG[NameTypeRow, 7] = nodeIns.Attribute("nameType").Value;
                                                }
                                                NameTypeRow = NameTypeRow + 1;
                                                break;
                                            case "Address":
                                                lstSubOwnerORG[AddressRow, 0] = "1";
                                                lstSubOwnerORG[AddressRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerORG[AddressRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerORG[AddressRow, 3] = iSubCount.ToString();
                                                if (nodeIns.HasAttributes)
                                                {
                                                    lstSubOwnerORG[AddressRow, 10] = nodeIns.Attribute("legalAddressType").Value;
                                                }
                                                //structure and free
                                                foreach (var nodeADDR in nodeIns.Elements())
                                                {
                                                    elementName = nodeADDR.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "CountryCode":
                                                            lstSubOwnerORG[AddressRow, 9] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstSubOwnerORG[AddressRow, 11] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (var nodeTNSde in nodeADDR.Elements())
                                                            {
                                                                elementName = nodeTNSde.Name.LocalName;
                                                                switch (elementName)
                                                                {
                                                                    case "Street":
                                                                        lstSubOwnerORG[AddressRow, 12] = nodeTNSde.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstSubOwnerORG[AddressRow, 13] = nodeTNSde.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstSubOwnerORG[AddressRow, 14] = nodeTNSde.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstSubOwnerORG[AddressRow, 15] = nodeTNSde.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstSubOwnerORG[AddressRow, 16] = nodeTNSde.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstSubOwnerORG[AddressRow, 17] = nodeTNSde.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstSubOwnerORG[AddressRow, 18] = nodeTNSde.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstSubOwnerORG[AddressRow, 19] = nodeTNSde.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstSubOwnerORG[AddressRow, 20] = nodeTNSde.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                AddressRow = AddressRow + 1;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Incremented after the switch, so a child other than Organisation
                            // also uses up an owner number.
                            iSubCount += 1;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Appends each Individual substantial owner of one AccountReport to lstSubOwnerIND in one
        /// row block per owner. Columns 0 to 3 hold the keys, including the owner number. Then come
        /// ResCountryCode in 4, TIN and issuedBy in 5 and 6, name data in 7 to 19, address in 20 to
        /// 31, Nationality in 32 and birth data in 33 to 37.
        /// </summary>
        private static void AccSubOwnerIND(string[,] lstSubOwnerIND, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            int prow;
            prow = Enumerable.Range(0, lstSubOwnerIND.GetLength(0)).Count(i => lstSubOwnerIND[i, 0] != null);
            // Each owner starts all cursors below the rows of the owners before it. Each field kind
            // then advances on its own, so the owner's nth occurrence of a kind goes to its first
            // row plus n − 1.
            int resCntryRow = prow, TINRow = prow, IssuedByRow = prow, mNameRow = prow, AddressRow = prow, NationalityRow = prow, BirthInfoRow = prow;
            RGCnt = RGCnt + 1;
            // Starts at 1 for each AccountReport and rises by one per SubstantialOwner child of
            // any kind, the same count the organisation filler keeps.
            int iSubCount = 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "SubstantialOwner":
                        foreach (var nodeOrg in node.Elements())
                        {
                            elementName = nodeOrg.Name.LocalName;
                            switch (elementName)
                            {
                                case "Individual":
                                    // Example: an owner starting at row 0 with one Name, two
                                    // Nationality and one BirthInfo leaves the six cursors at 0,
                                    // 0, 1, 0, 2 and 1. The largest, 2, starts the next owner, so
                                    // the two owners share no row.
                                    prow = new[] { resCntryRow, TINRow, mNameRow, AddressRow, NationalityRow, BirthInfoRow }.Max();
                                    resCntryRow = TINRow = IssuedByRow = mNameRow = AddressRow = NationalityRow = BirthInfoRow = prow;
                                    foreach (var nodeIns in nodeOrg.Elements())
                                    {
                                        elementName = nodeIns.Name.LocalName;
                                        switch (elementName)
                                        {
                                            case "ResCountryCode":
                                                // Each kind writes all four key columns on its own
                                                // row, so the n-th ResCountryCode of this owner sits
                                                // at the owner's first row plus n − 1.
                                                lstSubOwnerIND[resCntryRow, 0] = "1";
                                                lstSubOwnerIND[resCntryRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[resCntryRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerIND[resCntryRow, 3] = iSubCount.ToString();
                                                lstSubOwnerIND[resCntryRow, 4] = nodeIns.Value;
                                                resCntryRow += 1;
                                                break;
                                            case "TIN":
                                                lstSubOwnerIND[TINRow, 0] = "1";
                                                lstSubOwnerIND[TINRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[TINRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerIND[TINRow, 3] = iSubCount.ToString();
                                                lstSubOwnerIND[TINRow, 5] = nodeIns.Value;
                                                TINRow += 1;
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // issuedBy goes to column 6 on its TIN's row, since
                                                    // IssuedByRow trails TINRow by one here.
                                                    lstSubOwnerIND[IssuedByRow, 6] = nodeIns.Attribute("issuedBy").Value;
                                                }
                                                IssuedByRow += 1;
                                                break;
                                            case "Name":
                                                lstSubOwnerIND[mNameRow, 0] = "1";
                                                lstSubOwnerIND[mNameRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[mNameRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerIND[mNameRow, 3] = iSubCount.ToString();
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // nameType goes to column 9, between Title and the
                                                    // FirstName columns.
                                                    lstSubOwnerIND[mNameRow, 9] = nodeIns.Attribute("nameType").Value;
                                                }
                                                // Name parts come from child elements. FirstName,
                                                // MiddleName and LastName each have an xnlNameType
                                                // column just before their value column.
                                                foreach (var nodeNAme in nodeIns.Elements())
                                                {
                                                    elementName = nodeNAme.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "PrecedingTitle":
                                                            lstSubOwnerIND[mNameRow, 7] = nodeNAme.Value;
                                                            break;
                                                        case "Title":
                                                            lstSubOwnerIND[mNameRow, 8] = nodeNAme.Value;
                                                            break;
                                                        case "FirstName":
                                                            if (nodeNAme.HasAttributes)
                                                            {
                                                                lstSubOwnerIND[mNameRow, 10] = nodeNAme.Attribute("xnlNameType").Value;
                                                            }
                                                            lstSubOwnerIND[mNameRow, 11] = nodeNAme.Value;
                                                            break;
                                                        case "MiddleName":
                                                            if (nodeNAme.HasAttributes)
                                                            {
                                                                lstSubOwnerIND[mNameRow, 12] = nodeNAme.Attribute("xnlNameType").Value;
                                                            }
                                                            lstSubOwnerIND[mNameRow, 13] = nodeNAme.Value;
                                                            break;
                                                        case "NamePrefix":
                                                            lstSubOwnerIND[mNameRow, 14] = nodeNAme.Value;
                                                            break;
                                                        case "LastName":
                                                            if (nodeNAme.HasAttributes)
                                                            {
                                                                lstSubOwnerIND[mNameRow, 15] = nodeNAme.Attribute("xnlNameType").Value;
                                                            }
                                                            lstSubOwnerIND[mNameRow, 16] = nodeNAme.Value;
                                                            break;
                                                        case "GenerationIdentifier":
                                                            lstSubOwnerIND[mNameRow, 17] = nodeNAme.Value;
                                                            break;
                                                        case "Suffix":
                                                            lstSubOwnerIND[mNameRow, 18] = nodeNAme.Value;
                                                            break;
                                                        case "GeneralSuffix":
                                                            lstSubOwnerIND[mNameRow, 19] = nodeNAme.Value;
                                                            break;
                                                    }
                                                }
                                                // One row per Name. A repeated part inside one Name
                                                // overwrites the earlier value.
                                                mNameRow += 1;
                                                break;
                                            case "Address":
                                                lstSubOwnerIND[AddressRow, 0] = "1";
                                                lstSubOwnerIND[AddressRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[AddressRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerIND[AddressRow, 3] = iSubCount.ToString();
                                                if (nodeIns.HasAttributes)
                                                {
                                                    // legalAddressType sits in column 21, after
                                                    // CountryCode in 20, followed by AddressFree in 22
                                                    // and the AddressFix parts in 23 to 31.
                                                    lstSubOwnerIND[AddressRow, 21] = nodeIns.Attribute("legalAddressType").Value;
                                                }
                                                foreach (var nodeADDR in nodeIns.Elements())
                                                {
                                                    elementName = nodeADDR.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "CountryCode":
                                                            lstSubOwnerIND[AddressRow, 20] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFree":
                                                            lstSubOwnerIND[AddressRow, 22] = nodeADDR.Value;
                                                            break;
                                                        case "AddressFix":
                                                            foreach (var nodeTNSde in nodeADDR.Elements())
                                                            {
                                                                elementName = nodeTNSde.Name.LocalName;
                                                                switch (elementName)
                                                                {
                                                                    case "Street":
                                                                        lstSubOwnerIND[AddressRow, 23] = nodeTNSde.Value;
                                                                        break;
                                                                    case "BuildingIdentifier":
                                                                        lstSubOwnerIND[AddressRow, 24] = nodeTNSde.Value;
                                                                        break;
                                                                    case "SuiteIdentifier":
                                                                        lstSubOwnerIND[AddressRow, 25] = nodeTNSde.Value;
                                                                        break;
                                                                    case "FloorIdentifier":
                                                                        lstSubOwnerIND[AddressRow, 26] = nodeTNSde.Value;
                                                                        break;
                                                                    case "DistrictName":
                                                                        lstSubOwnerIND[AddressRow, 27] = nodeTNSde.Value;
                                                                        break;
                                                                    case "POB":
                                                                        lstSubOwnerIND[AddressRow, 28] = nodeTNSde.Value;
                                                                        break;
                                                                    case "PostCode":
                                                                        lstSubOwnerIND[AddressRow, 29] = nodeTNSde.Value;
                                                                        break;
                                                                    case "City":
                                                                        lstSubOwnerIND[AddressRow, 30] = nodeTNSde.Value;
                                                                        break;
                                                                    case "CountrySubentity":
                                                                        lstSubOwnerIND[AddressRow, 31] = nodeTNSde.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                // One row per Address, advanced after all its parts.
                                                AddressRow = AddressRow + 1;
                                                break;
                                            case "Nationality":
                                                lstSubOwnerIND[NationalityRow, 0] = "1";
                                                lstSubOwnerIND[NationalityRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[NationalityRow, 2] = RGARCnt.ToString();
                                                lstSubOwnerIND[NationalityRow, 3] = iSubCount.ToString();
                                                // Nationality goes to column 32, one row per
                                                // element.
                                                lstSubOwnerIND[NationalityRow, 32] = nodeIns.Value;
                                                NationalityRow += 1;
                                                break;
                                            case "BirthInfo":
                                                lstSubOwnerIND[BirthInfoRow, 0] = "1";
                                                lstSubOwnerIND[BirthInfoRow, 1] = (RGCnt).ToString();
                                                lstSubOwnerIND[BirthInfoRow, 2] = RGARCnt.ToString();
                                                // BirthDate, City and CitySubentity go to columns 33
                                                // to 35. The CountryCode and FormerCountryName of
                                                // CountryInfo go to 36 and 37.
                                                foreach (var nodeIn in nodeIns.Elements())
                                                {
                                                    elementName = nodeIn.Name.LocalName;
                                                    switch (elementName)
                                                    {
                                                        case "BirthDate":
                                                            lstSubOwnerIND[BirthInfoRow, 33] = nodeIn.Value;
                                                            break;
                                                        case "City":
                                                            lstSubOwnerIND[BirthInfoRow, 34] = nodeIn.Value;
                                                            break;
                                                        case "CitySubentity":
                                                            lstSubOwnerIND[BirthInfoRow, 35] = nodeIn.Value;
                                                            break;
                                                        case "CountryInfo":
                                                            foreach (var nodechild in nodeIn.Elements())
                                                            {
                                                                elementName = nodechild.Name.LocalName;
                                                                switch (elementName)
                                                                {
                                                                    case "CountryCode":
                                                                        lstSubOwnerIND[BirthInfoRow, 36] = nodechild.Value;
                                                                        break;
                                                                    case "FormerCountryName":
                                                                        lstSubOwnerIND[BirthInfoRow, 37] = nodechild.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                                // One row per BirthInfo.
                                                BirthInfoRow += 1;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Incremented after the switch, so each child of a SubstantialOwner
                            // takes a number, whether or not it is an Individual.
                            iSubCount += 1;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Fills lstAR row RGARCntlst, the file-wide report index, for one AccountReport. Columns 0
        /// to 2 hold "1", the group number and RGARCnt (the report number within the group),
        /// followed by the DocSpec, balance, account number, closed flag, holder type, CARRef and
        /// AdditionalData fields in 3 to 17. Each field has a single column, so a repeated field
        /// overwrites the earlier value.
        /// </summary>
        private static void AccReport(string[,] lstAR, XElement xele, int RGCnt, int RGARCnt, int RGARCntlst)
        {
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "DocSpec":
                        foreach (var nodeDocSpec in node.Elements())
                        {
                            elementName = nodeDocSpec.Name.LocalName;
                            switch (elementName)
                            {
                                case "DocTypeIndic":
                                    // The key columns are written with DocTypeIndic only. Example:
                                    // if the first group had three reports on rows 0 to 2, the
                                    // second report of the next group is on row 4 with keys "1",
                                    // "2" and "2".
                                    lstAR[RGARCntlst, 0] = "1";
                                    lstAR[RGARCntlst, 1] = (RGCnt + 1).ToString();
                                    lstAR[RGARCntlst, 2] = RGARCnt.ToString();
                                    lstAR[RGARCntlst, 3] = nodeDocSpec.Value;
                                    break;
                                case "DocRefId":
                                    lstAR[RGARCntlst, 4] = nodeDocSpec.Value;
                                    break;
                                case "CorrMessageRefId":
                                    lstAR[RGARCntlst, 5] = nodeDocSpec.Value;
                                    break;
                                case "CorrDocRefId":
                                    lstAR[RGARCntlst, 6] = nodeDocSpec.Value;
                                    break;
                            }
                        }
                        break;
                    case "AccountBalance":
                        // AccountBalance text goes to column 7 and its currCode attribute to 8.
                        lstAR[RGARCntlst, 7] = node.Value;
                        if (node.HasAttributes)
                        {
                            lstAR[RGARCntlst, 8] = node.Attribute("currCode").Value;
                        }
                        break;
                    case "AccountNumber":
                        // AccountNumber text goes to column 9 and its AcctNumberType attribute to
                        // 10.
                        lstAR[RGARCntlst, 9] = node.Value;
                        if (node.HasAttributes)
                        {
                            lstAR[RGARCntlst, 10] = node.Attribute("AcctNumberType").Value;
                        }
                        break;
                    case "AccountClosed":
                        // AccountClosed goes to column 11 as text.
                        lstAR[RGARCntlst, 11] = node.Value;
                        break;
                    case "AccountHolder":
                        // Only AcctHolderType is read here, into column 12. The holder's own
                        // details go to the holder sheets through AccHolderIND and AccHolderORG.
                        foreach (var nodeAH in node.Elements())
                        {
                            elementName = nodeAH.Name.LocalName;
                            switch (elementName)
                            {
                                case "AcctHolderType":
                                    lstAR[RGARCntlst, 12] = nodeAH.Value;
                                    break;
                            }
                        }
                        break;
                    case "CARRef":

                        // The three pool report references in CARRef go to columns 13 to 15.
                        foreach (var nodeAR in node.Elements())
                        {
                            elementName = nodeAR.Name.LocalName;
                            switch (elementName)
                            {
                                case "PoolReportReportingFIGIIN":
                                    lstAR[RGARCntlst, 13] = nodeAR.Value;
                                    break;
                                case "PoolReportMessageRefId":
                                    lstAR[RGARCntlst, 14] = nodeAR.Value;
                                    break;
                                case "PoolReportDocRefId":
                                    lstAR[RGARCntlst, 15] = nodeAR.Value;
                                    break;
                            }
                        }
                        break;
                    case "AdditionalData":
                        // Elements().Elements() reads grandchildren, so the items under every
                        // child of AdditionalData share the same two columns. Each one overwrites
                        // the one before, and only the last ItemName and ItemContent remain.
                        foreach (var nodeAR in node.Elements().Elements())
                        {
                            elementName = nodeAR.Name.LocalName;
                            switch (elementName)
                            {
                                case "ItemName":
                                    lstAR[RGARCntlst, 16] = nodeAR.Value;
                                    break;
                                case "ItemContent":
                                    lstAR[RGARCntlst, 17] = nodeAR.Value;
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Appends the group's PoolReport data to lstPR from the first free row, keyed by "1" and
        /// the group number. DocTypeIndic, DocRefId, CorrMessageRefId and CorrDocRefId go to
        /// columns 2 to 5, then AccountCount, AccountPoolReportType, PoolBalance and its currCode
        /// to 6 to 9.
        /// </summary>
        private static void PoolReport(string[,] lstPR, XElement xele, int RGCnt)
        {
            int rowNoLastIdx = lstPR.GetLength(0);
            // Every row written below sets column 0, so this count is the next free row. An
            // earlier pool report that filled row 0 gives prow 1.
            int prow = Enumerable.Range(0, rowNoLastIdx).Count(i => lstPR[i, 0] != null);
            // Each field has its own cursor from the first free row, so a pool report with each
            // field once fills exactly one row, and a repeated field moves to the next row.
            int corrMsgRefRow = prow, poolBalanceRow = prow, accountCountRow = prow, corrDocRefRow = prow, docRefRow = prow, poolTypeRow = prow, docTypeRow = prow;
            // The 0-based group index becomes the 1-based group number in column 1.
            RGCnt = RGCnt + 1;
            foreach (var node in xele.Elements())
            {
                var elementName = node.Name.LocalName;
                switch (elementName)
                {
                    case "DocSpec":
                        foreach (var nodeDocSpec in node.Elements())
                        {
                            elementName = nodeDocSpec.Name.LocalName;
                            switch (elementName)
                            {
                                case "DocTypeIndic":
                                    // Example: with row 0 holding an earlier pool report, this
                                    // one's DocTypeIndic, DocRefId, AccountCount,
                                    // AccountPoolReportType and PoolBalance all go to row 1.
                                    lstPR[docTypeRow, 0] = "1";
                                    lstPR[docTypeRow, 1] = RGCnt.ToString();
                                    lstPR[docTypeRow, 2] = nodeDocSpec.Value;
                                    docTypeRow++;
                                    break;
                                case "DocRefId":
                                    lstPR[docRefRow, 0] = "1";
                                    lstPR[docRefRow, 1] = RGCnt.ToString();
                                    lstPR[docRefRow, 3] = nodeDocSpec.Value;
                                    docRefRow = docRefRow + 1;
                                    break;
                                case "CorrMessageRefId":
                                    lstPR[corrMsgRefRow, 0] = "1";
                                    lstPR[corrMsgRefRow, 1] = RGCnt.ToString();
                                    lstPR[corrMsgRefRow, 4] = nodeDocSpec.Value;
                                    corrMsgRefRow = corrMsgRefRow + 1;
                                    break;
                                case "CorrDocRefId":
                                    lstPR[corrDocRefRow, 0] = "1";
                                    lstPR[corrDocRefRow, 1] = RGCnt.ToString();
                                    lstPR[corrDocRefRow, 5] = nodeDocSpec.Value;
                                    corrDocRefRow = corrDocRefRow + 1;
                                    break;
                            }
                        }
                        break;
                    case "AccountCount":
                        lstPR[accountCountRow, 0] = "1";
                        lstPR[accountCountRow, 1] = RGCnt.ToString();
                        lstPR[accountCountRow, 6] = node.Value;
                        accountCountRow = accountCountRow + 1;
                        break;
                    case "AccountPoolReportType":
                        lstPR[poolTypeRow, 0] = "1";
                        lstPR[poolTypeRow, 1] = RGCnt.ToString();
                        lstPR[poolTypeRow, 7] = node.Value;
                        poolTypeRow = poolTypeRow + 1;
                        break;
                    case "PoolBalance":
                        // PoolBalance text goes to column 8.
                        lstPR[poolBalanceRow, 0] = "1";
                        lstPR[poolBalanceRow, 1] = RGCnt.ToString();
                        lstPR[poolBalanceRow, 8] = node.Value;
                        if (node.HasAttributes)
                        {
                            // currCode goes to column 9 on the balance's row, read only when the
                            // element has attributes.
                            lstPR[poolBalanceRow, 9] = node.Attribute("currCode").Value;
                        }
                        poolBalanceRow = poolBalanceRow + 1;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
