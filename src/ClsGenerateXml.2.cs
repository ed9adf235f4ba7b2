/*
 * Builds a FATCA XML return from an Excel workbook and checks it against XSD schemas.
 * FunPubGenerateXml runs fifteen configured queries over the workbook into DataTables. It then
 * walks ReportingFI rows, their mapped reporting groups and account-report serials, and appends
 * each XML fragment straight to a temp file in document order. Next it reparses that file,
 * validates it against five schema files, and on success moves it, copies it out and records it
 * through ClsAddInstanceInfoInDB. NillError repeats the Nil-report consistency test on its own,
 * and FunPubWriteOutputStream is the single write path for every fragment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using FATCA_Return.XML_Classes;
using System.Xml.Linq;
using System.Xml;
using System.Text;

namespace FATCA_Return
{
    /// <summary>
    /// FunPubGenerateXml and NillError each create their own ClsQuerries and ClsCommon objects and
    /// rerun the workbook queries, so a call does not depend on earlier calls to the same instance.
    /// </summary>
    class ClsGenerateXml
    
    {
        DataRow drtinOG;
        DataRow drNameOG;

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
       
        public DataRow DrtinOG
        {
            get { return drtinOG; }
            set { drtinOG = value; }
        }
        public DataRow DrNameOG
        {
            get { return drNameOG; }
            set { drNameOG = value; }
        }
        /// <summary>
        /// Builds the return by streaming text fragments in document order to a temp file, then
        /// reparses it and validates it against five XSD files. On success it moves the file into
        /// schemasPath, copies it to OutputFolderPath and records it. Errors in the input sheets
        /// are shown in message boxes and end the method without an exception.
        /// </summary>
        public void FunPubGenerateXml(string InputFilePath, string OutputFolderPath, string ReportId, string XSDFile, string XSLTFile,System.ComponentModel.BackgroundWorker BGWorker)
        {
            // Every failure inside this block, such as a missing query id, a bad ReportId or XML
            // that will not parse, reports progress 100 and is rethrown. The Nil-data conflict and
            // schema failures are different: they show a message box and return normally, so the
            // caller cannot tell them from success by exceptions alone.
            try
            {
                ClsReports reports = new ClsReports();

                // int.Parse throws FormatException when ReportId is not numeric, before any file
                // is touched. For example, "7" selects report 7, while "7a" goes straight to the
                // catch block.
                ClsReport report = reports.FunPubSelectByReportId(int.Parse(ReportId));
                string repName = report.PropPubStrReportName;
                string path = "";
                string path1 = "";
                path = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\"+"FatcaXML_v2.0.xsd";
                // Schema files for a report live under BaseDirectory + AppSettings["Path"] +
                // ReportId + "\Validations\". With Path = "Reports\" and ReportId "3", a primary
                // XSD named "a.xsd" resolves to BaseDirectory + "Reports\3\Validations\a.xsd".
                string validationsPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + ReportId + "\\Validations\\";
                string XSDFilePath = validationsPath + report.PropPubStrXSDFile;
                string XSDFilePath1 = validationsPath + report.PropPubStrXSDFileSecondary;
                string XSDFilePath2 = validationsPath + report.PropPubStrXSDFileSecondaryOne;
                string XSDFilePath3 = validationsPath + report.PropPubStrXSDFileSecondaryTwo;
                path1 = validationsPath + report.PropPubStrXSDFileSecondaryThree;
                // The query list is keyed by PropPubIntQueryId. Each lookup below uses First(),
                // which throws InvalidOperationException if the report lacks that id. All fifteen
                // ids (1, 12, 2, 14, 4, 13, 3, 15, 18, 19, 5, 6, 16, 17, 7) must exist before any
                // XML is written.
                IEnumerable<ClsQuery> lstclsQueries = new ClsQuerries(ReportId).FunPubSelectAll();
                string messageHeaderQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 1 select a).First().PropPubStrQuery;
                // Each query text is run against the workbook at InputFilePath to produce a
                // DataTable. Later code filters these tables with DataTable.Select on FATCASrNo,
                // ReportingGroupSrNo, ReportingGroupARSrNo and ReportingGroupSOSrNo, so those
                // columns must exist in the query results that are filtered by them.
                DataTable dtMessageHeader = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, messageHeaderQuery);
                MessageHeader _MessageHeader = new MessageHeader();
                _MessageHeader.Setvalue(dtMessageHeader, _MessageHeader);


                string reportingFIQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 12 select a).First().PropPubStrQuery;
                DataTable dtReportingFI = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, reportingFIQuery);


                string reportingGroupQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 2 select a).First().PropPubStrQuery;
                DataTable dtReportingGroup = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, reportingGroupQuery);

                string sponserQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 14 select a).First().PropPubStrQuery;
                DataTable dtSponser = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, sponserQuery);

                string sponserDetailsQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 4 select a).First().PropPubStrQuery;
                DataTable dtSponserDetails = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, sponserDetailsQuery);
                string IntermediaryQueryQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 13 select a).First().PropPubStrQuery;
                DataTable dtIntermediaryQuery = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, IntermediaryQueryQuery);

                string intermediaryDetailsQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 3 select a).First().PropPubStrQuery;
                DataTable dtIntermediaryDetails = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, intermediaryDetailsQuery);
                string nillQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 15 select a).First().PropPubStrQuery;
                DataTable dtNillReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, nillQuery);
                string accountReportQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 18 select a).First().PropPubStrQuery;
                DataTable dtAccountReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, accountReportQuery);
                string aR_paymentQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 19 select a).First().PropPubStrQuery;
                DataTable dtAR_payment = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_paymentQuery);

                string aR_AccountHolderIndividualQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 5 select a).First().PropPubStrQuery;
                DataTable dtAR_AccountHolderIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_AccountHolderIndividualQuery);
                string aR_AccountHolderOrganisationQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 6 select a).First().PropPubStrQuery;
                DataTable dtAR_AccountHolderOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_AccountHolderOrganisationQuery);
                string aR_SubOwnerIndividualQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 16 select a).First().PropPubStrQuery;
                DataTable dtAR_SubOwnerIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_SubOwnerIndividualQuery);
                string aR_SubOwnerOrganisationQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 17 select a).First().PropPubStrQuery;
                DataTable dtAR_SubOwnerOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_SubOwnerOrganisationQuery);
                string poolReportQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 7 select a).First().PropPubStrQuery;
                DataTable dtpoolReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, poolReportQuery);

                // Work files go under AppSettings["XmlDataBasePath"]\ReturnID, taken from static
                // fields of FrmGenerateInstance. Those fields must be set before this method runs.
                string schemasPath = System.Configuration.ConfigurationManager.AppSettings["XmlDataBasePath"] + "\\" + FrmGenerateInstance.ReturnID;
                string xmlFileName = schemasPath + "\\" + FrmGenerateInstance.strOuputFileName + "_Temp.xml";

                // The temp file is opened in Append mode below. A leftover from an earlier run,
                // such as one that stopped at the Nil-data check, would otherwise have new XML
                // appended after its old content.
                if (File.Exists(xmlFileName))
                {
                    File.Delete(xmlFileName);
                }
                // The declaration, the opening root element and the message header are collected
                // in memory and written as the file's first bytes. The root element stays open
                // until the final write after the ReportingFI loop.
                StringBuilder xmlData = new StringBuilder();
                xmlData.Append("<?xml version='1.0' encoding='utf-8'?>\n");
                xmlData.Append("<ftc:FATCA_OECD xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:ftc='urn:oecd:ties:fatca:v2' xmlns:sfa='urn:oecd:ties:stffatcatypes:v2' version='2.0' xsi:schemaLocation='urn:oecd:ties:fatca:v2 FatcaXML_v2.0.xsd'> ");
                xmlData.Append(Environment.NewLine);
                xmlData.Append(_MessageHeader.GetXml());
                // FileMode.Append creates the file when it is missing and positions at its end.
                // Because the file was just deleted, writing starts at offset 0. The using block
                // flushes and closes the file before XDocument.Load reopens it.
                using (FileStream outputStream = File.Open(xmlFileName, FileMode.Append))
                {
                    FunPubWriteOutputStream(xmlData.ToString(), outputStream);
                    // Each ReportingFI row produces one FATCA element. If two rows share a
                    // FATCASrNo, this loop runs for both, and each pass writes the full block,
                    // including both rows' filer categories.
                    foreach (DataRow dr1 in dtReportingFI.Rows)
                    {

                        string FATCASrNo = dr1["FATCASrNo"].ToString();
                        // The filter compares FATCASrNo as a quoted string literal. For example,
                        // FATCASrNo "1" matches ReportingGroup rows whose FATCASrNo text is "1"
                        // and does not match rows whose text is "01".
                        DataRow[] drReportingGroups = dtReportingGroup.Select("FATCASrNo = '" + FATCASrNo + "'");
                        FunPubWriteOutputStream("<ftc:FATCA>\n <ftc:ReportingFI>\n", outputStream);

                        // The same rows are walked four times rather than once. That keeps every
                        // ClsResCountryCode fragment first, then every ClsTINIssuingCountry,
                        // ClsName and Address fragment. One combined loop would interleave them
                        // per row and change the element order that schema validation later
                        // checks.
                        foreach (DataRow drCountryCode in drReportingGroups)
                        {
                            FATCA_Return.XML_Classes.ClsResCountryCode countryCode = new ClsResCountryCode();
                            countryCode.Setvalue(drCountryCode, countryCode);
                            FunPubWriteOutputStream(countryCode.GetXml(), outputStream);
                        }
                        foreach (DataRow drtinOG in drReportingGroups)
                        {
                            FATCA_Return.XML_Classes.ClsTINIssuingCountry tinOG = new ClsTINIssuingCountry();
                            tinOG.Setvalue(drtinOG, tinOG);
                            FunPubWriteOutputStream(tinOG.GetXml(), outputStream);
                        }
                        foreach (DataRow drNameOG in drReportingGroups)
                        {
                            FATCA_Return.XML_Classes.ClsName Name = new ClsName();
                            Name.Setvalue(drNameOG, Name);
                            FunPubWriteOutputStream(Name.GetXml(), outputStream);
                        }
                        foreach (DataRow drAddressOG in drReportingGroups)
                        {
                            FATCA_Return.XML_Classes.Address address = new Address();
                            address.Setvalue(drAddressOG, address);
                            FunPubWriteOutputStream(address.GetXml(), outputStream);
                        }
                        // Filer category and DocSpec come from ReportingFI rows, not
                        // reporting-group rows. All ReportingFI rows with this FATCASrNo
                        // contribute, including the current dr1.
                        DataRow[] drFilerCategoryDRFI = dtReportingFI.Select("FATCASrNo = '" + FATCASrNo + "'");
                        foreach (DataRow drFilerCategory in drFilerCategoryDRFI)
                        {
                            FATCA_Return.XML_Classes.ClsFilerCategory FileerCategory = new ClsFilerCategory();
                            FileerCategory.Setvalue(drFilerCategory, FileerCategory);
                            FunPubWriteOutputStream(FileerCategory.GetXml(), outputStream);
                        }
                        foreach (DataRow drFIDocSpec in drFilerCategoryDRFI)
                        {
                            FATCA_Return.XML_Classes.FIDocSpecs fI_DocSpec = new FIDocSpecs();
                            fI_DocSpec.Setvalue(drFIDocSpec, fI_DocSpec);
                            FunPubWriteOutputStream(fI_DocSpec.GetXml(), outputStream);
                        }
                        FunPubWriteOutputStream("</ftc:ReportingFI>\n", outputStream);
                        // The mapping tables from FrmFetchMapping decide which reporting groups,
                        // account-report serials and substantial-owner serials exist. Sheet rows
                        // whose serials are absent from the mapping are never written, even if
                        // present in the workbook.
                        FrmFetchMapping frmFetchMapping = new FrmFetchMapping();
                        // Column 0 of the mapping is FATCASrNo and column 1 is ReportingGroupSrNo,
                        // both read by position. The rows are narrowed to the current FATCASrNo,
                        // so each ReportingFI row gets only its own mapped groups.
                        foreach (DataRow dr in frmFetchMapping.get_RepSrNo().Select("FATCASrNo = '" + FATCASrNo + "'"))
                        {
                            FunPubWriteOutputStream("<ftc:ReportingGroup>\n", outputStream);
                            var FATCApr = dr[0].ToString();
                            var ReportingRepSrNo = dr[1].ToString();

                            // A Sponsor element is written only when the sponsor sheet has a row
                            // for this FATCASrNo and ReportingGroupSrNo pair. Its country, TIN,
                            // name and address come from the separate sponsor-details rows.
                            DataRow[] drAR_ReportingGroup = dtSponser.Select("FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'");

                            if ((drAR_ReportingGroup.Count()) > 0)
                            {
                                DataRow[] drSponsorOG = dtSponserDetails.Select("FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'");
                                FunPubWriteOutputStream("<ftc:Sponsor>\n", outputStream);
                                foreach (DataRow drSponsorCountryCode in drSponsorOG)
                                {
                                    FATCA_Return.XML_Classes.ClsResCountryCode countryCode = new ClsResCountryCode();
                                    countryCode.Setvalue(drSponsorCountryCode, countryCode);
                                    FunPubWriteOutputStream(countryCode.GetXml(), outputStream);
                                }
                                foreach (DataRow drSponsortinOG in drSponsorOG)
                                {
                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry tinOG = new ClsTINIssuingCountry();
                                    tinOG.Setvalue(drSponsortinOG, tinOG);
                                    FunPubWriteOutputStream(tinOG.GetXml(), outputStream);
                                }
                                foreach (DataRow drSponsorNameOG in drSponsorOG)
                                {
                                    FATCA_Return.XML_Classes.ClsName Name = new ClsName();
                                    Name.Setvalue(drSponsorNameOG, Name);
                                    FunPubWriteOutputStream(Name.GetXml(), outputStream);
                                }
                                foreach (DataRow drSponsorAddressOG in drSponsorOG)
                                {
                                    FATCA_Return.XML_Classes.Address address = new Address();
                                    address.Setvalue(drSponsorAddressOG, address);
                                    FunPubWriteOutputStream(address.GetXml(), outputStream);
                                }
                                FATCA_Return.XML_Classes.ClsFilerCategory FileerCategory = new ClsFilerCategory();
                                // Filer category and DocSpec are taken from the first matching
                                // sponsor row only. Index 0 is safe here because the Count() > 0
                                // test guards this block. Any further sponsor rows for the same
                                // pair are ignored.
                                FileerCategory.Setvalue(drAR_ReportingGroup[0], FileerCategory);
                                FunPubWriteOutputStream(FileerCategory.GetXml(), outputStream);
                                FATCA_Return.XML_Classes.FIDocSpecs fI_DocSpec = new FIDocSpecs();
                                fI_DocSpec.Setvalue(drAR_ReportingGroup[0], fI_DocSpec);
                                FunPubWriteOutputStream(fI_DocSpec.GetXml(), outputStream);
                                FunPubWriteOutputStream("</ftc:Sponsor>\n", outputStream);
                            }
                            // The Intermediary block mirrors the Sponsor block with one
                            // difference: it writes only a DocSpec from the first intermediary row
                            // and no filer category.
                            DataRow[] drIntermediaryGroup = dtIntermediaryQuery.Select("FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'");

                            if ((drIntermediaryGroup.Count()) > 0)
                            {
                                DataRow[] drIntermediaryOG = dtIntermediaryDetails.Select("FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'");
                                FunPubWriteOutputStream("<ftc:Intermediary>\n", outputStream);
                                foreach (DataRow drSponsorCountryCode in drIntermediaryOG)
                                {
                                    FATCA_Return.XML_Classes.ClsResCountryCode countryCode = new ClsResCountryCode();
                                    countryCode.Setvalue(drSponsorCountryCode, countryCode);
                                    FunPubWriteOutputStream(countryCode.GetXml(), outputStream);
                                }
                                foreach (DataRow drSponsortinOG in drIntermediaryOG)
                                {
                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry tinOG = new ClsTINIssuingCountry();
                                    tinOG.Setvalue(drSponsortinOG, tinOG);
                                    FunPubWriteOutputStream(tinOG.GetXml(), outputStream);
                                }
                                foreach (DataRow drSponsorNameOG in drIntermediaryOG)
                                {
                                    FATCA_Return.XML_Classes.ClsName Name = new ClsName();
                                    Name.Setvalue(drSponsorNameOG, Name);
                                    FunPubWriteOutputStream(Name.GetXml(), outputStream);
                                }
                                foreach (DataRow drSponsorAddressOG in drIntermediaryOG)
                                {
                                    FATCA_Return.XML_Classes.Address address = new Address();
                                    address.Setvalue(drSponsorAddressOG, address);
                                    FunPubWriteOutputStream(address.GetXml(), outputStream);
                                }
                                FATCA_Return.XML_Classes.FIDocSpecs fI_DocSpec = new FIDocSpecs();
                                fI_DocSpec.Setvalue(drIntermediaryGroup[0], fI_DocSpec);
                                FunPubWriteOutputStream(fI_DocSpec.GetXml(), outputStream);
                                FunPubWriteOutputStream("</ftc:Intermediary>\n", outputStream);
                            }

                            // Row counts here are whole-sheet counts, not counts filtered by the
                            // current group. Any Nil row together with any row in the seven data
                            // sheets stops generation. The check runs inside the group loop, after
                            // ReportingFI and possibly Sponsor or Intermediary output, so the temp
                            // file keeps that partial XML until the next run deletes it.
                            if ((dtNillReport.Rows.Count > 0) && ((dtAR_AccountHolderIndividual.Rows.Count > 0) || (dtAR_AccountHolderOrganisation.Rows.Count > 0) || (dtAR_payment.Rows.Count > 0) || (dtAR_SubOwnerIndividual.Rows.Count > 0) || (dtAR_SubOwnerOrganisation.Rows.Count > 0) || (dtpoolReport.Rows.Count > 0) || (dtAccountReport.Rows.Count > 0)))
                            {
                                MessageBox.Show("There should not be any reportable data in AccountReport,AR_Payment,AR_AccountHolder - Individual, AR_AccountHolder- Organisation,AR_SubOwner- Individual,AR_SubOwner- Organisation,PoolReport 'sheets' as data reported in Nil Report sheet", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // Reached only with Nil rows and all seven data sheets empty.
                            // dtNillReport is not filtered by FATCASrNo or group, so every Nil row
                            // is written into every reporting group. For example, 2 Nil rows and 3
                            // mapped groups give 6 NilReport elements.
                            if (dtNillReport.Rows.Count > 0 && (dtAccountReport.Rows.Count == 0 && dtAR_AccountHolderIndividual.Rows.Count == 0 && dtAR_AccountHolderOrganisation.Rows.Count == 0 && dtAR_payment.Rows.Count == 0 && dtAR_SubOwnerIndividual.Rows.Count == 0 && dtAR_SubOwnerOrganisation.Rows.Count == 0 && dtpoolReport.Rows.Count == 0))
                            {
                                foreach (DataRow dr2 in dtNillReport.Rows)
                                {
                                    var nillreport = new NillReport();
                                    nillreport.Setvalue(dr2, nillreport);
                                    FunPubWriteOutputStream("<ftc:NilReport>\n" + nillreport.GetXml() + "</ftc:NilReport>\n", outputStream);
                                }
                            }
                            else
                            {
                                // Column 2 of the AR mapping is read by position as the
                                // ReportingGroupARSrNo value. Each mapped serial for this
                                // FATCASrNo and group selects its AccountReport rows.
                                DataTable getARSr = frmFetchMapping.get_RepARSrNo();
                                string selectQuery = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'";
                                DataRow[] drGetARSr = getARSr.Select(selectQuery);

                                foreach (DataRow dr2 in drGetARSr)
                                {

                                    var ARSr = dr2[2].ToString();

                                    DataTable ARGp = dtAccountReport;
                                    var reproing = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "' And ReportingGroupARSrNo = '" + ARSr + "'";
                                    DataRow[] drAR_AccHolder = ARGp.Select(reproing);

                                    // Within an AccountReport the write order is: AR_AccountHolder
                                    // fragment, AccountHolder, substantial owners, account
                                    // balance, payments, ClsAccCARRef and ClsAdditionalData.
                                    // Moving a write changes the element order the schema sees.
                                    foreach (DataRow drAccountReport in drAR_AccHolder)
                                    {

                                        FunPubWriteOutputStream("<ftc:AccountReport>\n", outputStream);

                                        FATCA_Return.XML_Classes.AR_AccountHolder account = new AR_AccountHolder();
                                        account.Setvalue(drAccountReport, account);
                                        FunPubWriteOutputStream(account.GetXml(), outputStream);


                                        // The AccountHolder element is always opened and closed,
                                        // even when neither the Individual nor the Organisation
                                        // sheet has rows for this serial. In that case it is
                                        // written empty.
                                        FunPubWriteOutputStream("\t<ftc:AccountHolder>\n", outputStream);
                                        DataTable individual = dtAR_AccountHolderIndividual;
                                        var individualan = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "' And ReportingGroupARSrNo = '" + ARSr + "'";
                                        DataRow[] drAR_AccHolderIndividual = individual.Select(individualan);

                                        DataTable org = dtAR_AccountHolderOrganisation;
                                        var orgn = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "' And ReportingGroupARSrNo = '" + ARSr + "'";
                                        DataRow[] drAR_AccHolderOrganisation = org.Select(orgn);

                                        // Individual takes precedence. If both the Individual and
                                        // Organisation sheets have rows for the same serial, only
                                        // the Individual branch runs and the Organisation rows are
                                        // ignored.
                                        if ((drAR_AccHolderIndividual.Count()) > 0)
                                        {
                                            FunPubWriteOutputStream("\t<ftc:Individual>\n", outputStream);
                                            foreach (DataRow drResCountryCode in drAR_AccHolderIndividual)
                                            {
                                                FATCA_Return.XML_Classes.ClsResCountryCode residenceCountryCode = new ClsResCountryCode();
                                                residenceCountryCode.Setvalue(drResCountryCode, residenceCountryCode);
                                                FunPubWriteOutputStream(residenceCountryCode.GetXml(), outputStream);
                                            }

                                            foreach (DataRow drARTIN in drAR_AccHolderIndividual)
                                            {
                                                FATCA_Return.XML_Classes.ClsTINIssuingCountry tinIssuingCountry = new ClsTINIssuingCountry();
                                                tinIssuingCountry.Setvalue(drARTIN, tinIssuingCountry);
                                                FunPubWriteOutputStream(tinIssuingCountry.GetXml(), outputStream);
                                            }
                                            // Individuals use ClsNameFull, while organisations,
                                            // sponsors and intermediaries use ClsName. The
                                            // individual branch also adds nationality and
                                            // birth-information fragments after the address.
                                            foreach (DataRow drAR_AccNameFull in drAR_AccHolderIndividual)
                                            {

                                                FATCA_Return.XML_Classes.ClsNameFull Name = new ClsNameFull();
                                                Name.Setvalue(drAR_AccNameFull, Name);
                                                FunPubWriteOutputStream(Name.GetXml(), outputStream);

                                            }
                                            foreach (DataRow drAR_IndAddress in drAR_AccHolderIndividual)
                                            {
                                                FATCA_Return.XML_Classes.Address address = new Address();
                                                address.Setvalue(drAR_IndAddress, address);
                                                FunPubWriteOutputStream(address.GetXml(), outputStream);
                                            }
                                            foreach (DataRow drAR_ind in drAR_AccHolderIndividual)
                                            {
                                                FATCA_Return.XML_Classes.ClsNationality nationality = new ClsNationality();
                                                nationality.Setvalue(drAR_ind, nationality);
                                                FunPubWriteOutputStream(nationality.GetXml(), outputStream);
                                            }
                                            foreach (DataRow drAR_birthnfo in drAR_AccHolderIndividual)
                                            {
                                                FATCA_Return.XML_Classes.ClsBirthInfo birthinfo = new ClsBirthInfo();
                                                birthinfo.Setvalue(drAR_birthnfo, birthinfo);
                                                FunPubWriteOutputStream(birthinfo.GetXml(), outputStream);
                                            }
                                            FunPubWriteOutputStream("\t</ftc:Individual>\n", outputStream);
                                        }
                                        else if ((drAR_AccHolderOrganisation.Count()) > 0)
                                        {
                                            FunPubWriteOutputStream("\t<ftc:Organisation>\n", outputStream);

                                            foreach (DataRow drAR_orgResCountryCode in drAR_AccHolderOrganisation)
                                            {
                                                FATCA_Return.XML_Classes.ClsResCountryCode residenceCountryCode = new ClsResCountryCode();
                                                residenceCountryCode.Setvalue(drAR_orgResCountryCode, residenceCountryCode);
                                                FunPubWriteOutputStream(residenceCountryCode.GetXml(), outputStream);
                                            }
                                            foreach (DataRow drAR_orgARTIN in drAR_AccHolderOrganisation)
                                            {
                                                FATCA_Return.XML_Classes.ClsTINIssuingCountry tinIssuingCountry = new ClsTINIssuingCountry();
                                                tinIssuingCountry.Setvalue(drAR_orgARTIN, tinIssuingCountry);
                                                FunPubWriteOutputStream(tinIssuingCountry.GetXml(), outputStream);
                                            }
                                            foreach (DataRow drAR_OrgName in drAR_AccHolderOrganisation)
                                            {

                                                FATCA_Return.XML_Classes.ClsName Name = new ClsName();
                                                Name.Setvalue(drAR_OrgName, Name);
                                                FunPubWriteOutputStream(Name.GetXml(), outputStream);

                                            }
                                            foreach (DataRow drAR_orgAddress in drAR_AccHolderOrganisation)
                                            {
                                                FATCA_Return.XML_Classes.Address address = new Address();
                                                address.Setvalue(drAR_orgAddress, address);
                                                FunPubWriteOutputStream(address.GetXml(), outputStream);
                                            }

                                            FunPubWriteOutputStream("\t</ftc:Organisation>\n", outputStream);
                                            // The account-holder type is built from the
                                            // AccountReport row, not the Organisation row. It is
                                            // written after the Organisation element closes but
                                            // inside AccountHolder, and only in this branch;
                                            // individuals get none.
                                            FATCA_Return.XML_Classes.ClsARAccHolderType ARAccHolderType = new ClsARAccHolderType();
                                            ARAccHolderType.Setvalue(drAccountReport, ARAccHolderType);
                                            FunPubWriteOutputStream(ARAccHolderType.GetXml(), outputStream);
                                        }

                                        FunPubWriteOutputStream("\t</ftc:AccountHolder>\n", outputStream);
                                        // Column 3 of this mapping is read by position as
                                        // ReportingGroupSOSrNo. Each mapped substantial-owner
                                        // serial under the current FATCASrNo, group and AR serial
                                        // produces at most one SubstantialOwner element.
                                        DataTable getARSo = frmFetchMapping.get_RepSoSrNo();


                                        string seleSo = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'  And ReportingGroupARSrNo = '" + ARSr + "'";
                                        DataRow[] drGetARSo = getARSo.Select(seleSo);

                                        foreach (DataRow dr3 in drGetARSo)
                                        {

                                            var ARSo = dr3[3].ToString();

                                            var ARIndc = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "' And ReportingGroupARSrNo = '" + ARSr + "' And ReportingGroupSOSrNo = '" + ARSo + "'";
                                            DataRow[] dtAR_SubOwnerInd = dtAR_SubOwnerIndividual.Select(ARIndc);

                                            var AROrgc = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "' And ReportingGroupARSrNo = '" + ARSr + "' And ReportingGroupSOSrNo = '" + ARSo + "'";
                                            DataRow[] dtAR_SubOwnerOrg = dtAR_SubOwnerOrganisation.Select(AROrgc);

                                            // As with account holders, Individual wins over
                                            // Organisation when both sheets match the same four
                                            // serials. A serial with no match in either sheet
                                            // writes nothing.
                                            if ((dtAR_SubOwnerInd.Count()) > 0)
                                            {
                                                FunPubWriteOutputStream("\t<ftc:SubstantialOwner>\n\t<ftc:Individual>\n", outputStream);
                                                var ARIndividual = string.Empty;
                                                var ARInd1 = string.Empty;
                                                var ARInd2 = string.Empty;
                                                var ARInd3 = string.Empty;
                                                var ARInd4 = string.Empty;
                                                var ARInd5 = string.Empty;
                                                // One pass builds six strings, one per fragment
                                                // kind, and writes them afterwards. The result
                                                // matches the four-pass style used elsewhere: all
                                                // country codes, then all TINs, names, addresses,
                                                // nationalities and birth information, grouped by
                                                // kind across rows.
                                                foreach (DataRow drARSOResCountryCode in dtAR_SubOwnerInd)
                                                {
                                                    FATCA_Return.XML_Classes.ClsResCountryCode residenceCountryCode = new ClsResCountryCode();
                                                    residenceCountryCode.Setvalue(drARSOResCountryCode, residenceCountryCode);
                                                    ARIndividual += residenceCountryCode.GetXml();
                                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry tinIssuingCountry = new ClsTINIssuingCountry();
                                                    tinIssuingCountry.Setvalue(drARSOResCountryCode, tinIssuingCountry);
                                                    ARInd1 += tinIssuingCountry.GetXml();
                                                    FATCA_Return.XML_Classes.ClsNameFull Name = new ClsNameFull();
                                                    Name.Setvalue(drARSOResCountryCode, Name);
                                                    ARInd2 += Name.GetXml();
                                                    FATCA_Return.XML_Classes.Address address = new Address();
                                                    address.Setvalue(drARSOResCountryCode, address);
                                                    ARInd3 += address.GetXml();
                                                    FATCA_Return.XML_Classes.ClsNationality nationality = new ClsNationality();
                                                    nationality.Setvalue(drARSOResCountryCode, nationality);
                                                    ARInd4 += nationality.GetXml();
                                                    FATCA_Return.XML_Classes.ClsBirthInfo birthinfo = new ClsBirthInfo();
                                                    birthinfo.Setvalue(drARSOResCountryCode, birthinfo);
                                                    ARInd5 += birthinfo.GetXml();

                                                }
                                                FunPubWriteOutputStream(ARIndividual, outputStream);
                                                FunPubWriteOutputStream(ARInd1, outputStream);
                                                FunPubWriteOutputStream(ARInd2, outputStream);
                                                FunPubWriteOutputStream(ARInd3, outputStream);
                                                FunPubWriteOutputStream(ARInd4, outputStream);
                                                FunPubWriteOutputStream(ARInd5, outputStream);
                                                FunPubWriteOutputStream("\t</ftc:Individual>\n\t</ftc:SubstantialOwner>\n", outputStream);
                                            }

                                            else if ((dtAR_SubOwnerOrg.Count()) > 0)
                                            {
                                                FunPubWriteOutputStream("\t<ftc:SubstantialOwner>\n\t<ftc:Organisation>\n", outputStream);
                                                var AROrganisation = string.Empty;
                                                var AROrg1 = string.Empty;
                                                var AROrg2 = string.Empty;
                                                var AROrg3 = string.Empty;
                                                
                                                // For organisations only four kinds are gathered:
                                                // country code, TIN, ClsName and address. They are
                                                // written in that order inside one Organisation
                                                // element.
                                                foreach (DataRow drARSOResCountryCode in dtAR_SubOwnerOrg)
                                                {
                                                    FATCA_Return.XML_Classes.ClsResCountryCode residenceCountryCode = new ClsResCountryCode();
                                                    residenceCountryCode.Setvalue(drARSOResCountryCode, residenceCountryCode);
                                                    AROrganisation += residenceCountryCode.GetXml();
                                                    FATCA_Return.XML_Classes.ClsTINIssuingCountry tinIssuingCountry = new ClsTINIssuingCountry();
                                                    tinIssuingCountry.Setvalue(drARSOResCountryCode, tinIssuingCountry);
                                                    AROrg1 += tinIssuingCountry.GetXml();
                                                    FATCA_Return.XML_Classes.ClsName Name = new ClsName();
                                                    Name.Setvalue(drARSOResCountryCode, Name);
                                                    AROrg2 += Name.GetXml();
                                                    FATCA_Return.XML_Classes.Address address = new Address();
                                                    address.Setvalue(drARSOResCountryCode, address);
                                                    AROrg3 += address.GetXml();

                                                }
                                                FunPubWriteOutputStream(AROrganisation, outputStream);
                                                FunPubWriteOutputStream(AROrg1, outputStream);
                                                FunPubWriteOutputStream(AROrg2, outputStream);
                                                FunPubWriteOutputStream(AROrg3, outputStream);

                                                FunPubWriteOutputStream("\t</ftc:Organisation>\n\t</ftc:SubstantialOwner>\n", outputStream);
                                            }
                                        }

                                        // The balance comes from the AccountReport row itself, so
                                        // each AccountReport element carries exactly one ClsAccBal
                                        // fragment, written after any substantial owners.
                                        FATCA_Return.XML_Classes.ClsAccBal acctbal = new ClsAccBal();
                                        acctbal.Setvalue(drAccountReport, acctbal);
                                        FunPubWriteOutputStream(acctbal.GetXml(), outputStream);

                                        DataTable AR_Payment = dtAR_payment;
                                        var AR_Paymentc = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'  And ReportingGroupARSrNo = '" + ARSr + "'";
                                        // Payments are filtered by FATCASrNo, group and AR serial,
                                        // not by AccountReport row. When several AccountReport
                                        // rows share one AR serial, each of them repeats the same
                                        // payment fragments.
                                        DataRow[] drAR_Payment = AR_Payment.Select(AR_Paymentc);

                                        foreach (DataRow drARresult in drAR_Payment)
                                        {
                                            FATCA_Return.XML_Classes.AR_Payment arpayment = new FATCA_Return.XML_Classes.AR_Payment();
                                            arpayment.Setvalue(drARresult, arpayment);
                                            FunPubWriteOutputStream(arpayment.GetXml(), outputStream);
                                        }
                                        FATCA_Return.XML_Classes.ClsAccCARRef accCARRef = new ClsAccCARRef();

                                        accCARRef.Setvalue(drAccountReport, accCARRef);
                                        FunPubWriteOutputStream(accCARRef.GetXml(), outputStream);
                                        FATCA_Return.XML_Classes.ClsAdditionalData additionalData = new ClsAdditionalData();

                                        additionalData.Setvalue(drAccountReport, additionalData);
                                        FunPubWriteOutputStream(additionalData.GetXml(), outputStream);
                                        FunPubWriteOutputStream("</ftc:AccountReport>\n", outputStream);


                                    }
                                }
                                // Pool reports are filtered by FATCASrNo and group only. They are
                                // written once per group, after all account reports, with no
                                // dependence on AR serials.
                                DataTable poolR = dtpoolReport;
                                string poolRe = "FATCASrNo = '" + FATCApr + "' And ReportingGroupSrNo = '" + ReportingRepSrNo + "'";
                                DataRow[] drpoolR = poolR.Select(poolRe);

                                foreach (DataRow drPoolReport in drpoolR)
                                {
                                    FunPubWriteOutputStream("\t<ftc:PoolReport>\n", outputStream);
                                    FATCA_Return.XML_Classes.PoolReport poolrep = new PoolReport();
                                    poolrep.Setvalue(drPoolReport, poolrep);
                                    FunPubWriteOutputStream(poolrep.GetXml(), outputStream);
                                    FunPubWriteOutputStream("</ftc:PoolReport>\n", outputStream);
                                }
                            }

                            // The closes here nest the tags opened above: ReportingGroup closes
                            // here, FATCA after the mapping loop, and the root after the
                            // ReportingFI loop. Each open/close pair must stay in step or the
                            // reparse below fails.
                            FunPubWriteOutputStream("</ftc:ReportingGroup>\n", outputStream);
                        }

                        FunPubWriteOutputStream("</ftc:FATCA>\n", outputStream);
                    }

                    FunPubWriteOutputStream("</ftc:FATCA_OECD>\n", outputStream);
                }

                // The streamed text is parsed here for the first time. If a fragment broke
                // well-formedness, XDocument.Load throws XmlException, and the catch block reports
                // the failure.
                XDocument validxml = XDocument.Load(xmlFileName);
                // HtmlEncode followed by HtmlDecode hands LoadXml back the serialized text. The
                // net effect of these steps is that the temp file is rewritten from the parsed
                // tree, replacing the hand-streamed layout.
                string xmlString = System.Web.HttpUtility.HtmlEncode(Convert.ToString(validxml));
                XmlDocument xDoc_xml = new XmlDocument();
                xDoc_xml.LoadXml(System.Web.HttpUtility.HtmlDecode(xmlString));
                if (File.Exists(xmlFileName))
                {
                    File.Delete(xmlFileName);
                }
                xDoc_xml.Save(xmlFileName);
           
                // ReportProgress throws InvalidOperationException unless the worker's
                // WorkerReportsProgress is true, so callers must enable it. The percentages 30,
                // 50, 70 and 100 are fixed steps, not measured progress.
                BGWorker.ReportProgress(30, "Schema Files Loaded Successfully");
                new ClsParentMappings().FunPubGetParentMappings(ReportId);
                
                Dictionary<int, DataTable> dictionary = new Dictionary<int, DataTable>();
                // HH is the 24-hour hour, so two runs twelve hours apart on the same day get
                // different names. dtime is read separately and can differ from this stamp.
                string oupath = System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");
                DateTime dtime = System.DateTime.Now;
                // The final name is the output file name plus the timestamp. For example, "Return"
                // at 14:05:09 on 3 March 2024 becomes "Return03-03-2024_14-05-09.xml" in
                // schemasPath.
                string outputFilePath = schemasPath + "\\" + FrmGenerateInstance.strOuputFileName + oupath + ".xml";
                BGWorker.ReportProgress(50, "Generating XML File!");
                BGWorker.ReportProgress(70, "Validating Against Schema Files !");
                ClsXsdValidator xsdValidator = new ClsXsdValidator();
              
                // All five schema files are added to one validator before IsValid runs. Each file
                // path comes from the report record, so an empty or wrong file name there points
                // the validator at the Validations folder itself or at a missing file.
                xsdValidator.AddSchema(XSDFilePath);
             xsdValidator.AddSchema(XSDFilePath1);
                xsdValidator.AddSchema(XSDFilePath2);
                xsdValidator.AddSchema(XSDFilePath3);
                xsdValidator.AddSchema(path1);
               
                // On failure the temp file stays in schemasPath under its _Temp name. No move,
                // copy or database record happens, and the method returns without an exception.
                if (!xsdValidator.IsValid(xmlFileName))
                {
                    
                    BGWorker.ReportProgress(100, "Error In Schema Validation !");
                    MessageBox.Show("Error in Schema Validation,kindly check the Error File !!", "Schema Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }
               
                else
                {
                    BGWorker.ReportProgress(100, "XML File Generated Successfully !");
                    // File.Copy without an overwrite flag throws IOException when the target
                    // exists. The same-named file in OutputFolderPath is deleted first so the copy
                    // can succeed.
                    if (File.Exists(OutputFolderPath + "\\" + FrmGenerateInstance.strOuputFileName + oupath + ".xml"))
                    {
                        File.Delete(OutputFolderPath + "\\" + FrmGenerateInstance.strOuputFileName + oupath + ".xml");
                    }
                    // This load-and-save pair rewrites the validated file in place from a fresh
                    // XmlDocument before it is moved.
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.Load(xmlFileName);
                    xDoc.Save(xmlFileName);
                    // File.Move fails when the destination already exists, so a file with the same
                    // timestamped name is removed first. The temp file ceases to exist after the
                    // move.
                    if (File.Exists(outputFilePath))
                        File.Delete(outputFilePath);
                    File.Move(xmlFileName, outputFilePath);
                    File.Copy(outputFilePath, OutputFolderPath + "\\" + FrmGenerateInstance.strOuputFileName + oupath + ".xml");
                    // Error reports carrying the same timestamped name are removed on success, so
                    // the folder does not hold both a good return and stale error files for one
                    // name.
                    if (File.Exists(schemasPath + "\\ErrorFile_" + FrmGenerateInstance.strOuputFileName + oupath + ".html"))
                    {
                        File.Delete(schemasPath + "\\ErrorFile_" + FrmGenerateInstance.strOuputFileName + oupath + ".html");
                    }
                    if (File.Exists(schemasPath + "\\SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + oupath + ".html"))
                    {
                        File.Delete(schemasPath + "\\SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + oupath + ".html");
                    }
                    
                    ClsAddInstanceInfoInDB _ClsAddInstanceInfoInDB = new ClsAddInstanceInfoInDB();
                    // The file record and both error-file records for this name are removed before
                    // the success record is added. FunAddFileInfo receives the dtime captured
                    // earlier, not a new clock reading.
                    _ClsAddInstanceInfoInDB.FunRemoveFileInfo(FrmGenerateInstance.strOuputFileName + oupath + ".xml", "ErrorFile_" + FrmGenerateInstance.strOuputFileName + oupath + ".html", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + oupath + ".html");
                    _ClsAddInstanceInfoInDB.FunAddFileInfo(FrmLogin.UserId, dtime, FrmGenerateInstance.ReturnName, "Success", FrmGenerateInstance.strOuputFileName + oupath + ".xml",outputFilePath);
                    MessageBox.Show("XML File Generated Successfully !", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The audit entry uses FrmLogin.LoginUserID, while the file record above uses
                    // FrmLogin.UserId. Both static values must be set by the time generation
                    // succeeds.
                    ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "XML GENERATION", "FATCA IRS", "XML GENERATION", DateTime.Now, "XML Generated successfully");
                }

            }
            catch (Exception ex)
            {
                // Progress is set to 100 with an error message before rethrowing, so a progress
                // display shows a final state while the exception travels to the caller.
                BGWorker.ReportProgress(100, "Error in XML File Generation");
                throw ex;
            }

        }



        /// <summary>
        /// Builds a new string that keeps a character only when its code is 32 to 126 or 257 to
        /// 8225. Control characters such as tab (9) are dropped, as are 127 to 256; for example "é"
        /// (233) is dropped while "ā" (257) is kept. Empty input returns an empty string, and null
        /// input throws at ToCharArray.
        /// </summary>
        public static string ReplaceJunkCharactersByASCII(string xmlStr)
        {
            char[] arrayChar = xmlStr.ToCharArray();

            string asciiString = string.Empty;
            string info = string.Empty;
            
           
            foreach (char c in arrayChar)
            {
                int assciVal = c;

                // The && binds tighter than ||, so this reads as (32 ≤ code ≤ 126) or (256 < code
                // < 8226). Both bounds of each range matter to which characters survive.
                if (assciVal>=32 && assciVal <= 126 ||(assciVal>256 && assciVal<8226))
                {

                    asciiString += c;
                }
                else
                {
                    asciiString = asciiString.Replace(c.ToString(), "");
                }


            }
            

            return asciiString;
        }

        /// <summary>
        /// Returns true exactly when the Nil sheet has rows and at least one of the seven data
        /// sheets also has rows. That is the same whole-sheet test FunPubGenerateXml uses to stop,
        /// so a caller can detect the conflict before any file is written.
        /// </summary>
        public bool NillError(string InputFilePath,string ReportId)
        {
            // This reruns eight of the workbook queries on every call, with the same First()
            // lookups, so a missing query id throws InvalidOperationException here too.
            IEnumerable<ClsQuery> lstclsQueries = new ClsQuerries(ReportId).FunPubSelectAll();
          


            string nillQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 15 select a).First().PropPubStrQuery;
            DataTable dtNillReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, nillQuery);
            string accountReportQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 18 select a).First().PropPubStrQuery;
            DataTable dtAccountReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, accountReportQuery);
            string aR_paymentQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 19 select a).First().PropPubStrQuery;
            DataTable dtAR_payment = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_paymentQuery);

            string aR_AccountHolderIndividualQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 5 select a).First().PropPubStrQuery;
            DataTable dtAR_AccountHolderIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_AccountHolderIndividualQuery);
            string aR_AccountHolderOrganisationQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 6 select a).First().PropPubStrQuery;
            DataTable dtAR_AccountHolderOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_AccountHolderOrganisationQuery);
            string aR_SubOwnerIndividualQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 16 select a).First().PropPubStrQuery;
            DataTable dtAR_SubOwnerIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_SubOwnerIndividualQuery);
            string aR_SubOwnerOrganisationQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 17 select a).First().PropPubStrQuery;
            DataTable dtAR_SubOwnerOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, aR_SubOwnerOrganisationQuery);

            string poolReportQuery = (from a in lstclsQueries where a.PropPubIntQueryId == 7 select a).First().PropPubStrQuery;
            DataTable dtpoolReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, poolReportQuery);
            // Counts are whole-sheet, not per FATCASrNo or group. For example, one Nil row plus
            // one PoolReport row returns true, while Nil rows alone or data rows alone return
            // false.
            if ((dtNillReport.Rows.Count > 0) && ((dtAccountReport.Rows.Count > 0) || (dtAR_payment.Rows.Count > 0) || (dtAR_AccountHolderIndividual.Rows.Count > 0) || (dtAR_AccountHolderOrganisation.Rows.Count > 0) || (dtAR_SubOwnerIndividual.Rows.Count > 0) || (dtAR_SubOwnerOrganisation.Rows.Count > 0) || (dtpoolReport.Rows.Count > 0)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every fragment reaches the file through this method, in call order, with no buffering
        /// beyond the FileStream. An empty string writes nothing, and a null fragment makes
        /// GetBytes throw ArgumentNullException, which ends generation through the catch block.
        /// </summary>
        private static void FunPubWriteOutputStream(string dataForWrite, FileStream outputStream)
        {

            // Encoding.UTF8 matches the utf-8 declaration written first, so non-ASCII name or
            // address text reaches the file as it is.
            using (MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(dataForWrite)))
            {
                // Encoding.GetBytes never adds a byte-order mark, so writing many fragments does
                // not scatter BOM bytes through the file.
                ms.CopyTo(outputStream);
            }

        }
        
    }



   
}
