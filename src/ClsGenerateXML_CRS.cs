/*
 * Builds a CRS XML return from a spreadsheet, validates it and publishes it. It runs the report's
 * stored queries against the input file and loads every section into a DataTable before writing
 * anything. It then streams the document element by element into a temporary file, matching child
 * rows to parents on the FATCASrNo, ReportingGroupSrNo, ReportingGroupARSrNo and
 * ReportingGroupCTRLSrNo columns. After the file is closed, it is checked against five schema
 * files. Only a valid file is renamed with a timestamp, copied to the output folder and recorded
 * in the database, while a BackgroundWorker receives progress messages along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Configuration;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace FATCA_Return
{
    /// <summary>
    /// Has no fields, so each call is self-contained apart from the static values it reads from
    /// FrmGenerateInstance (ReturnID, strOuputFileName, ReturnName) and FrmLogin (UserId,
    /// LoginUserID).
    /// </summary>
    public class ClsGenerateXML_CRS
    {
        /// <summary>
        /// Win32 import: GetWindowThreadProcessId returns the id of the thread that created the
        /// window hWnd and writes the owning process id to the out argument.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        
        /// <summary>
        /// OutputFolderPath receives a copy of a valid file. ReportId both selects the report
        /// record and names its folder under the configured Path. BGWorker must have
        /// WorkerReportsProgress set, because ReportProgress throws InvalidOperationException
        /// otherwise, and it is called with 30, 50, 70 and 100 in that order on success.
        /// </summary>
        public void FunPubGenerateXml(string InputFilePath, string OutputFolderPath, string ReportId, string XSDFile, string XSLTFile, BackgroundWorker BGWorker)
        {
            try
            {
               
                // int.Parse throws FormatException for a non-numeric ReportId; the catch below
                // then reports 100 and rethrows.
                ClsReport objReport = new ClsReports().FunPubSelectByReportId(int.Parse(ReportId));
                string strReportName = objReport.PropPubStrReportName;
                // Paths are plain concatenations, so AppSettings["Path"] must end with a
                // backslash. For example, base "C:\App\", Path "Reports\" and ReportId "7" give
                // "C:\App\Reports\7\FatcaXML_v2.0.xsd".
                string reportXSDValidatorPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\FatcaXML_v2.0.xsd";
                // This path and the four that follow point into the report's Validations folder,
                // with file names taken from the report record; all five are loaded into the
                // validator before the temp file is checked.
                string schemaFilePath = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\" + objReport.PropPubStrXSDFile;

                string schemaFilePath_Secondary = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\" + objReport.PropPubStrXSDFileSecondary;
                string schemaFilePath_SecondaryOne = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\" + objReport.PropPubStrXSDFileSecondaryOne;
                string schemaFilePath_SecondaryTwo = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\" + objReport.PropPubStrXSDFileSecondaryTwo;
                string schemaFilePath_SecondaryThree = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\" + objReport.PropPubStrXSDFileSecondaryThree;
                string reportXSLTValidatorPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\" + objReport.PropPubStrXSDFileSecondaryThree;
                // Each section below picks its query by numeric id with First(), which throws
                // InvalidOperationException if the report has no query with that id, aborting the
                // whole run.
                IEnumerable<ClsQuery> objQueries = new ClsQuerries(ReportId).FunPubSelectAll();


                // MessageHeader Section
                String QueryMessageHeader = objQueries.Where(a => a.PropPubIntQueryId == 1).First().PropPubStrQuery;
                // Every query runs against the input file before the temp file is deleted or
                // opened, so a failing query stops the run without touching any output.
                DataTable dataTableMessageHeader = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryMessageHeader);
                FATCA_Return.XML_Classes.MessageHeader objMH = new FATCA_Return.XML_Classes.MessageHeader();
                // Setvalue_CRS fills objMH from the header table; its XML is written directly
                // after the root start tag.
                objMH.Setvalue_CRS(dataTableMessageHeader, objMH);

                // ReportingFI Section
                String QueryReportingFI = objQueries.Where(a => a.PropPubIntQueryId == 12).First().PropPubStrQuery;
                // One CrsBody is written per row of query 12, and that row's FATCASrNo keys every
                // lookup inside it.
                DataTable dataTableReportingFI = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryReportingFI);

                // Rows of query 2 with the same FATCASrNo supply the ReportingFI's country, TIN,
                // name and address elements.
                string QuerySponsor = objQueries.Where(a => a.PropPubIntQueryId == 2).First().PropPubStrQuery;
                DataTable dataTableSponsor = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QuerySponsor);

                // Query 14 decides whether a group gets a Sponsor element, and its first matching
                // row supplies that Sponsor's DocSpec.
                string QueryControllingPerson = objQueries.Where(a => a.PropPubIntQueryId == 14).First().PropPubStrQuery;
                DataTable dataTableControllingPerson = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryControllingPerson);

                // Query 4 rows supply the Sponsor's country, TIN, name and address elements.
                string QueryIntermediary = objQueries.Where(a => a.PropPubIntQueryId == 4).First().PropPubStrQuery;
                DataTable dataTableIntermediary = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryIntermediary);

                // Query 13 decides whether a group gets an Intermediary element, and its first
                // matching row supplies that Intermediary's DocSpec.
                string QueryPreviousReportingFI = objQueries.Where(a => a.PropPubIntQueryId == 13).First().PropPubStrQuery;
                DataTable dataTablePreviousReportingFI = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryPreviousReportingFI);

                // Query 3 rows supply the Intermediary's country, TIN, name and address elements.
                string QueryAccountReports = objQueries.Where(a => a.PropPubIntQueryId == 3).First().PropPubStrQuery;
                DataTable dataTableAccountReports = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryAccountReports);

                // Query 18 rows each become one AccountReport; they supply the opening part,
                // AcctHolderType and balance.
                string QueryAccountHolderIndividuals = objQueries.Where(a => a.PropPubIntQueryId == 18).First().PropPubStrQuery;
                DataTable dataTableAccountHolderIndividuals = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryAccountHolderIndividuals);

                // Query 19 rows become the payment elements of an AccountReport.
                string QueryAccountHolderOrganisations = objQueries.Where(a => a.PropPubIntQueryId == 19).First().PropPubStrQuery;
                DataTable dataTableAccountHolderOrganisations = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryAccountHolderOrganisations);

                // Query 5 rows fill the Individual part of an AccountHolder.
                string QueryPoolReport = objQueries.Where(a => a.PropPubIntQueryId == 5).First().PropPubStrQuery;
                DataTable dataTablePoolReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryPoolReport);

                
                // Query 6 rows fill the Organisation part of an AccountHolder.
                string QueryAccountBalances = objQueries.Where(a => a.PropPubIntQueryId == 6).First().PropPubStrQuery;
                DataTable dataTableAccountBalances = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryAccountBalances);

                // Query 7 rows each become one PoolReport at the end of a reporting group.
                string QueryAccountPayments = objQueries.Where(a => a.PropPubIntQueryId == 7).First().PropPubStrQuery;
                DataTable dataTableAccountPayments = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryAccountPayments);

                // Query 78 rows fill ControllingPerson elements, keyed down to
                // ReportingGroupCTRLSrNo.
                string QueryAccountHolderDetails = objQueries.Where(a => a.PropPubIntQueryId == 78).First().PropPubStrQuery;
                DataTable dataTableAccountHoldingHolder = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, QueryAccountHolderDetails);
                
                // Working folder for this return: AppSettings["XmlDataBasePath"] + "\" + ReturnID.
                // It must already exist, because File.Open creates the file but not its directory.
                string strXmlPath = System.Configuration.ConfigurationManager.AppSettings["XmlDataBasePath"] + "\\" + FrmGenerateInstance.ReturnID;
                
                // For example, an output name "CRS_Return" gives "CRS_Return_Temp.xml" in the
                // working folder.
                string strTempFilePath = strXmlPath + "\\" + FrmGenerateInstance.strOuputFileName + "_Temp.xml";
                
                // The file is opened in Append mode below, so a leftover temp file from an earlier
                // run would otherwise end up in front of the new document.
                if (File.Exists(strTempFilePath))
                    File.Delete(strTempFilePath);

                // The root start tag is built here but only closed after every CrsBody has been
                // streamed; it declares the crs, cfc, ftc and stf prefixes used by the section
                // classes.
                StringBuilder ss = new StringBuilder();
                ss.Append("<?xml version='1.0' encoding='utf-8'?>\n");
                ss.Append("<crs:CRS_OECD xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:cfc='urn:oecd:ties:commontypesfatcacrs:v1' xmlns:crs='urn:oecd:ties:crs:v1' version='2.0' xmlns:ftc='urn:oecd:ties:fatca:v1' xmlns:stf='urn:oecd:ties:stf:v4' xsi:schemaLocation='urn:oecd:ties:crs:v1 CrsXML_v1.0.xsd' > ");

                ss.Append(System.Environment.NewLine);
                ss.Append(objMH.GetXml_CRS());

                // The using block must end before validation and File.Move, which both need the
                // file closed and fully flushed.
                using (FileStream outputStream = File.Open(strTempFilePath, FileMode.Append))
                {
                    // The call order is the document order: nothing is buffered or reordered
                    // afterwards, so each write must come exactly where its element belongs.
                    FunPubWriteOutputStream(ss.ToString(), outputStream);
                   

                    foreach (DataRow row in dataTableReportingFI.Rows)
                    {
                        string strFATCASrNo = row["FATCASrNo"].ToString();
                        // DataTable.Select compares FATCASrNo as a quoted string literal, so the
                        // value must match the column's text exactly.
                        DataRow[] dataTableSponsors = dataTableSponsor.Select("FATCASrNo = '" + strFATCASrNo + "'");
                        FunPubWriteOutputStream("<crs:CrsBody>\n <crs:ReportingFI>\n",outputStream);
                        // Four separate loops over the same rows keep each element kind together.
                        // With two sponsor rows the output is country, country, TIN, TIN, name,
                        // name, address, address; merging the loops would interleave them per row.
                        foreach (DataRow TINRow in dataTableSponsors)
                        {
                            FATCA_Return.XML_Classes.ClsResCountryCode objResCountryCode = new FATCA_Return.XML_Classes.ClsResCountryCode();
                            objResCountryCode.Setvalue(TINRow, objResCountryCode);
                            FunPubWriteOutputStream(objResCountryCode.GetXml_CRS(), outputStream);
                        }

                        foreach (DataRow TINRow in dataTableSponsors)
                        {
                            FATCA_Return.XML_Classes.ClsTINIssuingCountry objTINIssuingCountry = new FATCA_Return.XML_Classes.ClsTINIssuingCountry();
                            // The ReportingFI and its Sponsor and Intermediary use the
                            // Setvalue_CRS and GetXml_CRS pair; account holders and controlling
                            // persons use other pairs below.
                            objTINIssuingCountry.Setvalue_CRS(TINRow, objTINIssuingCountry);
                            FunPubWriteOutputStream(objTINIssuingCountry.GetXml_CRS(), outputStream);
                        }

                        foreach (DataRow TINRow in dataTableSponsors)
                        {
                            FATCA_Return.XML_Classes.ClsName objName = new FATCA_Return.XML_Classes.ClsName();
                            objName.Setvalue(TINRow, objName);
                            FunPubWriteOutputStream(objName.GetXml_CRS(), outputStream);
                        }

                        foreach (DataRow TINRow in dataTableSponsors)
                        {
                            FATCA_Return.XML_Classes.Address objAddress = new FATCA_Return.XML_Classes.Address();
                            objAddress.Setvalue(TINRow, objAddress);
                            FunPubWriteOutputStream(objAddress.GetXml_CRS(), outputStream);
                        }

                        // The lookup includes the current row itself. If two query-12 rows share a
                        // FATCASrNo, each of the two CrsBody elements gets both DocSpecs and the
                        // same sponsor data.
                        DataRow[] dataTableReportingFIDRS = dataTableReportingFI.Select("FATCASrNo = '" + strFATCASrNo + "'");
                        foreach (DataRow TINRow in dataTableReportingFIDRS)
                        {
                            FATCA_Return.XML_Classes.FIDocSpecs objFIDocSpecs = new FATCA_Return.XML_Classes.FIDocSpecs();
                            objFIDocSpecs.Setvalue(TINRow, objFIDocSpecs);
                            FunPubWriteOutputStream(objFIDocSpecs.GetXml_CRS(), outputStream);
                        }
                        // ReportingFI must close before any ReportingGroup opens, because the
                        // groups are its siblings inside CrsBody.
                        FunPubWriteOutputStream("</crs:ReportingFI>\n",outputStream);


                        // Source of the three mapping tables that drive the nesting: group
                        // numbers, account-report numbers and controlling-person numbers. A new
                        // instance is created for each ReportingFI row.
                        FrmFetchMapping repORgl = new FrmFetchMapping();

                        DataTable Repsrno = new DataTable();
                        // This table is used only for the emptiness check, and the loop fetches it
                        // again. Both fetches must return the same rows, or an empty group could
                        // be written alongside real ones.
                        Repsrno = repORgl.get_RepSrNo_CRS();
                        // When this FI has no reporting groups, an empty ReportingGroup is still
                        // written, so every CrsBody carries at least one.
                        if (Repsrno.Select("FATCASrNo = '" + strFATCASrNo + "'").Length == 0)
                        {
                            FunPubWriteOutputStream("<crs:ReportingGroup>\n",outputStream);
                            FunPubWriteOutputStream("</crs:ReportingGroup>\n",outputStream);
                        }
                        // Only the rows with this ReportingFI row's FATCASrNo are iterated. The
                        // inner selections key on the row's own column 0 (FATCASrNo) and column 1
                        // (ReportingGroupSrNo), so reordering the columns of get_RepSrNo_CRS
                        // changes every lookup below.
                        foreach (DataRow dr in repORgl.get_RepSrNo_CRS().Select("FATCASrNo = '" + strFATCASrNo + "'"))
                        {
                            FunPubWriteOutputStream("<crs:ReportingGroup>\n",outputStream);
                            string clnrow3 = dr[0].ToString();
                            string clnrowwww = dr[1].ToString();


                            // Sponsor is written only when query 14 has a row for this FATCASrNo
                            // and group. If query 4 has no rows, the Sponsor holds only the
                            // DocSpec.
                            DataRow[] dataTableSponsor1 = dataTableControllingPerson.Select("FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'");
                            if (dataTableSponsor1.Count() > 0)
                            {
                                DataRow[] dataTableSponsor2 = dataTableIntermediary.Select("FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'");

                                FunPubWriteOutputStream("<crs:Sponsor>\n",outputStream);
                                foreach (DataRow TINRow in dataTableSponsor2)
                                {
                                    FATCA_Return.XML_Classes.ClsResCountryCode objResCountryCode = new FATCA_Return.XML_Classes.ClsResCountryCode();
                                    objResCountryCode.Setvalue(TINRow, objResCountryCode);
                                    FunPubWriteOutputStream(objResCountryCode.GetXml_CRS(), outputStream);
                                }

                                foreach (DataRow TINRow in dataTableSponsor2)
                                {
                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry objTINIssuingCountry = new FATCA_Return.XML_Classes.ClsTINIssuingCountry();
                                    objTINIssuingCountry.Setvalue_CRS(TINRow, objTINIssuingCountry);
                                    FunPubWriteOutputStream(objTINIssuingCountry.GetXml_CRS(), outputStream);
                                }

                                foreach (DataRow TINRow in dataTableSponsor2)
                                {
                                    FATCA_Return.XML_Classes.ClsName objName = new FATCA_Return.XML_Classes.ClsName();
                                    objName.Setvalue(TINRow, objName);
                                    FunPubWriteOutputStream(objName.GetXml_CRS(), outputStream);
                                }

                                foreach (DataRow TINRow in dataTableSponsor2)
                                {
                                    FATCA_Return.XML_Classes.Address objAddress = new FATCA_Return.XML_Classes.Address();
                                    objAddress.Setvalue(TINRow, objAddress);
                                    FunPubWriteOutputStream(objAddress.GetXml_CRS(), outputStream);
                                }

                                FATCA_Return.XML_Classes.FIDocSpecs objFIDocSpecs = new FATCA_Return.XML_Classes.FIDocSpecs();
                                // Only the first matching query-14 row is used; any further
                                // matches are ignored.
                                objFIDocSpecs.Setvalue(dataTableSponsor1[0], objFIDocSpecs);
                                FunPubWriteOutputStream(objFIDocSpecs.GetXml_CRS(), outputStream);
                                FunPubWriteOutputStream("</crs:Sponsor>\n",outputStream);
                            }

                            // Intermediary follows the Sponsor pattern, using query 13 for
                            // presence and DocSpec and query 3 for the child elements.
                            DataRow[] dataTableIntermediary1 = dataTablePreviousReportingFI.Select("FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'");
                            if (dataTableIntermediary1.Count() > 0)
                            {
                                DataRow[] dataTableIntermediary2 = dataTableAccountReports.Select("FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'");
                                FunPubWriteOutputStream("<crs:Intermediary>\n",outputStream);
                                foreach (DataRow TINRow in dataTableIntermediary2)
                                {
                                    FATCA_Return.XML_Classes.ClsResCountryCode objResCountryCode = new FATCA_Return.XML_Classes.ClsResCountryCode();
                                    objResCountryCode.Setvalue(TINRow, objResCountryCode);
                                    FunPubWriteOutputStream(objResCountryCode.GetXml_CRS(), outputStream);
                                }

                                foreach (DataRow TINRow in dataTableIntermediary2)
                                {
                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry objTINIssuingCountry = new FATCA_Return.XML_Classes.ClsTINIssuingCountry();
                                    objTINIssuingCountry.Setvalue_CRS(TINRow, objTINIssuingCountry);
                                    FunPubWriteOutputStream(objTINIssuingCountry.GetXml_CRS(), outputStream);
                                }

                                foreach (DataRow TINRow in dataTableIntermediary2)
                                {
                                    FATCA_Return.XML_Classes.ClsName objName = new FATCA_Return.XML_Classes.ClsName();
                                    objName.Setvalue(TINRow, objName);
                                    FunPubWriteOutputStream(objName.GetXml_CRS(), outputStream);
                                }

                                foreach (DataRow TINRow in dataTableIntermediary2)
                                {
                                    FATCA_Return.XML_Classes.Address objAddress = new FATCA_Return.XML_Classes.Address();
                                    objAddress.Setvalue(TINRow, objAddress);
                                    FunPubWriteOutputStream(objAddress.GetXml_CRS(), outputStream);
                                }

                                FATCA_Return.XML_Classes.FIDocSpecs objFIDocSpecs = new FATCA_Return.XML_Classes.FIDocSpecs();
                                objFIDocSpecs.Setvalue(dataTableIntermediary1[0], objFIDocSpecs);
                                FunPubWriteOutputStream(objFIDocSpecs.GetXml_CRS(), outputStream);
                                FunPubWriteOutputStream("</crs:Intermediary>\n",outputStream);
                            }


                            // This checks the query-18 table as a whole, not per group; per-group
                            // filtering happens in the Select calls inside.
                            if (dataTableAccountHolderIndividuals.Rows.Count > 0)
                            {

                                // Each mapping row for this group gives one ReportingGroupARSrNo,
                                // read from column 2.
                                DataTable dataTableReportingGroupARSrNo = repORgl.get_RepARSrNo_CRS();
                                String dataTableReportingGroupARSrNoquery = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'";
                                DataRow[] dataTableReportingGroupARSrNoResult = dataTableReportingGroupARSrNo.Select(dataTableReportingGroupARSrNoquery);
                                foreach (DataRow drARSrNo in dataTableReportingGroupARSrNoResult)
                                {
                                    // Positional read: the AR number must stay the third column of
                                    // get_RepARSrNo_CRS.
                                    string clnrowARSrNo = drARSrNo[2].ToString();
                                    DataTable dataTableAccountReports1 = dataTableAccountHolderIndividuals;
                                    string RepARSrNoquery = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "' And ReportingGroupARSrNo = '" + clnrowARSrNo + "'";
                                    // Each matching query-18 row becomes its own AccountReport.
                                    // The holder, controlling-person and payment lookups below use
                                    // only the three keys, not the row, so two rows with the same
                                    // AR number produce two reports with identical nested content.
                                    DataRow[] RowsRepARSrNoquery = dataTableAccountReports1.Select(RepARSrNoquery);


                                    foreach (DataRow ARrow in RowsRepARSrNoquery)
                                    {
                                        // AccountReport opens and the part built by
                                        // AR_AccountHolder from the same row is written before
                                        // AccountHolder, keeping that order in the output.
                                        FunPubWriteOutputStream("<crs:AccountReport>\n",outputStream);
                                        FATCA_Return.XML_Classes.AR_AccountHolder objAccountHolder = new FATCA_Return.XML_Classes.AR_AccountHolder();
                                        objAccountHolder.Setvalue_CRS(ARrow, objAccountHolder);
                                        FunPubWriteOutputStream(objAccountHolder.GetXml_CRS(), outputStream);

                                        FunPubWriteOutputStream("	<crs:AccountHolder>\n",outputStream);




                                        DataTable dataTableTINRow = dataTablePoolReport;
                                        string RepARullquery = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "' And ReportingGroupARSrNo = '" + clnrowARSrNo + "'";
                                        // Individual rows (query 5) and Organisation rows (query
                                        // 6) are both selected on the same three keys before
                                        // either block is written.
                                        DataRow[] RowsRepARull = dataTableTINRow.Select(RepARullquery);

                                        DataTable dataTableNameRow = dataTableAccountBalances;
                                        String RepARullquery2 = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "' And ReportingGroupARSrNo = '" + clnrowARSrNo + "'";
                                        DataRow[] RowsRepARull2 = dataTableNameRow.Select(RepARullquery2);

                                        // The two blocks are independent. If both tables match,
                                        // AccountHolder holds an Individual and an Organisation;
                                        // if neither matches, an empty AccountHolder is still
                                        // written.
                                        if (RowsRepARull.Count() > 0)
                                        {
                                            FunPubWriteOutputStream("	<crs:Individual>\n",outputStream);

                                            foreach (DataRow TINRow in RowsRepARull)
                                            {
                                                FATCA_Return.XML_Classes.ClsResCountryCode objResCountryCode = new FATCA_Return.XML_Classes.ClsResCountryCode();
                                                objResCountryCode.Setvalue(TINRow, objResCountryCode);
                                                FunPubWriteOutputStream(objResCountryCode.GetXml_CRS(), outputStream);
                                            }

                                            foreach (DataRow TINRow in RowsRepARull)
                                            {
                                                FATCA_Return.XML_Classes.ClsTINIssuingCountry objTINIssuingCountry = new FATCA_Return.XML_Classes.ClsTINIssuingCountry();
                                                // The individual TIN uses Setvalue with
                                                // GetXml_Individual_CRS, while the ReportingFI uses
                                                // Setvalue_CRS with GetXml_CRS; swapping the pairs
                                                // changes the emitted markup.
                                                objTINIssuingCountry.Setvalue(TINRow, objTINIssuingCountry);
                                                FunPubWriteOutputStream(objTINIssuingCountry.GetXml_Individual_CRS(), outputStream);
                                            }

                                            foreach (DataRow Indivrow in RowsRepARull)
                                            {
                                                FATCA_Return.XML_Classes.ClsNameFull objNameFull = new FATCA_Return.XML_Classes.ClsNameFull();
                                                objNameFull.Setvalue(Indivrow, objNameFull);
                                                FunPubWriteOutputStream(objNameFull.GetXml_CRS(), outputStream);
                                            }

                                            foreach (DataRow TINRow in RowsRepARull)
                                            {
                                                FATCA_Return.XML_Classes.Address objAddress = new FATCA_Return.XML_Classes.Address();
                                                objAddress.Setvalue(TINRow, objAddress);
                                                FunPubWriteOutputStream(objAddress.GetXml_CRS(), outputStream);
                                            }

                                            foreach (DataRow TINRow in RowsRepARull)
                                            {
                                                FATCA_Return.XML_Classes.ClsNationality objNationality = new FATCA_Return.XML_Classes.ClsNationality();
                                                objNationality.Setvalue(TINRow, objNationality);
                                                FunPubWriteOutputStream(objNationality.GetXml_CRS(), outputStream);
                                            }

                                            foreach (DataRow TINRow in RowsRepARull)
                                            {
                                                FATCA_Return.XML_Classes.ClsBirthInfo objBirthInfo = new FATCA_Return.XML_Classes.ClsBirthInfo();
                                                objBirthInfo.Setvalue(TINRow, objBirthInfo);
                                                FunPubWriteOutputStream(objBirthInfo.GetXml_CRS(), outputStream);
                                            }

                                            FunPubWriteOutputStream("	</crs:Individual>\n", outputStream);

                                        }
                                        if (RowsRepARull2.Count() > 0)
                                        {
                                            FunPubWriteOutputStream("	<crs:Organisation>\n", outputStream);

                                            foreach (DataRow TINRow in RowsRepARull2)
                                            {
                                                FATCA_Return.XML_Classes.ClsResCountryCode objResCountryCode = new FATCA_Return.XML_Classes.ClsResCountryCode();
                                                objResCountryCode.Setvalue(TINRow, objResCountryCode);
                                                FunPubWriteOutputStream(objResCountryCode.GetXml_CRS(), outputStream);
                                            }

                                            foreach (DataRow TINRow in RowsRepARull2)
                                            {
                                                FATCA_Return.XML_Classes.ClsTINIssuingCountry objTINIssuingCountry = new FATCA_Return.XML_Classes.ClsTINIssuingCountry();
                                                // The organisation holder uses a third TIN variant,
                                                // Setvalue_Organisation_CRS with
                                                // GetXml_Organisation_CRS.
                                                objTINIssuingCountry.Setvalue_Organisation_CRS(TINRow, objTINIssuingCountry);
                                                FunPubWriteOutputStream(objTINIssuingCountry.GetXml_Organisation_CRS(), outputStream);
                                            }

                                            foreach (DataRow Orgrow in RowsRepARull2)
                                            {
                                                FATCA_Return.XML_Classes.ClsName objName = new FATCA_Return.XML_Classes.ClsName();
                                                objName.Setvalue(Orgrow, objName);
                                                FunPubWriteOutputStream(objName.GetXml_CRS(), outputStream);
                                            }

                                            foreach (DataRow TINRow in RowsRepARull2)
                                            {
                                                FATCA_Return.XML_Classes.Address objAddress = new FATCA_Return.XML_Classes.Address();
                                                objAddress.Setvalue(TINRow, objAddress);
                                                FunPubWriteOutputStream(objAddress.GetXml_CRS(), outputStream);
                                            }

                                            FunPubWriteOutputStream("	</crs:Organisation>\n", outputStream);

                                            // AcctHolderType is written only in the organisation
                                            // branch, after Organisation closes and still inside
                                            // AccountHolder. It is built from the account-report
                                            // row ARrow, not from the organisation rows.
                                            FATCA_Return.XML_Classes.ClsARAccHolderType objARAccHolderType = new FATCA_Return.XML_Classes.ClsARAccHolderType();
                                            objARAccHolderType.Setvalue(ARrow, objARAccHolderType);
                                            FunPubWriteOutputStream(objARAccHolderType.GetXml_CRS_Organisational(), outputStream);
                                        }
                                        // AccountHolder closes before controlling persons, balance
                                        // and payments, which follow as its siblings inside
                                        // AccountReport.
                                        FunPubWriteOutputStream("	</crs:AccountHolder>\n", outputStream);


                                        // Every mapping row with these three keys may yield one
                                        // ControllingPerson; the CTRL number is read from column
                                        // 3.
                                        DataTable dataTableReportingGroupCTRLSrNoRow = repORgl.get_RepCtrlNO();
                                        String dataTableReportingGroupCTRLSrNoquery = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'  And ReportingGroupARSrNo = '" + clnrowARSrNo + "'";
                                        DataRow[] dataTableReportingGroupCTRLSrNoResult = dataTableReportingGroupCTRLSrNoRow.Select(dataTableReportingGroupCTRLSrNoquery);
                                        foreach (DataRow clnrow12 in dataTableReportingGroupCTRLSrNoResult)
                                        {
                                            string clnrow = clnrow12[3].ToString();

                                            DataTable dataTableCrRow1 = dataTableAccountHoldingHolder;
                                            String ColUINquery1 = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "' And ReportingGroupARSrNo = '" + clnrowARSrNo + "' And ReportingGroupCTRLSrNo = '" + clnrow + "'";
                                            // A ControllingPerson is written only when query 78
                                            // has rows for all four keys; a mapping row without
                                            // matching data adds nothing.
                                            DataRow[] ColUINResultRows1 = dataTableCrRow1.Select(ColUINquery1);

                                            if (ColUINResultRows1.Count() > 0)
                                            {

                                                FunPubWriteOutputStream("\t<crs:ControllingPerson>\n",outputStream);

                                                FunPubWriteOutputStream("\t<crs:Individual>\n", outputStream);

                                                foreach (DataRow TINRow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.ClsResCountryCode objResCountryCode = new FATCA_Return.XML_Classes.ClsResCountryCode();
                                                    objResCountryCode.Setvalue(TINRow, objResCountryCode);
                                                    FunPubWriteOutputStream(objResCountryCode.GetXml_CRS(), outputStream);
                                                }

                                                foreach (DataRow TINRow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry objTINIssuingCountry = new FATCA_Return.XML_Classes.ClsTINIssuingCountry();
                                                    objTINIssuingCountry.Setvalue(TINRow, objTINIssuingCountry);
                                                    // Controlling persons use Setvalue with
                                                    // GetXml_ControllingPerson, a different TIN pair
                                                    // from the account holder's.
                                                    FunPubWriteOutputStream(objTINIssuingCountry.GetXml_ControllingPerson(), outputStream);
                                                }

                                                foreach (DataRow Indivrow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.ClsNameFull objNameFull = new FATCA_Return.XML_Classes.ClsNameFull();
                                                    objNameFull.Setvalue(Indivrow, objNameFull);
                                                    FunPubWriteOutputStream(objNameFull.GetXml_CRS(), outputStream);
                                                }

                                                foreach (DataRow TINRow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.Address objAddress = new FATCA_Return.XML_Classes.Address();
                                                    objAddress.Setvalue(TINRow, objAddress);
                                                    FunPubWriteOutputStream(objAddress.GetXml_CRS(), outputStream);
                                                }

                                                foreach (DataRow TINRow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.ClsNationality objNationality = new FATCA_Return.XML_Classes.ClsNationality();
                                                    objNationality.Setvalue(TINRow, objNationality);
                                                    FunPubWriteOutputStream(objNationality.GetXml_CRS(), outputStream);
                                                }

                                                foreach (DataRow TINRow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.ClsBirthInfo objBirthInfo = new FATCA_Return.XML_Classes.ClsBirthInfo();
                                                    objBirthInfo.Setvalue(TINRow, objBirthInfo);
                                                    FunPubWriteOutputStream(objBirthInfo.GetXml_CRS(), outputStream);
                                                }

                                                FunPubWriteOutputStream("\t</crs:Individual>\n", outputStream);

                                                // The break makes the body run once, and the count
                                                // check above guarantees at least one row. Exactly
                                                // one type element is written per ControllingPerson,
                                                // built with Setvalue_CRS from ARrow rather than
                                                // from the controlling-person rows.
                                                foreach (DataRow TINRow in ColUINResultRows1)
                                                {
                                                    FATCA_Return.XML_Classes.ClsARAccHolderType objARAccHolderType = new FATCA_Return.XML_Classes.ClsARAccHolderType();
                                                    objARAccHolderType.Setvalue_CRS(ARrow, objARAccHolderType);
                                                    FunPubWriteOutputStream(objARAccHolderType.GetXml_CRS(), outputStream);
                                                    break;
                                                }
                                                // ControllingPerson closes after its Individual and
                                                // the single type element.
                                                FunPubWriteOutputStream("\t</crs:ControllingPerson>\n",outputStream);
                                            }

                                        }


                                        string repARInformation = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'  And ReportingGroupARSrNo = '" + clnrowARSrNo + "'";

                                      
                                        FATCA_Return.XML_Classes.ClsAccBal objAccBal = new FATCA_Return.XML_Classes.ClsAccBal();
                                        // The balance comes from the account-report row itself and
                                        // is written once per AccountReport, after all controlling
                                        // persons.
                                        objAccBal.Setvalue(ARrow, objAccBal);
                                        FunPubWriteOutputStream(objAccBal.GetXml_CRS(), outputStream);

                                        DataTable dataTableAccountPayment1 = dataTableAccountHolderOrganisations;
                                        String AccountPayquery = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'  And ReportingGroupARSrNo = '" + clnrowARSrNo + "'";
                                        // Each query-19 row with the three keys adds one payment
                                        // element; zero rows add none.
                                        DataRow[] AccountPayResult = dataTableAccountPayment1.Select(AccountPayquery);
                                        foreach (DataRow clnrow2 in AccountPayResult)
                                        {
                                            FATCA_Return.XML_Classes.AR_Payment objAR_Payment = new FATCA_Return.XML_Classes.AR_Payment();
                                            objAR_Payment.Setvalue_CRS(clnrow2, objAR_Payment);
                                            FunPubWriteOutputStream(objAR_Payment.GetXml_CRS(), outputStream);


                                        }
                                        FATCA_Return.XML_Classes.ClsAccCARRef objAccCARRef = new FATCA_Return.XML_Classes.ClsAccCARRef();
                                        // AccountReport closes after the payments, finishing one
                                        // query-18 row.
                                        FunPubWriteOutputStream("</crs:AccountReport>\n", outputStream);

                                    }

                                }
                            }

                            DataTable dataTablePoolReports = dataTableAccountPayments;
                            string repPRquery = "FATCASrNo = '" + clnrow3 + "' And ReportingGroupSrNo = '" + clnrowwww + "'";
                            // PoolReports are matched on only two keys, FATCASrNo and
                            // ReportingGroupSrNo. They come after every AccountReport of the
                            // group, one per query-7 row.
                            DataRow[] RowsdataTablePoolReports = dataTablePoolReports.Select(repPRquery);

                            foreach (DataRow PoolReportrow in RowsdataTablePoolReports)
                            {
                                FunPubWriteOutputStream("	<crs:PoolReport>\n",outputStream);
                                FATCA_Return.XML_Classes.PoolReport objPoolReport = new FATCA_Return.XML_Classes.PoolReport();
                                objPoolReport.Setvalue(PoolReportrow, objPoolReport);
                                FunPubWriteOutputStream(objPoolReport.GetXml_CRS(), outputStream);
                                FunPubWriteOutputStream("</crs:PoolReport>\n", outputStream);
                            }

                            // Closes the group opened at the top of this loop; the empty
                            // placeholder group above is closed on its own.
                            FunPubWriteOutputStream("</crs:ReportingGroup>\n", outputStream);
                        }
                        // Each ReportingFI row closes its CrsBody here. With no query-12 rows, the
                        // document holds only the MessageHeader.
                        FunPubWriteOutputStream("</crs:CrsBody>\n", outputStream);
                    }

                    // Written last inside the using block, so the root is complete when the stream
                    // is disposed.
                    FunPubWriteOutputStream("</crs:CRS_OECD>\n", outputStream);
                }

                // Reported only after the temp file has been fully written and closed.
                BGWorker.ReportProgress(30, "Schema Files Loaded Successfully");

                new ClsParentMappings().FunPubGetParentMappings(ReportId);

                Dictionary<int, DataTable> fileIdToDataTable = new Dictionary<int, DataTable>();

                string Final_TIME_STAMP = string.Empty;

                // dt is stored with the file record as its generation time, and its stamp names
                // every file of this run; HH is the 24-hour clock.
                DateTime dt = DateTime.Now;
                Final_TIME_STAMP = dt.ToString("dd-MM-yyyy_HH-mm-ss");

                // The output name and stamp are joined with no separator, for example "CRS_Return"
                // followed directly by the stamp and ".xml".
                string strProperXMLFile = strXmlPath + "\\" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".xml";

                BGWorker.ReportProgress(50, "Generating XML File!");
                // Progress 50 and 70 are reported back to back; no work happens between them.
                BGWorker.ReportProgress(70, "Validating Against Schema Files !");


                // All five schema files are added before validation runs, so the temp file is
                // checked against the whole set at once.
                ClsXsdValidator objValidator = new ClsXsdValidator();
                objValidator.AddSchema(schemaFilePath);
                objValidator.AddSchema(schemaFilePath_Secondary);
                objValidator.AddSchema(schemaFilePath_SecondaryOne);
                objValidator.AddSchema(schemaFilePath_SecondaryTwo);
                objValidator.AddSchema(schemaFilePath_SecondaryThree);
              

                // Validation reads the temp file. On failure, the temp file stays in the working
                // folder, nothing is copied to the output folder and no database record is
                // written.
                if (objValidator.IsValid(strTempFilePath) == false)
                {
                    BGWorker.ReportProgress(100, "Error In Schema Validation !");

                    MessageBox.Show("Error in Schema Validation,kindly check the Error File !!", "Schema Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    BGWorker.ReportProgress(100, "XML File Generated Successfully !");

                    // File.Copy without overwrite throws IOException if the target exists, so any
                    // file with the same stamped name is removed first.
                    if (File.Exists(OutputFolderPath + "\\" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".xml"))
                    {
                        File.Delete(OutputFolderPath + "\\" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".xml");
                    }

                    // Loading and saving through XmlDocument rewrites the temp file as the DOM's
                    // serialization. Load throws XmlException if the streamed text is not
                    // well-formed.
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(strTempFilePath);
                   xmldoc.Save(strTempFilePath);

                    // File.Move throws if the destination exists, so an earlier file with the same
                    // stamped name is deleted first.
                    if (File.Exists(strProperXMLFile))
                        File.Delete(strProperXMLFile);
                    File.Move(strTempFilePath, strProperXMLFile);

                    // The renamed file stays in the working folder, and that path is the one
                    // recorded below; the output folder receives only a copy.
                    File.Copy(strProperXMLFile, OutputFolderPath + "\\" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".xml");
                    // Error reports with the same stamped name are removed, so a successful file
                    // has no stale error report beside it.
                    if (File.Exists(strXmlPath + "\\ErrorFile_" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".html"))
                    {
                        File.Delete(strXmlPath + "\\ErrorFile_" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".html");

                    }
                    if (File.Exists(strXmlPath + "\\SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".html"))
                    {
                        File.Delete(strXmlPath + "\\SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".html");
                    }
                    ClsAddInstanceInfoInDB objClsAddInstanceInfoInDB = new ClsAddInstanceInfoInDB();
                    // Records for the same three stamped names are removed before the new record
                    // is added, so a rerun with the same stamp does not leave duplicates.
                    objClsAddInstanceInfoInDB.FunRemoveFileInfo(FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".xml", "ErrorFile_" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".html", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".html");
                    // Stores dt, the instant that produced the stamp, together with the user,
                    // return name, "Success" status, file name and full path.
                    objClsAddInstanceInfoInDB.FunAddFileInfo(FrmLogin.UserId, dt, FrmGenerateInstance.ReturnName, "Success", FrmGenerateInstance.strOuputFileName + Final_TIME_STAMP + ".xml", strProperXMLFile);

                    MessageBox.Show("XML File Generated Successfully !", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The audit entry takes a fresh DateTime.Now, so its time can differ slightly
                    // from the stamp in the file name.
                    ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "XML GENERATION", "FATCA CRS", "XML GENERATION", DateTime.Now, "XML Generated successfully");
                }

            }
            catch (Exception Ex)
            {
                // Any failure, including missing query ids, bad paths or I/O errors, reports 100
                // before the exception is rethrown to the caller.
                BGWorker.ReportProgress(100, "Error in XML File Generation");
                throw Ex;
            }
        }


        /// <summary>
        /// Encodes the text as UTF-8 and appends the bytes at the stream's current position, which
        /// stays at the end because the file is opened with FileMode.Append. For example,
        /// "&lt;crs:CrsBody&gt;\n" writes 14 bytes.
        /// </summary>
        private static void FunPubWriteOutputStream(string dataForWrite, FileStream outputStream)

        {

            // Encoding.UTF8.GetBytes adds no byte-order mark, so repeated calls add only the
            // text's bytes. The MemoryStream just wraps that array for CopyTo, and the FileStream
            // is flushed when it is disposed.
            using (MemoryStream dataStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(dataForWrite)))

            {

                dataStream.CopyTo(outputStream);

            }

        }
    }
}
