/*
 * Renders an XML file into an Excel workbook: a template workbook is opened through COM interop,
 * the XML is walked once, and the result is saved under a new name. General and Part A sections go
 * straight to fixed cell ranges as they are met. Each Part B report is spread into row buffers for
 * an accounts sheet, an individuals sheet, a legal entities sheet and a controlling persons sheet,
 * and each buffer is written in one block after the walk. Holder and controlling person rows carry
 * their report's serial number in their first column, which ties them back to the account row.
 * Progress goes to the caller's BackgroundWorker, and the finally block closes the workbook, ends
 * the Excel process found through its window handle and releases the COM objects.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data;

namespace FATCA_Return
{
    /// <summary>
    /// Holds no state of its own: every buffer, counter and COM object lives in locals of
    /// XmlToExcelRendering, and the static helpers only write into the arrays or sheets handed to
    /// them.
    /// </summary>
    class ClsRendering
    {
        #region XML Conversion function

        /// <summary>
        /// Needs a BackgroundWorker with WorkerReportsProgress set, since ReportProgress throws
        /// InvalidOperationException otherwise. XMLfile is only read, and StrExcelFileOut is
        /// replaced if it exists. On success a message box is shown from whatever thread runs this
        /// method. On failure the progress is driven to 100 and the exception passes to the caller;
        /// when this runs in a DoWork handler, RunWorkerCompleted sees it in its Error property.
        /// </summary>
        public void XmlToExcelRendering(string XMLfile, string StrExcelFileOut, BackgroundWorker bgWorker)
        {
            // Declared outside the try so the finally block can tell how far setup got: a null
            // here means Excel never started and there is nothing to close or end.
            Excel.ApplicationClass eobj = null;
            Excel.Workbook workbook = null;

            try
            {
                // The template lives under the application's base directory, in the folder named
                // by the Path app setting. That setting is expected to end with a path separator,
                // because the pieces are joined by plain concatenation. If the setting is absent,
                // it adds an empty string, so the subfolder is looked up straight under the base
                // directory.
                string filePath = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + "1001\\FORM16B Rendering.xlsx";

                // Starts a separate Excel instance through COM; this same object is later handed
                // to ExcelKiller so that its process can be ended.
                eobj = new Excel.ApplicationClass();
                // Opens the template writable (ReadOnly false) with UpdateLinks 0, so linked
                // values are not refreshed. The template itself is not saved to: results go to
                // StrExcelFileOut through SaveAs, and the close in finally does not save.
                workbook = eobj.Workbooks.Open(filePath, 0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, null, null);

                // The six sheets are looked up by their tab names, so the template's tab names
                // must match these strings exactly. Part B sheets receive whole row blocks at the
                // end, while GenInfo and Part A are written range by range as their sections are
                // met.
                Excel.Worksheet WsGI = workbook.Sheets["GenInfo"] as Excel.Worksheet;
                Excel.Worksheet WsPA = workbook.Sheets["Part A"] as Excel.Worksheet;
                Excel.Worksheet WsPBA = workbook.Sheets["Part B Account"] as Excel.Worksheet;
                Excel.Worksheet WsPBID = workbook.Sheets["Part B Individual"] as Excel.Worksheet;
                Excel.Worksheet WsPBLD = workbook.Sheets["Part B Legal"] as Excel.Worksheet;
                Excel.Worksheet WsPBCD = workbook.Sheets["Part B Controlling Persons"] as Excel.Worksheet;

                // Progress steps are fixed: 5 after the template opens, 15 after the XML loads and
                // the counts are taken, and 20 after Part A. A ratio is reported per Part B
                // report, and 100 comes at the end or on failure.
                bgWorker.ReportProgress(5);

                // The whole XML is loaded into memory. A malformed file throws here, after Excel
                // has started, and the finally block still shuts Excel down.
                XDocument xdoc = XDocument.Load(XMLfile);

                // DescendantsAndSelf().Elements() yields the children of the root and of every
                // element below it. Each element except the root is therefore seen exactly once,
                // at any depth and in any namespace, since only local names are compared. For a
                // root with two PartBReportDetails, one holding an AccountHolder with two
                // IndividualDtls, itotPartBND is 2 and itotIDD is 2. These counts only size the
                // row buffers, and they can exceed the rows filled when such elements sit where
                // the walk below does not read.
                int itotPartBND = ((from d in xdoc.Root.DescendantsAndSelf().Elements() where d.Name.LocalName == "PartBReportDetails" select d).Count());
                int itotIDD = ((from d in xdoc.Root.DescendantsAndSelf().Elements() where d.Name.LocalName == "IndividualDtls" select d).Count());
                int itotLED = ((from d in xdoc.Root.DescendantsAndSelf().Elements() where d.Name.LocalName == "LegalEntityDtls" select d).Count());
                int itotCtrlPerDtls = ((from d in xdoc.Root.DescendantsAndSelf().Elements() where d.Name.LocalName == "ControlPersonDtls" select d).Count());

                // Next free row in each buffer. iPartBNo advances once per report; the other three
                // advance once per holder or controlling person element, so they move
                // independently of the report count.
                int iPartBNo = 0;
                int iIDNo = 0;
                int iLENo = 0;
                int iCPDNo = 0;
                // Reports handled so far; used only for the progress ratio.
                float fAccCount = 0;

                // One row per report, with 30 columns matching A to AD on the account sheet.
                // Columns 0 and 1 come from ReportSpec, 2 to 10 from AccountDtls, 11 to 22 from
                // BranchDtls, and 23 to 29 from AccountSummDtls.
                string[,] lstPartBND = new string[itotPartBND, 30];
                // Individual rows, with 46 columns matching A to AT. Column 0 holds the report
                // serial number, and 1 to 45 are filled by PartBIndividualDtls and its name
                // helper.
                string[,] lstPartBID = new string[itotIDD, 45 + 1];
                // Legal entity rows: column 0 is the report serial number and columns 1 to 33 come
                // from PartBLegalEntityDtls, covering A to AH on its sheet.
                string[,] lstPartBLD = new string[itotLED, 34 + 1];
                // Controlling person rows: column 0 is the report serial number and columns 1 to
                // 46 come from PartBControlPersonDtls, covering A to AU on its sheet.
                string[,] lstPartBCD = new string[itotCtrlPerDtls, 49 + 1];

                // Serial number of the report being walked, copied into column 0 of each holder
                // and controlling person row. It is not reset between reports. A report without
                // ReportSlNo therefore tags its rows with the previous report's number, or with an
                // empty string if it is the first report.
                string ReportSpec = string.Empty;

                bgWorker.ReportProgress(15);

                // Only direct children of the root are dispatched; a section nested any deeper is
                // passed over here, even though the counts above include it. Sections are handled
                // in document order, and unknown names fall through the switch.
                foreach (XElement xele in xdoc.Root.Elements())
                {
                    switch (xele.Name.LocalName)
                    {
                        // CreationInfo and Form_Details write to separate ranges of GenInfo, so
                        // their order in the XML does not matter. A repeated section rewrites the
                        // whole range of the earlier one.
                        case "CreationInfo":
                            CreationInfo(WsGI, xele);
                            break;
                        case "Form_Details":
                            Form_Details(WsGI, xele);
                            break;
                        // Part A is written to its sheet at once. Progress 20 follows it, and the
                        // Part B ratio below is held back until it passes that mark.
                        case "PartAStatementDetails":
                            PartAStatementDetails(WsPA, xele);
                            bgWorker.ReportProgress(20);
                            break;
                        // Each report fills one account row at iPartBNo, and its children may come
                        // in any order. The exception is that ReportSpec must come before
                        // AccountHolder and ControlPersonDtls, or their rows carry the previous
                        // report's serial number.
                        case "PartBReportDetails":

                            fAccCount = fAccCount + 1;

                            foreach (XElement XelPartB in xele.Elements())
                            {
                                switch (XelPartB.Name.LocalName)
                                {
                                    case "ReportSpec":
                                        foreach (XElement xRptSpec in XelPartB.Elements())
                                        {
                                            // A repeated ReportSlNo overwrites both column 0 and
                                            // ReportSpec, so the last one wins.
                                            if (xRptSpec.Name.LocalName == "ReportSlNo")
                                            {
                                                lstPartBND[iPartBNo, 0] = xRptSpec.Value;
                                                ReportSpec = xRptSpec.Value;
                                            }
                                            else if (xRptSpec.Name.LocalName == "OriginalRptSlNo")
                                                lstPartBND[iPartBNo, 1] = xRptSpec.Value;
                                        }
                                        break;
                                    case "AccountDtls":
                                        // AccountDtls, BranchDtls and AccountSummDtls write
                                        // disjoint column ranges of the same row, so each may
                                        // appear in any order. A repeated section overwrites only
                                        // its own columns.
                                        PartBAccountDtls(lstPartBND, iPartBNo, XelPartB);
                                        break;
                                    case "BranchDtls":
                                        PartBBranchDtls(lstPartBND, iPartBNo, XelPartB);
                                        break;
                                    case "AccountSummDtls":
                                        PartBAccountSummDtls(lstPartBND, iPartBNo, XelPartB);
                                        break;
                                    case "AccountHolder":
                                        // An AccountHolder can hold several IndividualDtls and
                                        // LegalEntityDtls children. Each gets its own row on its
                                        // sheet, and any other child is skipped.
                                        foreach (XElement xAcntHold in XelPartB.Elements())
                                        {
                                            if (xAcntHold.Name.LocalName == "IndividualDtls")
                                            {
                                                // Column 0 is set before the helper fills the rest,
                                                // linking the holder row to its report. For example,
                                                // a holder under a report whose ReportSlNo is 3 gets
                                                // "3" here.
                                                lstPartBID[iIDNo, 0] = ReportSpec;
                                                PartBIndividualDtls(iIDNo, lstPartBID, xAcntHold);
                                                iIDNo++;
                                            }
                                            else if (xAcntHold.Name.LocalName == "LegalEntityDtls")
                                            {
                                                lstPartBLD[iLENo, 0] = ReportSpec;
                                                PartBLegalEntityDtls(iLENo, lstPartBLD, xAcntHold);
                                                iLENo++;
                                            }
                                        }
                                        break;
                                    case "ControlPersonDtls":

                                        // ControlPersonDtls is read as a direct child of the
                                        // report, and each such element takes one row.
                                        lstPartBCD[iCPDNo, 0] = ReportSpec;
                                        PartBControlPersonDtls(iCPDNo, lstPartBCD, XelPartB);
                                        iCPDNo++;
                                        break;
                                }
                            }

                            // Advanced only after all children are read, so every helper call
                            // above for this report shares the same row index.
                            iPartBNo++;
                            // The denominator is the report count plus 1000, so the ratio stays
                            // under 100 and small files never pass 20. With 2000 reports, the
                            // 1000th gives 1000 / 3000 * 100 = 33.3, rounded to 33. With 100
                            // reports, the last gives 100 / 1100 * 100 = 9.09, rounded to 9.
                            int perc = Convert.ToInt32((fAccCount / (Convert.ToDouble(itotPartBND) + 1000) * 100));

                            // Values at or below 20 are dropped so the bar does not step back
                            // below the mark set after Part A. The ratio passes 20 only once more
                            // than 200 plus a fifth of all reports are done, which needs a total
                            // above 250 reports.
                            if (perc > 20)
                                bgWorker.ReportProgress(perc);

                            break;
                    }
                }

                // Data starts at row 6 on the account sheet and at row 5 on the other Part B
                // sheets, below the template headers. Each range is exactly as tall as the rows
                // filled, so 3 reports give A6:AD8. Rows left unfilled at the end of a buffer fall
                // outside the range and are not written. A sheet with no rows is not written, as
                // its range would take in the header row above.
                Excel.Range rngAcc = WsPBA.get_Range("A6", "AD" + (5 + iPartBNo));
                if (iPartBNo > 0) rngAcc.Value2 = lstPartBND;

                Excel.Range rngIDist = WsPBID.get_Range("A5", "AT" + (4 + iIDNo));
                if (iIDNo > 0) rngIDist.Value2 = lstPartBID;

                Excel.Range rngLedist = WsPBLD.get_Range("A5", "AH" + (4 + iLENo));
                if (iLENo > 0) rngLedist.Value2 = lstPartBLD;

                Excel.Range rngCDlist = WsPBCD.get_Range("A5", "AU" + (4 + iCPDNo));
                if (iCPDNo > 0) rngCDlist.Value2 = lstPartBCD;

                // The existing output file is deleted first so that SaveAs writes to a free path.
                // A delete that fails, such as on a file open elsewhere, throws and goes to the
                // catch below.
                if (File.Exists(StrExcelFileOut))
                    File.Delete(StrExcelFileOut);

                // FileFormat is not given, so the workbook keeps the template's format. The access
                // mode is exclusive, and the file is not added to the recent files list.
                workbook.SaveAs(StrExcelFileOut, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing);

                bgWorker.ReportProgress(100);

                // Shown before the finally block runs, so Excel stays open while the message box
                // waits for the user.
                MessageBox.Show("XML rendered successfully", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Drives the progress to 100 so the caller's indicator finishes before the
                // exception goes up; the finally block still runs after this.
                bgWorker.ReportProgress(100);
                
                throw ex;
            }
            finally
            {
                if (workbook != null)
                {
                    // Closed without saving: SaveAs already wrote the output, and on failure the
                    // half-filled workbook is dropped. The wrapper is then released and nulled so
                    // nothing later touches it.
                    workbook.Close(false, Type.Missing,Type.Missing);
                    Marshal.ReleaseComObject(workbook);
                    workbook = null;
                }

                // Ends the Excel process behind eobj, found through its window, before that
                // object's wrapper is released below.
                if (eobj != null)
                    ExcelKiller(eobj);

                if (eobj != null)
                {
                    Marshal.ReleaseComObject(eobj);
                    eobj = null;
                }

                // Sheet and range objects were never released one by one; they are left to garbage
                // collection, which this call starts.
                GC.Collect();
            }
        }

        /// <summary>
        /// Fills row iPartBNo of the controlling person buffer from one ControlPersonDtls element.
        /// Despite its name, the row index is the controlling person counter passed in by the
        /// caller. CtrlPersonType goes to column 1, and all personal fields are read from inside
        /// CtrlPersonTypeDtl. Elements are matched by local name, repeats overwrite, and unknown
        /// ones are skipped. Any exception is rethrown to the caller and ends the whole rendering.
        /// </summary>
        private static void PartBControlPersonDtls(int iPartBNo, string[,] lstPartBCD, XElement XelPartB)
        {
            try
            {
                foreach (XElement xCPD in XelPartB.Elements())
                {
                    switch (xCPD.Name.LocalName)
                    {
                        case "CtrlPersonType":
                            lstPartBCD[iPartBNo, 1] = xCPD.Value;
                            break;
                        case "CtrlPersonTypeDtl":
                            foreach (XElement xID in xCPD.Elements())
                            {
                                switch (xID.Name.LocalName)
                                {
                                    case "Name":

                                        // nameType goes to column 12, after the ten name parts in
                                        // columns 2 to 11. Any attribute on Name triggers the
                                        // lookup, so a Name that carries attributes is expected to
                                        // include nameType.
                                        if (xID.Attributes().Count() > 0)
                                            lstPartBCD[iPartBNo, 12] = xID.Attribute("nameType").Value;

                                        // Name holds nested Name parts here, and each part maps to
                                        // one column. Text placed directly in the outer Name is
                                        // not read.
                                        foreach (XElement xName in xID.Elements())
                                        {
                                            switch (xName.Name.LocalName)
                                            {
                                                case "Name":
                                                    lstPartBCD[iPartBNo, 2] = xName.Value;
                                                    break;
                                                case "PrecedingTitle":
                                                    lstPartBCD[iPartBNo, 3] = xName.Value;
                                                    break;
                                                case "Title":
                                                    lstPartBCD[iPartBNo, 4] = xName.Value;
                                                    break;
                                                case "FirstName":
                                                    lstPartBCD[iPartBNo, 5] = xName.Value;
                                                    break;
                                                case "MiddleName":
                                                    lstPartBCD[iPartBNo, 6] = xName.Value;
                                                    break;
                                                case "NamePrefix":
                                                    lstPartBCD[iPartBNo, 7] = xName.Value;
                                                    break;
                                                case "LastName":
                                                    lstPartBCD[iPartBNo, 8] = xName.Value;
                                                    break;
                                                case "GenerationIdentifier":
                                                    lstPartBCD[iPartBNo, 9] = xName.Value;
                                                    break;
                                                case "Suffix":
                                                    lstPartBCD[iPartBNo, 10] = xName.Value;
                                                    break;
                                                case "GeneralSuffix":
                                                    lstPartBCD[iPartBNo, 11] = xName.Value;
                                                    break;
                                            }
                                        }

                                        break;
                                    case "CustomerID":
                                        lstPartBCD[iPartBNo, 13] = xID.Value;
                                        break;
                                    case "FathersName":
                                        lstPartBCD[iPartBNo, 14] = xID.Value;
                                        break;
                                    case "SpouseName":
                                        lstPartBCD[iPartBNo, 15] = xID.Value;
                                        break;
                                    case "Gender":
                                        lstPartBCD[iPartBNo, 16] = xID.Value;
                                        break;
                                    case "PAN":
                                        lstPartBCD[iPartBNo, 17] = xID.Value;
                                        break;
                                    case "AadhaarNum":
                                        lstPartBCD[iPartBNo, 18] = xID.Value;
                                        break;
                                    case "IdentificationType":
                                        lstPartBCD[iPartBNo, 19] = xID.Value;
                                        break;
                                    case "IdentificationNum":
                                        lstPartBCD[iPartBNo, 20] = xID.Value;
                                        break;
                                    case "OccupationType":
                                        lstPartBCD[iPartBNo, 21] = xID.Value;
                                        break;
                                    case "Occupation":
                                        lstPartBCD[iPartBNo, 22] = xID.Value;
                                        break;
                                    case "DOB":
                                        lstPartBCD[iPartBNo, 23] = xID.Value;
                                        break;

                                    case "Nationality":
                                        lstPartBCD[iPartBNo, 24] = xID.Value;
                                        break;
                                    case "CountryOfRes":
                                        lstPartBCD[iPartBNo, 25] = xID.Value;
                                        break;
                                    // BirthInfo is read two levels deep. PlaceOfBirth and
                                    // SubEntityOfBirth go to 26 and 27, and CountryInfo's
                                    // CountryOfBirth and FormerCountryName go to 28 and 29.
                                    case "BirthInfo":
                                        foreach (XElement xBirthInfo in xID.Elements())
                                        {
                                            if (xBirthInfo.Name.LocalName == "PlaceOfBirth")
                                                lstPartBCD[iPartBNo, 26] = xBirthInfo.Value;
                                            else if (xBirthInfo.Name.LocalName == "SubEntityOfBirth")
                                                lstPartBCD[iPartBNo, 27] = xBirthInfo.Value;
                                            else if (xBirthInfo.Name.LocalName == "CountryInfo")
                                            {
                                                foreach (XElement xCountryInfo in xBirthInfo.Elements())
                                                {
                                                    if (xCountryInfo.Name.LocalName == "CountryOfBirth")
                                                        lstPartBCD[iPartBNo, 28] = xCountryInfo.Value;
                                                    else if (xCountryInfo.Name.LocalName == "FormerCountryName")
                                                        lstPartBCD[iPartBNo, 29] = xCountryInfo.Value;
                                                }
                                            }
                                        }
                                        break;
                                    case "TIN":
                                        // The TIN text goes to 30, and its TinIssueCountry
                                        // attribute goes to 31 when the element has any
                                        // attributes.
                                        lstPartBCD[iPartBNo, 30] = xID.Value;
                                        if (xID.Attributes().Count() > 0)
                                            lstPartBCD[iPartBNo, 31] = xID.Attribute("TinIssueCountry").Value;
                                        break;
                                    case "Address":

                                        // The address type is read only when the element has
                                        // attributes. AddressFree takes 33, AddressFix parts take
                                        // 34 to 39, and City, PostCode, State and CountryCode take
                                        // 40 to 43.
                                        if (xID.Attributes().Count() > 0)
                                            lstPartBCD[iPartBNo, 32] = xID.Attribute("AddressType").Value;

                                        foreach (XElement xAdd in xID.Elements())
                                        {
                                            switch (xAdd.Name.LocalName)
                                            {
                                                case "AddressFree":
                                                    lstPartBCD[iPartBNo, 33] = xAdd.Value;
                                                    break;
                                                case "AddressFix":

                                                    foreach (XElement xAddFix in xAdd.Elements())
                                                    {
                                                        switch (xAddFix.Name.LocalName)
                                                        {
                                                            case "Street":
                                                                lstPartBCD[iPartBNo, 34] = xAddFix.Value;
                                                                break;
                                                            case "BuildingIdentifier":
                                                                lstPartBCD[iPartBNo, 35] = xAddFix.Value;
                                                                break;
                                                            case "SuiteIdentifier":
                                                                lstPartBCD[iPartBNo, 36] = xAddFix.Value;
                                                                break;
                                                            case "FloorIdentifier":
                                                                lstPartBCD[iPartBNo, 37] = xAddFix.Value;
                                                                break;
                                                            case "DistrictName":
                                                                lstPartBCD[iPartBNo, 38] = xAddFix.Value;
                                                                break;
                                                            case "POB":
                                                                lstPartBCD[iPartBNo, 39] = xAddFix.Value;
                                                                break;
                                                        }
                                                    }
                                                    break;
                                                case "City":
                                                    lstPartBCD[iPartBNo, 40] = xAdd.Value;
                                                    break;
                                                case "PostCode":
                                                    lstPartBCD[iPartBNo, 41] = xAdd.Value;
                                                    break;
                                                case "State":
                                                    lstPartBCD[iPartBNo, 42] = xAdd.Value;
                                                    break;
                                                case "CountryCode":
                                                    lstPartBCD[iPartBNo, 43] = xAdd.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "PrimaryContactNo":
                                        // Only the first child decides the form. A PhoneNo child
                                        // is a group whose STDcode and PhoneNo are joined with a
                                        // hyphen, so STDcode 22 and PhoneNo 12345678 give
                                        // "22-12345678". A MobileNo child is copied as it is. Any
                                        // other first child leaves the cell empty, and a contact
                                        // element with no children throws from First().
                                        if (xID.Elements().First().Name.LocalName == "PhoneNo")
                                            lstPartBCD[iPartBNo, 44] = xID.Elements().First().Elements().Where(a => a.Name.LocalName == "STDcode").First().Value + "-" + xID.Elements().First().Elements().Where(a => a.Name.LocalName == "PhoneNo").First().Value;
                                        else if (xID.Elements().First().Name.LocalName == "MobileNo")
                                            lstPartBCD[iPartBNo, 44] = xID.Elements().First().Value;
                                        break;
                                    case "OtherContactNo":
                                        // Same first-child rule as the primary number, written
                                        // into column 45.
                                        if (xID.Elements().First().Name.LocalName == "PhoneNo")
                                            lstPartBCD[iPartBNo, 45] = xID.Elements().First().Elements().Where(a => a.Name.LocalName == "STDcode").First().Value + "-" + xID.Elements().First().Elements().Where(a => a.Name.LocalName == "PhoneNo").First().Value;
                                        else if (xID.Elements().First().Name.LocalName == "MobileNo")
                                            lstPartBCD[iPartBNo, 45] = xID.Elements().First().Value;
                                        break;
                                    case "Remarks":
                                        // Remarks fills column 46, which is AU on the sheet and
                                        // the last column of the written range.
                                        lstPartBCD[iPartBNo, 46] = xID.Value;
                                        break;
                                }
                            }
                            break;
                    }
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Fills row iPartBNo of the legal entity buffer from one LegalEntityDtls element, where
        /// iPartBNo is the legal entity counter. Fields sit directly under the element. Name is
        /// taken as plain text into column 1, and NameType is a separate child element written to
        /// column 2, unlike the nested names of individuals. Matching is by local name, repeats
        /// overwrite, and unknown children are skipped.
        /// </summary>
        private static void PartBLegalEntityDtls(int iPartBNo, string[,] lstPartBLD, XElement XelPartB)
        {
            try
            {
                foreach (XElement xLed in XelPartB.Elements())
                {
                    switch (xLed.Name.LocalName)
                    {
                        case "Name":
                            lstPartBLD[iPartBNo, 1] = xLed.Value;
                            break;
                        case "NameType":
                            lstPartBLD[iPartBNo, 2] = xLed.Value;
                            break;
                        case "CustomerID":
                            lstPartBLD[iPartBNo, 3] = xLed.Value;
                            break;
                        case "HolderTypeUS":
                            lstPartBLD[iPartBNo, 4] = xLed.Value;
                            break;
                        case "HolderTypeOthrs":
                            lstPartBLD[iPartBNo, 5] = xLed.Value;
                            break;
                        case "ConstitutionType":
                            lstPartBLD[iPartBNo, 6] = xLed.Value;
                            break;
                        case "DateOfIncorp":
                            lstPartBLD[iPartBNo, 7] = xLed.Value;
                            break;
                        case "NatureOfBussiness":
                            lstPartBLD[iPartBNo, 8] = xLed.Value;
                            break;
                        case "Code":
                            lstPartBLD[iPartBNo, 9] = xLed.Value;
                            break;
                        case "PAN":
                            lstPartBLD[iPartBNo, 10] = xLed.Value;
                            break;
                        case "IdentificationType":
                            lstPartBLD[iPartBNo, 11] = xLed.Value;
                            break;
                        case "IdentificationNum":
                            lstPartBLD[iPartBNo, 12] = xLed.Value;
                            break;
                        case "IdentifyCountry":
                            lstPartBLD[iPartBNo, 13] = xLed.Value;
                            break;
                        case "IncorpPlace":
                            lstPartBLD[iPartBNo, 14] = xLed.Value;
                            break;
                        case "IncorpCountry":
                            lstPartBLD[iPartBNo, 15] = xLed.Value;
                            break;
                        case "CountryOfRes":
                            lstPartBLD[iPartBNo, 16] = xLed.Value;
                            break;
                        case "TIN":
                            lstPartBLD[iPartBNo, 17] = xLed.Value;

                            // TinIssueCountry goes to 18 when the TIN element has any attribute at
                            // all.
                            if (xLed.HasAttributes)
                                lstPartBLD[iPartBNo, 18] = xLed.Attribute("TinIssueCountry").Value;
                            break;
                        case "Address":
                            // AddressType is read with no presence test, so each Address is
                            // expected to carry it. Without it, Attribute returns null, reading
                            // Value throws, and the rendering ends. AddressFree goes to 20,
                            // AddressFix parts to 21 to 26, and the locality fields to 27 to 30.
                            lstPartBLD[iPartBNo, 19] = xLed.Attribute("AddressType").Value;

                            foreach (XElement xAdd in xLed.Elements())
                            {
                                switch (xAdd.Name.LocalName)
                                {
                                    case "AddressFree":
                                        lstPartBLD[iPartBNo, 20] = xAdd.Value;
                                        break;
                                    case "AddressFix":

                                        foreach (XElement xAddFix in xAdd.Elements())
                                        {
                                            switch (xAddFix.Name.LocalName)
                                            {
                                                case "Street":
                                                    lstPartBLD[iPartBNo, 21] = xAddFix.Value;
                                                    break;
                                                case "BuildingIdentifier":
                                                    lstPartBLD[iPartBNo, 22] = xAddFix.Value;
                                                    break;
                                                case "SuiteIdentifier":
                                                    lstPartBLD[iPartBNo, 23] = xAddFix.Value;
                                                    break;
                                                case "FloorIdentifier":
                                                    lstPartBLD[iPartBNo, 24] = xAddFix.Value;
                                                    break;
                                                case "DistrictName":
                                                    lstPartBLD[iPartBNo, 25] = xAddFix.Value;
                                                    break;
                                                case "POB":
                                                    lstPartBLD[iPartBNo, 26] = xAddFix.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "City":
                                        lstPartBLD[iPartBNo, 27] = xAdd.Value;
                                        break;
                                    case "PostCode":
                                        lstPartBLD[iPartBNo, 28] = xAdd.Value;
                                        break;
                                    case "State":
                                        lstPartBLD[iPartBNo, 29] = xAdd.Value;
                                        break;
                                    case "CountryCode":
                                        lstPartBLD[iPartBNo, 30] = xAdd.Value;
                                        break;
                                }
                            }
                            break;
                        case "PrimaryContactNo":
                            // Contact numbers follow the same first-child rule as for controlling
                            // persons, written into 31 and 32; Remarks closes the row at 33.
                            if (xLed.Elements().First().Name.LocalName == "PhoneNo")
                                lstPartBLD[iPartBNo, 31] = xLed.Elements().First().Elements().Where(a => a.Name.LocalName == "STDcode").First().Value + "-" + xLed.Elements().First().Elements().Where(a => a.Name.LocalName == "PhoneNo").First().Value;
                            else if (xLed.Elements().First().Name.LocalName == "MobileNo")
                                lstPartBLD[iPartBNo, 31] = xLed.Elements().First().Value;
                            break;
                        case "OtherContactNo":
                            if (xLed.Elements().First().Name.LocalName == "PhoneNo")
                                lstPartBLD[iPartBNo, 32] = xLed.Elements().First().Elements().Where(a => a.Name.LocalName == "STDcode").First().Value + "-" + xLed.Elements().First().Elements().Where(a => a.Name.LocalName == "PhoneNo").First().Value;
                            else if (xLed.Elements().First().Name.LocalName == "MobileNo")
                                lstPartBLD[iPartBNo, 32] = xLed.Elements().First().Value;
                            break;
                        case "Remarks":
                            lstPartBLD[iPartBNo, 33] = xLed.Value;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Fills row iPartBNo of the individual buffer, where iPartBNo is the individual counter.
        /// Name parts are handed to PartBIndividualDtlsName for columns 1 to 10. The other fields
        /// run from 11 to 45 in a fixed order that matches sheet columns A to AT, counting column
        /// 0.
        /// </summary>
        private static void PartBIndividualDtls(int iPartBNo, string[,] lstPartBID, XElement XelPartB)
        {
            try
            {
                foreach (XElement xID in XelPartB.Elements())
                {
                    switch (xID.Name.LocalName)
                    {
                        case "Name":

                            // nameType goes to 11 before the name parts are filled. Both write the
                            // same row, so their order does not matter.
                            if (xID.HasAttributes)
                                lstPartBID[iPartBNo, 11] = xID.Attribute("nameType").Value;

                            PartBIndividualDtlsName(iPartBNo, lstPartBID, xID);
                            break;
                        case "CustomerID":
                            lstPartBID[iPartBNo, 12] = xID.Value;
                            break;
                        case "FathersName":
                            lstPartBID[iPartBNo, 13] = xID.Value;
                            break;
                        case "SpouseName":
                            lstPartBID[iPartBNo, 14] = xID.Value;
                            break;
                        case "Gender":
                            lstPartBID[iPartBNo, 15] = xID.Value;
                            break;
                        case "PAN":
                            lstPartBID[iPartBNo, 16] = xID.Value;
                            break;
                        case "AadhaarNum":
                            lstPartBID[iPartBNo, 17] = xID.Value;
                            break;
                        case "IdentificationType":
                            lstPartBID[iPartBNo, 18] = xID.Value;
                            break;
                        case "IdentificationNum":
                            lstPartBID[iPartBNo, 19] = xID.Value;
                            break;
                        case "OccupationType":
                            lstPartBID[iPartBNo, 20] = xID.Value;
                            break;
                        case "Occupation":
                            lstPartBID[iPartBNo, 21] = xID.Value;
                            break;
                        case "DOB":
                            lstPartBID[iPartBNo, 22] = xID.Value;
                            break;
                        case "Nationality":
                            lstPartBID[iPartBNo, 23] = xID.Value;
                            break;
                        case "CountryOfRes":
                            lstPartBID[iPartBNo, 24] = xID.Value;
                            break;
                        case "BirthInfo":
                            foreach (XElement xBirthInfo in xID.Elements())
                            {
                                if (xBirthInfo.Name.LocalName == "PlaceOfBirth")
                                    lstPartBID[iPartBNo, 25] = xBirthInfo.Value;
                                else if (xBirthInfo.Name.LocalName == "SubEntityOfBirth")
                                    lstPartBID[iPartBNo, 26] = xBirthInfo.Value;
                                else if (xBirthInfo.Name.LocalName == "CountryInfo")
                                {
                                    foreach (XElement xCountryInfo in xBirthInfo.Elements())
                                    {
                                        if (xCountryInfo.Name.LocalName == "CountryOfBirth")
                                            lstPartBID[iPartBNo, 27] = xCountryInfo.Value;
                                        else if (xCountryInfo.Name.LocalName == "FormerCountryName")
                                            lstPartBID[iPartBNo, 28] = xCountryInfo.Value;
                                    }
                                }
                            }
                            break;
                        case "TIN":
                            // TIN goes to 29, with TinIssueCountry at 30 when the element has any
                            // attributes.
                            lstPartBID[iPartBNo, 29] = xID.Value;

                            if (xID.HasAttributes)
                                lstPartBID[iPartBNo, 30] = xID.Attribute("TinIssueCountry").Value;
                            break;
                        case "Address":
                            // Same address layout as for legal entities, shifted: type at 31,
                            // AddressFree at 32, AddressFix parts at 33 to 38, and locality fields
                            // at 39 to 42. AddressType must be present here as well.
                            lstPartBID[iPartBNo, 31] = xID.Attribute("AddressType").Value;

                            foreach (XElement xAdd in xID.Elements())
                            {
                                switch (xAdd.Name.LocalName)
                                {
                                    case "AddressFree":
                                        lstPartBID[iPartBNo, 32] = xAdd.Value;
                                        break;
                                    case "AddressFix":

                                        foreach (XElement xAddFix in xAdd.Elements())
                                        {
                                            switch (xAddFix.Name.LocalName)
                                            {
                                                case "Street":
                                                    lstPartBID[iPartBNo, 33] = xAddFix.Value;
                                                    break;
                                                case "BuildingIdentifier":
                                                    lstPartBID[iPartBNo, 34] = xAddFix.Value;
                                                    break;
                                                case "SuiteIdentifier":
                                                    lstPartBID[iPartBNo, 35] = xAddFix.Value;
                                                    break;
                                                case "FloorIdentifier":
                                                    lstPartBID[iPartBNo, 36] = xAddFix.Value;
                                                    break;
                                                case "DistrictName":
                                                    lstPartBID[iPartBNo, 37] = xAddFix.Value;
                                                    break;
                                                case "POB":
                                                    lstPartBID[iPartBNo, 38] = xAddFix.Value;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "City":
                                        lstPartBID[iPartBNo, 39] = xAdd.Value;
                                        break;
                                    case "PostCode":
                                        lstPartBID[iPartBNo, 40] = xAdd.Value;
                                        break;
                                    case "State":
                                        lstPartBID[iPartBNo, 41] = xAdd.Value;
                                        break;
                                    case "CountryCode":
                                        lstPartBID[iPartBNo, 42] = xAdd.Value;
                                        break;
                                }
                            }
                            break;
                        case "PrimaryContactNo":
                            // Contact numbers use the first-child rule described for controlling
                            // persons, written into 43 and 44.
                            if (xID.Elements().First().Name.LocalName == "PhoneNo")
                                lstPartBID[iPartBNo, 43] = xID.Elements().First().Elements().Where(a => a.Name.LocalName == "STDcode").First().Value + "-" + xID.Elements().First().Elements().Where(a => a.Name.LocalName == "PhoneNo").First().Value;
                            else if (xID.Elements().First().Name.LocalName == "MobileNo")
                                lstPartBID[iPartBNo, 43] = xID.Elements().First().Value;
                            break;
                        case "OtherContactNo":
                            if (xID.Elements().First().Name.LocalName == "PhoneNo")
                                lstPartBID[iPartBNo, 44] = xID.Elements().First().Elements().Where(a => a.Name.LocalName == "STDcode").First().Value + "-" + xID.Elements().First().Elements().Where(a => a.Name.LocalName == "PhoneNo").First().Value;
                            else if (xID.Elements().First().Name.LocalName == "MobileNo")
                                lstPartBID[iPartBNo, 44] = xID.Elements().First().Value;
                            break;
                        case "Remarks":
                            lstPartBID[iPartBNo, 45] = xID.Value;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }

        /// <summary>
        /// Spreads the child parts of an individual's Name into columns 1 to 10 of the given row;
        /// the caller writes nameType separately into 11. Parts absent from the XML leave their
        /// cells null.
        /// </summary>
        private static void PartBIndividualDtlsName(int iPartBNo, string[,] lstPartBID, XElement XelPartBID)
        {
            try
            {
                foreach (XElement xName in XelPartBID.Elements())
                {
                    switch (xName.Name.LocalName)
                    {
                        case "Name":
                            lstPartBID[iPartBNo, 1] = xName.Value;
                            break;
                        case "PrecedingTitle":
                            lstPartBID[iPartBNo, 2] = xName.Value;
                            break;
                        case "Title":
                            lstPartBID[iPartBNo, 3] = xName.Value;
                            break;
                        case "FirstName":
                            lstPartBID[iPartBNo, 4] = xName.Value;
                            break;
                        case "MiddleName":
                            lstPartBID[iPartBNo, 5] = xName.Value;
                            break;
                        case "NamePrefix":
                            lstPartBID[iPartBNo, 6] = xName.Value;
                            break;
                        case "LastName":
                            lstPartBID[iPartBNo, 7] = xName.Value;
                            break;
                        case "GenerationIdentifier":
                            lstPartBID[iPartBNo, 8] = xName.Value;
                            break;
                        case "Suffix":
                            lstPartBID[iPartBNo, 9] = xName.Value;
                            break;
                        case "GeneralSuffix":
                            lstPartBID[iPartBNo, 10] = xName.Value;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Copies one report's money figures into columns 23 to 29 of its account row. Values are
        /// copied as XML text, with no parsing in this code.
        /// </summary>
        private static void PartBAccountSummDtls(string[,] lstPartBAD, int iPartBNo, XElement XelPartB)
        {
            try
            {
                foreach (XElement xAccSum in XelPartB.Elements())
                {
                    switch (xAccSum.Name.LocalName)
                    {
                        case "AccountBalance":
                            lstPartBAD[iPartBNo, 23] = xAccSum.Value;
                            break;
                        case "IntPaidOrCred":
                            lstPartBAD[iPartBNo, 24] = xAccSum.Value;
                            break;
                        case "DivPaidOrCred":
                            lstPartBAD[iPartBNo, 25] = xAccSum.Value;
                            break;
                        case "SaleOfProperty":
                            lstPartBAD[iPartBNo, 26] = xAccSum.Value;
                            break;
                        case "OthIncPaidOrCred":
                            lstPartBAD[iPartBNo, 27] = xAccSum.Value;
                            break;
                        case "AmtCredToAcc":
                            lstPartBAD[iPartBNo, 28] = xAccSum.Value;
                            break;
                        case "AmtDebtToAcc":
                            lstPartBAD[iPartBNo, 29] = xAccSum.Value;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Fills the branch columns 11 to 22 of the report's account row. Address is taken as the
        /// element's whole text, which joins the text of any children it has.
        /// </summary>
        private static void PartBBranchDtls(string[,] lstPartBAD, int iPartBNo, XElement XelPartB)
        {
            try
            {
                foreach (XElement xBrDtls in XelPartB.Elements())
                {
                    switch (xBrDtls.Name.LocalName)
                    {
                        case "BranchNumType":
                            lstPartBAD[iPartBNo, 11] = xBrDtls.Value;
                            break;
                        case "BranchRefNum":
                            lstPartBAD[iPartBNo, 12] = xBrDtls.Value;
                            break;
                        case "BranchName":
                            lstPartBAD[iPartBNo, 13] = xBrDtls.Value;
                            break;
                        case "Address":
                            lstPartBAD[iPartBNo, 14] = xBrDtls.Value;
                            break;
                        case "CityOrTown":
                            lstPartBAD[iPartBNo, 15] = xBrDtls.Value;
                            break;
                        case "PostalCode":
                            lstPartBAD[iPartBNo, 16] = xBrDtls.Value;
                            break;
                        case "State":
                            lstPartBAD[iPartBNo, 17] = xBrDtls.Value;
                            break;
                        case "CountryCode":
                            lstPartBAD[iPartBNo, 18] = xBrDtls.Value;
                            break;
                        case "Phone":
                            lstPartBAD[iPartBNo, 19] = xBrDtls.Value;
                            break;
                        case "MobileNo":
                            lstPartBAD[iPartBNo, 20] = xBrDtls.Value;
                            break;
                        case "Fax":
                            lstPartBAD[iPartBNo, 21] = xBrDtls.Value;
                            break;
                        case "Email":
                            lstPartBAD[iPartBNo, 22] = xBrDtls.Value;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Fills account columns 2 to 10. Columns 0 and 1 come from ReportSpec in the caller, and
        /// the branch and summary helpers share the same row index.
        /// </summary>
        private static void PartBAccountDtls(string[,] lstPartBAD, int iPartBNo, XElement XelPartB)
        {
            try
            {
                foreach (XElement xAccDtls in XelPartB.Elements())
                {
                    switch (xAccDtls.Name.LocalName)
                    {
                        case "AcctType":
                            lstPartBAD[iPartBNo, 2] = xAccDtls.Value;
                            break;
                        case "AccountNumber":
                            lstPartBAD[iPartBNo, 3] = xAccDtls.Value;
                            break;
                        case "AcctNumType":
                            lstPartBAD[iPartBNo, 4] = xAccDtls.Value;
                            break;
                        case "AccountHolderName":
                            lstPartBAD[iPartBNo, 5] = xAccDtls.Value;
                            break;
                        case "AcctStatus":
                            lstPartBAD[iPartBNo, 6] = xAccDtls.Value;
                            break;
                        case "AcctTreatment":
                            lstPartBAD[iPartBNo, 7] = xAccDtls.Value;
                            break;
                        case "SelfCertification":
                            lstPartBAD[iPartBNo, 8] = xAccDtls.Value;
                            break;
                        case "DocumentStatus":
                            lstPartBAD[iPartBNo, 9] = xAccDtls.Value;
                            break;
                        case "ClosureDate":
                            lstPartBAD[iPartBNo, 10] = xAccDtls.Value;
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Gathers the Part A fields into a one-column array and writes it to B3:B26 in one call.
        /// Indices 0 to 4 come from ReportingEntity, 5 to 12 from StatementDetails, and 13 to 23
        /// from PricipalOffcrDtls. Array index i lands in row i + 3, so StatementDate at index 9
        /// goes to B12.
        /// </summary>
        private static void PartAStatementDetails(Excel.Worksheet WsPA, XElement xele)
        {
            try
            {
                // 24 rows by 1 column, the shape Value2 needs for a vertical range of 24 cells. A
                // field absent from the XML stays null in the array.
                string[,] arr = new string[24, 1];

                foreach (XElement xPA in xele.Elements())
                {
                    switch (xPA.Name.LocalName)
                    {
                        case "ReportingEntity":
                            foreach (XElement xSOff in xPA.Elements())
                            {
                                switch (xSOff.Name.LocalName)
                                {

                                    case "Name":
                                        arr[0, 0] = xSOff.Value;
                                        break;
                                    case "ITDREIN":
                                        arr[1, 0] = xSOff.Value;
                                        break;
                                    case "GIIN":
                                        arr[2, 0] = xSOff.Value;
                                        break;
                                    case "RegistrationNo":
                                        arr[3, 0] = xSOff.Value;
                                        break;
                                    case "ReportingEntityCategory":
                                        arr[4, 0] = xSOff.Value;
                                        break;
                                }
                            }
                            break;
                        case "StatementDetails":
                            foreach (XElement xStmt in xPA.Elements())
                            {
                                switch (xStmt.Name.LocalName)
                                {
                                    case "StatementType":
                                        arr[5, 0] = xStmt.Value;
                                        break;
                                    case "StatementNumber":
                                        arr[6, 0] = xStmt.Value;
                                        break;
                                    case "OrgStatementId":
                                        arr[7, 0] = xStmt.Value;
                                        break;
                                    case "CorrectionReason":
                                        arr[8, 0] = xStmt.Value;
                                        break;
                                    case "StatementDate":
                                        arr[9, 0] = xStmt.Value;
                                        break;
                                    case "ReportingPeriod":
                                        arr[10, 0] = xStmt.Value;
                                        break;
                                    case "ReportType":
                                        arr[11, 0] = xStmt.Value;
                                        break;
                                    case "NoOfReports":
                                        arr[12, 0] = xStmt.Value;
                                        break;
                                }
                            }
                            break;
                        // The section name is matched exactly as spelled here. An element spelled
                        // any other way is skipped, leaving indices 13 to 23 null.
                        case "PricipalOffcrDtls":
                            foreach (XElement xAdd in xPA.Elements())
                            {
                                switch (xAdd.Name.LocalName)
                                {
                                    case "Name":
                                        arr[13, 0] = xAdd.Value;
                                        break;
                                    case "Designation":
                                        arr[14, 0] = xAdd.Value;
                                        break;
                                    case "Address":
                                        arr[15, 0] = xAdd.Value;
                                        break;
                                    case "CityOrTown":
                                        arr[16, 0] = xAdd.Value;
                                        break;
                                    case "PostalCode":
                                        arr[17, 0] = xAdd.Value;
                                        break;
                                    case "State":
                                        arr[18, 0] = xAdd.Value;
                                        break;
                                    case "CountryCode":
                                        arr[19, 0] = xAdd.Value;
                                        break;
                                    case "Phone":
                                        arr[20, 0] = xAdd.Value;
                                        break;
                                    case "MobileNo":
                                        arr[21, 0] = xAdd.Value;
                                        break;
                                    case "Fax":
                                        arr[22, 0] = xAdd.Value;
                                        break;
                                    case "Email":
                                        arr[23, 0] = xAdd.Value;
                                        break;
                                }
                            }
                            break;
                    }
                }

                // The range height must equal the array's 24 rows, and B3 to B26 is exactly 24
                // cells.
                Excel.Range rngst = WsPA.get_Range("B3", "B26");
                rngst.Value2 = arr;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Writes the five form detail fields to B12:B16 on GenInfo, with index i going to row 12 +
        /// i, so AssessmentYear at index 2 lands in B14.
        /// </summary>
        private static void Form_Details(Excel.Worksheet WsGI, XElement xele)
        {
            try
            {
                // Five rows by one column, to fit B12:B16; a field absent from the XML stays null.
                string[,] arrform = new string[5, 1];

                foreach (XElement xFormDet in xele.Elements())
                {
                    switch (xFormDet.Name.LocalName)
                    {
                        case "FormName":
                            arrform[0, 0] = xFormDet.Value;
                            break;
                        case "Description":
                            arrform[1, 0] = xFormDet.Value;
                            break;
                        case "AssessmentYear":
                            arrform[2, 0] = xFormDet.Value;
                            break;
                        case "SchemaVer":
                            arrform[3, 0] = xFormDet.Value;
                            break;
                        case "FormVer":
                            arrform[4, 0] = xFormDet.Value;
                            break;
                    }
                }

                Excel.Range rngFormDetails = WsGI.get_Range("B12", "B16");
                rngFormDetails.Value2 = arrform;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Writes the five creation fields to B3:B7 on GenInfo, with index i going to row 3 + i, so
        /// XMLCreationDate at index 3 lands in B6. This range sits above the form details block at
        /// B12, so the two do not overlap.
        /// </summary>
        private static void CreationInfo(Excel.Worksheet WsGI, XElement xele)
        {
            try
            {
                // Five rows by one column, to fit B3:B7; a field absent from the XML stays null.
                string[,] arr = new string[5, 1];

                foreach (XElement xPA in xele.Elements())
                {
                    switch (xPA.Name.LocalName)
                    {
                        case "SWVersionNo":
                            arr[0, 0] = xPA.Value;
                            break;
                        case "SWCreatedBy":
                            arr[1, 0] = xPA.Value;
                            break;
                        case "XMLCreatedBy":
                            arr[2, 0] = xPA.Value;
                            break;
                        case "XMLCreationDate":
                            arr[3, 0] = xPA.Value;
                            break;
                        case "IntermediaryCity":
                            arr[4, 0] = xPA.Value;
                            break;
                    }
                }

                Excel.Range rngGen = WsGI.get_Range("B3", "B7");
                rngGen.Value2 = arr;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        #endregion

        /// <summary>
        /// Win32 call that returns the id of the process owning a window. It is used to tie the
        /// Excel application object to its operating system process.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Ends the Excel process behind eobj. The application's window handle gives the process
        /// id, and only a process named Excel with that id is killed, so other Excel instances on
        /// the machine keep running. Must be called while eobj is still a live COM object, since
        /// reading Hwnd goes through it.
        /// </summary>
        public void ExcelKiller(Excel.ApplicationClass eobj)
        {
            // Hwnd comes back as an int and is wrapped in an IntPtr for the native call.
            int hWnd = eobj.Application.Hwnd;
            uint processid;
            GetWindowThreadProcessId(new IntPtr(hWnd), out processid);
            // find process by id
            Process[] possibleZombies = Process.GetProcessesByName("Excel");
            // Every Process object from the lookup is disposed, matched or not, to free its
            // handle.
            foreach (Process p in possibleZombies)
            {
                // The id arrives as a uint while Process.Id is an int. The comparison widens both
                // to long, so ids are compared by value.
                if (p.Id == processid)
                    p.Kill();
                p.Dispose();
            }
        }
    }
}
