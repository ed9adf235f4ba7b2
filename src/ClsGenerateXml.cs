/*
 * Turns the rows of an Excel reporting workbook into a FATCA_OECD XML return, checks it against
 * schema files and publishes it. FunPubGenerateXml runs one configured query per sheet through
 * ClsCommon. It then appends the document to a temporary file piece by piece: the message header,
 * then a FATCA element for each ReportingFI row, and inside it a ReportingGroup for each of its
 * mapping rows. Each group holds the sponsor, the intermediary, and either nil reports or account
 * and pool reports. Every fragment goes through FunPubWriteOutputStream, so the file grows in the
 * exact order of the calls. After the stream closes, the file is validated, moved, copied to the
 * chosen folder, recorded in the database and audited; NillError reruns the nil-report clash check
 * on its own without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using FATCA_Return.XML_Classes;
using System.Collections;



namespace FATCA_Return
{
    /// <summary>
    /// Neither public method reads the fields of this class. Each call works only from the workbook
    /// path and report id it is given, and builds its own query, mapping and helper objects.
    /// </summary>
    class ClsGenerateXml
    {
        #region Delegates
        /// <summary>
        /// Win32 function that returns the id of the thread that created the given window and
        /// writes the owning process id to lpdwProcessId.
        /// </summary>
        [DllImport("user32.dll")]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        #endregion

        #region Variable Declaration
        DataRow m_DrtinOG, m_DrNameOG;
        #endregion

        #region Properties

        /// <summary>
        /// Plain pass-through to m_DrtinOG with no checks; a null row is stored as given, and the
        /// same holds for DrNameOG below.
        /// </summary>
        public DataRow DrtinOG
        {
            get { return m_DrtinOG; }
            set { m_DrtinOG = value; }
        }

        public DataRow DrNameOG
        {
            get { return m_DrNameOG; }
            set { m_DrNameOG = value; }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Generates the XML from the input file, validates it against the schema files
        /// and saves it to the output folder
        /// </summary>
        /// <param name="InputFilePath">Selected File Path</param>
        /// <param name="OutputFolderPath">Output Folder Path</param>
        /// <param name="ReportId">Report Id</param>
        /// <param name="XSDFile">Schema file (not used)</param>
        /// <param name="XSLTFile">XSLT file (not used)</param>
        /// <param name="BGWorker">Background Worker</param>
        public void FunPubGenerateXml(string InputFilePath, string OutputFolderPath, string ReportId, string XSDFile, string XSLTFile, BackgroundWorker BGWorker)
        {
            // Any exception below, from a missing query id to a locked file, ends in the catch,
            // which reports 100 percent progress and passes the exception on.
            try
            {
                ClsReports objReports = new ClsReports();
                // int.Parse throws FormatException for a non-numeric ReportId, which reaches the
                // catch before any file is touched.
                ClsReport ObjReport = objReports.FunPubSelectByReportId(int.Parse(ReportId));
                string strReportName = ObjReport.PropPubStrReportName;
                string strMApXSDFile = "";
                string strMApXSDFile1 = "";
                strMApXSDFile = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "\\FatcaXML_v2.0.xsd";
                string xsdFileName = ObjReport.PropPubStrXSDFile;
                string xsdFileName1 = ObjReport.PropPubStrXSDFileSecondary;
                string xsdFileName2 = ObjReport.PropPubStrXSDFileSecondaryOne;
                string xsdFileName3 = ObjReport.PropPubStrXSDFileSecondaryTwo;
                string xsdFileName4 = ObjReport.PropPubStrXSDFileSecondaryThree;
                // Schema paths are plain concatenations of the base directory, the Path setting,
                // the report id and the Validations folder, so the Path setting must end with a
                // separator. With ReportId "3" and file name "a.xsd", the result is base + Path +
                // "3/Validations/a.xsd".
                string xsdPath = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + xsdFileName;

                string xsdPath1 = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + xsdFileName1;
                string xsdPath2 = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + xsdFileName2;
                string xsdPath3 = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + xsdFileName3;
                string xsdPath4 = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + xsdFileName4;

                // Each sheet's query text is looked up by its numeric id in this list. First
                // throws InvalidOperationException when an id is absent, so every id used below
                // must be configured for the report.
                IEnumerable<ClsQuery> ObjClsQueryStr = new ClsQuerries(ReportId).FunPubSelectAll();

                /// Message Header
                string strQueryMessageHeader = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 1).PropPubStrQuery;
                // The header table feeds MessageHeader, whose XML is written first, straight after
                // the root element opens.
                DataTable DTMessageHeader = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryMessageHeader);

                MessageHeader objMessageHeader = new MessageHeader();
                objMessageHeader.Setvalue(DTMessageHeader, objMessageHeader);

                /// ReportingFI
                string strQueryReportingFI = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 12).PropPubStrQuery;
                // Query 12 yields the reporting FI rows, each of which becomes one FATCA element.
                DataTable DTReportingFI = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryReportingFI);

                string strQueryRepFIDetails = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 2).PropPubStrQuery;
                // Query 2 holds the FI's detail rows (country, TIN, name, address), matched to an
                // FI row on FATCASrNo.
                DataTable DTRepFIDetails = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryRepFIDetails);

                /// Sponsor
                string strQuerySponsorGroup = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 14).PropPubStrQuery;
                // The sponsor group table (query 14) decides whether a Sponsor element is written
                // and supplies its filer category and doc spec.
                DataTable DTSponsorGroup = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQuerySponsorGroup);

                string strQuerySponsor = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 4).PropPubStrQuery;
                // The sponsor detail table (query 4) supplies the repeated parts: country codes,
                // TINs, names and addresses.
                DataTable DTSponsor = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQuerySponsor);

                /// Intermediary
                string strQueryICGroup = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 13).PropPubStrQuery;
                // Intermediary group (query 13) and detail (query 3) tables play the same two
                // roles as the sponsor tables.
                DataTable DTICGroup = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryICGroup);

                string strQueryIC = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 3).PropPubStrQuery;
                DataTable DTIC = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryIC);

                /// NilReport
                string strQueryNillReport = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 15).PropPubStrQuery;
                // All the tables from here on are loaded up front, because the nil-report check
                // compares their row counts before anything is written for a group.
                DataTable DTNillReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryNillReport);

                /// AccountReport
                string strQueryAccReport = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 18).PropPubStrQuery;
                // The account table (query 18) drives the account reports; each of its rows
                // becomes one AccountReport.
                DataTable DTAccReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryAccReport);

                string strQueryARPayment = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 19).PropPubStrQuery;
                // Queries 19, 5 and 6 hold the payments and the individual and organisation
                // holders, all keyed down to ReportingGroupARSrNo.
                DataTable DTARPayment = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryARPayment);

                string strQueryARIndividual = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 5).PropPubStrQuery;
                DataTable DTARIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryARIndividual);

                string strQueryAROrganisation = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 6).PropPubStrQuery;
                DataTable DTAROrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryAROrganisation);

                string strQuerySOIndividual = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 16).PropPubStrQuery;
                // Queries 16 and 17 hold the individual and organisation substantial owners, keyed
                // one step further by ReportingGroupSOSrNo.
                DataTable DTSOIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQuerySOIndividual);

                string strQuerySOOrganisation = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 17).PropPubStrQuery;
                DataTable DTSOOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQuerySOOrganisation);

                /// PoolReport
                string strQueryPoolReport = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 7).PropPubStrQuery;
                // Pool report rows are keyed only by FATCASrNo and ReportingGroupSrNo.
                DataTable DTPoolReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryPoolReport);

                #region Creating Output File.

                // Working folder for this return: the XmlDataBasePath setting plus the return id.
                // The temporary file and the final dated file both live here.
                string xmlpath = ConfigurationManager.AppSettings["XmlDataBasePath"] + "/" + FrmGenerateInstance.ReturnID + "";
                string outputTemp = xmlpath + "/" + FrmGenerateInstance.strOuputFileName + "_Temp.xml";
                // File.Open with FileMode.Append below would otherwise add to an earlier run's
                // leftover file, so any old temporary file is removed first and the stream starts
                // empty.
                if (File.Exists(outputTemp))
                {
                    File.Delete(outputTemp);
                }
                StringBuilder strXmlGenerate = new StringBuilder();

                // The declared utf-8 encoding matches FunPubWriteOutputStream, which turns every
                // fragment into UTF-8 bytes.
                strXmlGenerate.Append("<?xml version='1.0' encoding='utf-8'?>\n");
                // Root element with its namespace prefixes; it stays open until the last write
                // before the stream is disposed.
                strXmlGenerate.Append("<ftc:FATCA_OECD xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:ftc='urn:oecd:ties:fatca:v2' xmlns:sfa='urn:oecd:ties:stffatcatypes:v2' version='2.0' xsi:schemaLocation='urn:oecd:ties:fatca:v2 FatcaXML_v2.0.xsd'> ");
                strXmlGenerate.Append(Environment.NewLine);
                strXmlGenerate.Append(objMessageHeader.GetXml());

                // One append stream serves the whole document. Disposing it at the end of this
                // block flushes and closes the file before the validator reads it.
                using (FileStream OutputStreamPooling = File.Open(outputTemp, FileMode.Append))
                {
                    // The header must go out before the loop, because every later write appends
                    // after it.
                    FunPubWriteOutputStream(strXmlGenerate.ToString(), OutputStreamPooling);

                    foreach (DataRow dr in DTReportingFI.Rows)
                    {

                        // This serial number links the FI row to its detail rows; a DBNull value
                        // becomes an empty string here.
                        string strFATCASrNo = dr["FATCASrNo"].ToString();

                        #region ReportingFI
                        // Select filters with a string comparison, so the serial number is quoted;
                        // every detail row with the same serial number contributes.
                        DataRow[] DRRepFIDetails = DTRepFIDetails.Select("FATCASrNo = '" + strFATCASrNo + @"'");

                        FunPubWriteOutputStream("<ftc:FATCA>\n <ftc:ReportingFI>\n", OutputStreamPooling);
                        // Each kind of element is written for all matching rows before the next
                        // kind starts. With two detail rows, the output is two residence codes,
                        // then two TIN elements, then two names, then two addresses, never
                        // interleaved.
                        foreach (DataRow DRCC in DRRepFIDetails)
                        {
                            ClsResCountryCode objResidenceCountryCode = new ClsResCountryCode();
                            objResidenceCountryCode.Setvalue(DRCC, objResidenceCountryCode);
                            FunPubWriteOutputStream(objResidenceCountryCode.GetXml(), OutputStreamPooling);
                        }

                        foreach (DataRow DRTINIssuingCountry1 in DRRepFIDetails)
                        {
                            ClsTINIssuingCountry objClsTINIssuingCountry = new ClsTINIssuingCountry();
                            objClsTINIssuingCountry.Setvalue(DRTINIssuingCountry1, objClsTINIssuingCountry);
                            FunPubWriteOutputStream(objClsTINIssuingCountry.GetXml(), OutputStreamPooling);
                        }

                        foreach (DataRow DRName1 in DRRepFIDetails)
                        {
                            ClsName objClsName = new ClsName();
                            objClsName.Setvalue(DRName1, objClsName);
                            FunPubWriteOutputStream(objClsName.GetXml(), OutputStreamPooling);
                        }

                        foreach (DataRow DRAddress1 in DRRepFIDetails)
                        {
                            Address objClsAddress = new Address();
                            objClsAddress.Setvalue(DRAddress1, objClsAddress);
                            FunPubWriteOutputStream(objClsAddress.GetXml(), OutputStreamPooling);
                        }

                        // Filer category and doc spec come from the ReportingFI rows that share
                        // this serial number, one of each per matching row.
                        DataRow[] DRReportingFI = DTReportingFI.Select("FATCASrNo = '" + strFATCASrNo + @"'");
                        foreach (DataRow DRFilerCat1 in DRReportingFI)
                        {
                            ClsFilerCategory objClsFilerCategory = new ClsFilerCategory();
                            objClsFilerCategory.Setvalue(DRFilerCat1, objClsFilerCategory);
                            FunPubWriteOutputStream(objClsFilerCategory.GetXml(), OutputStreamPooling);
                        }

                        foreach (DataRow DRDocSpec1 in DRReportingFI)
                        {
                            FIDocSpecs objClsDocSpecs = new FIDocSpecs();
                            objClsDocSpecs.Setvalue(DRDocSpec1, objClsDocSpecs);
                            FunPubWriteOutputStream(objClsDocSpecs.GetXml(), OutputStreamPooling);
                        }

                        // Closes ReportingFI; the groups that follow sit beside it inside the same
                        // FATCA element.
                        FunPubWriteOutputStream("</ftc:ReportingFI>\n", OutputStreamPooling);

                        #endregion
                        // A fresh mapping object is made for each FI. Its tables drive the group,
                        // account and sub-owner loops below.
                        FrmFetchMapping objMapping = new FrmFetchMapping();


                        // Every row of get_RepSrNo with this FI's serial number opens a
                        // ReportingGroup inside the current FATCA element. Column 0 (strSrNo) keys
                        // all lookups in the group, together with the group number in column 1.
                        foreach (DataRow DREle in objMapping.get_RepSrNo().Select("FATCASrNo = '" + strFATCASrNo + @"'"))
                        {
                            FunPubWriteOutputStream("<ftc:ReportingGroup>\n", OutputStreamPooling);
                            string strSrNo = DREle[0].ToString();
                            string strRepSrNo = DREle[1].ToString();
                            #region ReportingGroup-> Sponsor
                            DataRow[] DRSponsorFATCASrNo = DTSponsorGroup.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'");
                            // The sponsor block is written only when the group table has a
                            // matching row; with none, any matching detail rows are ignored.
                            if (DRSponsorFATCASrNo.Count() > 0)
                            {
                                // Detail rows share the group's two-part key, so a sponsor with
                                // several countries or addresses repeats them inside one Sponsor
                                // element.
                                DataRow[] DRSponsor = DTSponsor.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'");

                                FunPubWriteOutputStream("<ftc:Sponsor>\n", OutputStreamPooling);
                                foreach (DataRow DRCC in DRSponsor)
                                {
                                    ClsResCountryCode objResidenceCountryCode = new ClsResCountryCode();
                                    objResidenceCountryCode.Setvalue(DRCC, objResidenceCountryCode);
                                    FunPubWriteOutputStream(objResidenceCountryCode.GetXml(), OutputStreamPooling);
                                }

                                foreach (DataRow DRTINIssuingCountry1 in DRSponsor)
                                {
                                    ClsTINIssuingCountry objClsTINIssuingCountry = new ClsTINIssuingCountry();
                                    objClsTINIssuingCountry.Setvalue(DRTINIssuingCountry1, objClsTINIssuingCountry);
                                    FunPubWriteOutputStream(objClsTINIssuingCountry.GetXml(), OutputStreamPooling);
                                }

                                foreach (DataRow DRName1 in DRSponsor)
                                {
                                    ClsName objClsName = new ClsName();
                                    objClsName.Setvalue(DRName1, objClsName);
                                    FunPubWriteOutputStream(objClsName.GetXml(), OutputStreamPooling);
                                }

                                foreach (DataRow DRAddress1 in DRSponsor)
                                {
                                    Address objClsAddress = new Address();
                                    objClsAddress.Setvalue(DRAddress1, objClsAddress);
                                    FunPubWriteOutputStream(objClsAddress.GetXml(), OutputStreamPooling);
                                }

                                // Filer category and doc spec are taken from the first matching
                                // group row only, so exactly one of each is written however many
                                // group rows match.
                                ClsFilerCategory objClsFilerCategory = new ClsFilerCategory();
                                objClsFilerCategory.Setvalue(DRSponsorFATCASrNo[0], objClsFilerCategory);
                                FunPubWriteOutputStream(objClsFilerCategory.GetXml(), OutputStreamPooling);


                                FIDocSpecs objClsDocSpecs = new FIDocSpecs();
                                objClsDocSpecs.Setvalue(DRSponsorFATCASrNo[0], objClsDocSpecs);
                                FunPubWriteOutputStream(objClsDocSpecs.GetXml(), OutputStreamPooling);

                                FunPubWriteOutputStream("</ftc:Sponsor>\n", OutputStreamPooling);
                            }

                            #endregion
                            #region ReportingGroup-> Intermediary FI
                            DataRow[] DRIntermediaryFIFATCASrNo = DTICGroup.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'");
                            if (DRIntermediaryFIFATCASrNo.Count() > 0)
                            {
                                // Same shape as the sponsor block, except that no filer category
                                // is written; the doc spec again comes from the first group row.
                                DataRow[] DRIntermediatyFI = DTIC.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'");

                                FunPubWriteOutputStream("<ftc:Intermediary>\n", OutputStreamPooling);
                                foreach (DataRow DRCC in DRIntermediatyFI)
                                {
                                    ClsResCountryCode objResidenceCountryCode = new ClsResCountryCode();
                                    objResidenceCountryCode.Setvalue(DRCC, objResidenceCountryCode);
                                    FunPubWriteOutputStream(objResidenceCountryCode.GetXml(), OutputStreamPooling);
                                }

                                foreach (DataRow DRTINIssuingCountry1 in DRIntermediatyFI)
                                {
                                    ClsTINIssuingCountry objClsTINIssuingCountry = new ClsTINIssuingCountry();
                                    objClsTINIssuingCountry.Setvalue(DRTINIssuingCountry1, objClsTINIssuingCountry);
                                    FunPubWriteOutputStream(objClsTINIssuingCountry.GetXml(), OutputStreamPooling);
                                }

                                foreach (DataRow DRName1 in DRIntermediatyFI)
                                {
                                    ClsName objClsName = new ClsName();
                                    objClsName.Setvalue(DRName1, objClsName);
                                    FunPubWriteOutputStream(objClsName.GetXml(), OutputStreamPooling);
                                }

                                foreach (DataRow DRAddress1 in DRIntermediatyFI)
                                {
                                    Address objClsAddress = new Address();
                                    objClsAddress.Setvalue(DRAddress1, objClsAddress);
                                    FunPubWriteOutputStream(objClsAddress.GetXml(), OutputStreamPooling);
                                }

                                FIDocSpecs objClsDocSpecs = new FIDocSpecs();
                                objClsDocSpecs.Setvalue(DRIntermediaryFIFATCASrNo[0], objClsDocSpecs);
                                FunPubWriteOutputStream(objClsDocSpecs.GetXml(), OutputStreamPooling);

                                FunPubWriteOutputStream("</ftc:Intermediary>\n", OutputStreamPooling);
                            }
                            #endregion

                            #region ReportingGroup-> NilReport
                            // A nil report excludes all other reportable sheets. If the nil table
                            // has rows and any of the seven account, payment, holder, sub-owner or
                            // pool tables also has rows, the user is told and the method returns.
                            // Because the tables cover the whole workbook, this fires in the first
                            // group, before validation. Nothing is moved, copied or recorded, and
                            // the temporary file stays until the next run deletes it.
                            if (DTNillReport.Rows.Count > 0 && (DTAccReport.Rows.Count > 0 || DTARPayment.Rows.Count > 0 || DTARIndividual.Rows.Count > 0 || DTAROrganisation.Rows.Count > 0 || DTSOIndividual.Rows.Count > 0 || DTSOOrganisation.Rows.Count > 0 || DTPoolReport.Rows.Count > 0))
                            {
                                MessageBox.Show("There should not be any reportable data in AccountReport,AR_Payment,AR_AccountHolder - Individual, AR_AccountHolder- Organisation,AR_SubOwner- Individual,AR_SubOwner- Organisation,PoolReport 'sheets' as data reported in Nil Report sheet", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;

                            }
                            // Reaching here with nil rows means the check above found the other
                            // tables empty. Every nil row is then written in each ReportingGroup,
                            // since the nil rows are not filtered by group.
                            if (DTNillReport.Rows.Count > 0 && (DTAccReport.Rows.Count == 0 && DTARPayment.Rows.Count == 0 && DTARIndividual.Rows.Count == 0 && DTAROrganisation.Rows.Count == 0 && DTSOIndividual.Rows.Count == 0 && DTSOOrganisation.Rows.Count == 0))
                            {
                                foreach (DataRow DR in DTNillReport.Rows)
                                {
                                    //Calling and generating XML
                                    NillReport objNillReport = new NillReport();
                                    objNillReport.Setvalue(DR, objNillReport);

                                    // Each nil row gets its own NilReport wrapper around the
                                    // fragment its class produces.
                                    FunPubWriteOutputStream("<ftc:NilReport>\n" + objNillReport.GetXml() + "</ftc:NilReport>\n", OutputStreamPooling);

                                }
                            }

                            else
                            {
                                #endregion

                                #region ReportingGroup-> CompleteAccount

                                // When the nil table is empty, the group gets account and pool
                                // reports instead; get_RepARSrNo lists the account serial numbers,
                                // filtered here to this group.
                                DataTable DTReportingGroupARSrNo = objMapping.get_RepARSrNo();
                                String strRepCondar = "FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'";
                                DataRow[] DRRepgrpArSRNo = DTReportingGroupARSrNo.Select(strRepCondar);
                                foreach (DataRow DREleAr in DRRepgrpArSRNo)
                                {
                                    // Column 2 holds ReportingGroupARSrNo. Together with strSrNo
                                    // and strRepSrNo it forms the three-part key for the account,
                                    // holder, sub-owner and payment lookups.
                                    string strRepArSrNo = DREleAr[2].ToString();

                                    #region AR_AccountHolder -> Individual n Organisation

                                    // Every account row with this key becomes one AccountReport.
                                    // The holder, sub-owner and payment lookups use the same key,
                                    // so two account rows sharing a key would each receive the
                                    // same holders, owners and payments.
                                    DataRow[] DRRepgrpAr = DTAccReport.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "' And ReportingGroupARSrNo = '" + strRepArSrNo + "'");
                                    foreach (DataRow DRrgAr in DRRepgrpAr)
                                    {
                                        FunPubWriteOutputStream("<ftc:AccountReport>\n", OutputStreamPooling);
                                        AR_AccountHolder objClsARAccHolder = new AR_AccountHolder();
                                        // The account-level part built from the account row is
                                        // written straight after AccountReport opens and before
                                        // AccountHolder.
                                        objClsARAccHolder.Setvalue(DRrgAr, objClsARAccHolder);
                                        FunPubWriteOutputStream(objClsARAccHolder.GetXml(), OutputStreamPooling);
                                        FunPubWriteOutputStream("\t<ftc:AccountHolder>\n", OutputStreamPooling);
                                        DataRow[] DRARIndividual = DTARIndividual.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "' And ReportingGroupARSrNo = '" + strRepArSrNo + "'");
                                        DataRow[] DRAROrg = DTAROrganisation.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "' And ReportingGroupARSrNo = '" + strRepArSrNo + "'");
                                        // Individual rows take precedence: if both individual and
                                        // organisation rows match the key, only Individual is
                                        // written. With neither, AccountHolder is written empty.
                                        if (DRARIndividual.Count() > 0)
                                        {
                                            // All matching individual rows go into a single
                                            // Individual element, grouped by element kind as in
                                            // the FI block.
                                            FunPubWriteOutputStream("\t<ftc:Individual>\n", OutputStreamPooling);
                                            //first Individual
                                            foreach (DataRow DR1 in DRARIndividual)
                                            {
                                                ClsResCountryCode objClsResidenceCountryCode = new ClsResCountryCode();
                                                objClsResidenceCountryCode.Setvalue(DR1, objClsResidenceCountryCode);

                                                FunPubWriteOutputStream(objClsResidenceCountryCode.GetXml(), OutputStreamPooling);
                                            }
                                            foreach (DataRow DR1 in DRARIndividual)
                                            {
                                                ClsTINIssuingCountry objClsTinIssuingCountry = new ClsTINIssuingCountry();
                                                objClsTinIssuingCountry.Setvalue(DR1, objClsTinIssuingCountry);
                                                FunPubWriteOutputStream(objClsTinIssuingCountry.GetXml(), OutputStreamPooling);
                                            }


                                            // Individuals use the full-name class, where
                                            // organisations below use ClsName, and they add
                                            // nationality and birth info after the address.
                                            foreach (DataRow DR1 in DRARIndividual)
                                            {
                                                ClsNameFull objClsNameFull = new ClsNameFull();
                                                objClsNameFull.Setvalue(DR1, objClsNameFull);
                                                FunPubWriteOutputStream(objClsNameFull.GetXml(), OutputStreamPooling);
                                            }

                                            foreach (DataRow DR1 in DRARIndividual)
                                            {
                                                Address objClsAddress = new Address();
                                                objClsAddress.Setvalue(DR1, objClsAddress);
                                                FunPubWriteOutputStream(objClsAddress.GetXml(), OutputStreamPooling);
                                            }

                                            foreach (DataRow DR1 in DRARIndividual)
                                            {
                                                ClsNationality objClsNationality = new ClsNationality();
                                                objClsNationality.Setvalue(DR1, objClsNationality);
                                                FunPubWriteOutputStream(objClsNationality.GetXml(), OutputStreamPooling);
                                            }

                                            foreach (DataRow DR1 in DRARIndividual)
                                            {
                                                ClsBirthInfo objClsBirthInfo = new ClsBirthInfo();
                                                objClsBirthInfo.Setvalue(DR1, objClsBirthInfo);
                                                FunPubWriteOutputStream(objClsBirthInfo.GetXml(), OutputStreamPooling);
                                            }

                                            FunPubWriteOutputStream("\t</ftc:Individual>\n", OutputStreamPooling);  //Close the Individual loop
                                        }

                                        //sec Organisation
                                        else if (DRAROrg.Count() > 0)
                                        {
                                            // The organisation branch writes country codes, TINs,
                                            // names and addresses, with no nationality or birth
                                            // info.
                                            FunPubWriteOutputStream("\t<ftc:Organisation>\n", OutputStreamPooling);
                                            foreach (DataRow DR1 in DRAROrg)
                                            {
                                                ClsResCountryCode objClsResidenceCountryCode = new ClsResCountryCode();
                                                objClsResidenceCountryCode.Setvalue(DR1, objClsResidenceCountryCode);

                                                FunPubWriteOutputStream(objClsResidenceCountryCode.GetXml(), OutputStreamPooling);
                                            }
                                            foreach (DataRow DR1 in DRAROrg)
                                            {
                                                ClsTINIssuingCountry objClsTinIssuingCountry = new ClsTINIssuingCountry();
                                                objClsTinIssuingCountry.Setvalue(DR1, objClsTinIssuingCountry);
                                                FunPubWriteOutputStream(objClsTinIssuingCountry.GetXml(), OutputStreamPooling);
                                            }

                                            foreach (DataRow DR1 in DRAROrg)
                                            {
                                                ClsName objClsNameOG = new ClsName();
                                                objClsNameOG.Setvalue(DR1, objClsNameOG);
                                                FunPubWriteOutputStream(objClsNameOG.GetXml(), OutputStreamPooling);
                                            }

                                            foreach (DataRow DR1 in DRAROrg)
                                            {
                                                Address objClsAddress = new Address();
                                                objClsAddress.Setvalue(DR1, objClsAddress);
                                                FunPubWriteOutputStream(objClsAddress.GetXml(), OutputStreamPooling);
                                            }

                                            FunPubWriteOutputStream("\t</ftc:Organisation>\n", OutputStreamPooling);

                                            // The account holder type is written only for
                                            // organisation holders. It comes after Organisation
                                            // closes but still inside AccountHolder, and is read
                                            // from the account row, not the organisation row.
                                            ClsARAccHolderType objARAccHolderType = new ClsARAccHolderType();
                                            objARAccHolderType.Setvalue(DRrgAr, objARAccHolderType);
                                            FunPubWriteOutputStream(objARAccHolderType.GetXml(), OutputStreamPooling);
                                        }
                                        // AccountHolder closes in every case, so the sub-owners
                                        // that follow are siblings of it within AccountReport.
                                        FunPubWriteOutputStream("\t</ftc:AccountHolder>\n", OutputStreamPooling);
                                        #endregion
                                        #region ***Sub***Ind/Org***

                                        ///AR_SubOwner -> Individual n Organisation
                                        DataTable DTReportingGroupSORSrNo = objMapping.get_RepSoSrNo();
                                        // Sub-owner serial numbers for this account come from
                                        // get_RepSoSrNo, filtered by the same three-part key; each
                                        // one yields at most one SubstantialOwner.
                                        String strSrNoRep = "FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'" + " " + " And ReportingGroupARSrNo = '" + strRepArSrNo + "'";
                                        DataRow[] DRRep = DTReportingGroupSORSrNo.Select(strSrNoRep);
                                        foreach (DataRow DReRep in DRRep)
                                        {
                                            // Column 3 holds ReportingGroupSOSrNo, the fourth part
                                            // of the sub-owner key.
                                            string strRepSoSrNo = DReRep[3].ToString();
                                            DataRow[] DRSOReportGroup = DTSOIndividual.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "' And ReportingGroupARSrNo = '" + strRepArSrNo + "' And ReportingGroupSOSrNo = '" + strRepSoSrNo + "'");
                                            DataRow[] DROReportGroup = DTSOOrganisation.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "' And ReportingGroupARSrNo = '" + strRepArSrNo + "' And ReportingGroupSOSrNo = '" + strRepSoSrNo + "'");
                                            // As with holders, individual rows take precedence
                                            // over organisation rows for the same sub-owner
                                            // number, and a number with no rows in either table
                                            // writes nothing.
                                            if (DRSOReportGroup.Count() > 0)
                                            {
                                                FunPubWriteOutputStream("\t<ftc:SubstantialOwner>\n\t<ftc:Individual>\n", OutputStreamPooling);
                                                //first Individual
                                                string strResCountryCode = string.Empty;
                                                string strTinIssuingCountry = string.Empty;
                                                string strNameFull = string.Empty;
                                                string strAddress = string.Empty;
                                                string strNationality = string.Empty;
                                                string strBirthInfo = string.Empty;
                                                // One pass builds a separate string per element
                                                // kind, and the strings are then written in a fixed
                                                // order. With two rows, the output is both residence
                                                // codes, then both TIN elements, and so on, the same
                                                // grouping the holder loops get from one loop per
                                                // kind.
                                                foreach (DataRow DR1 in DRSOReportGroup)
                                                {
                                                    ClsResCountryCode objResCountryCode = new ClsResCountryCode();
                                                    objResCountryCode.Setvalue(DR1, objResCountryCode);
                                                    strResCountryCode += objResCountryCode.GetXml();

                                                    ClsTINIssuingCountry objClsTinIssuingCountry = new ClsTINIssuingCountry();
                                                    objClsTinIssuingCountry.Setvalue(DR1, objClsTinIssuingCountry);
                                                    strTinIssuingCountry += objClsTinIssuingCountry.GetXml();

                                                    ClsNameFull objClsNameFull = new ClsNameFull();
                                                    objClsNameFull.Setvalue(DR1, objClsNameFull);
                                                    strNameFull += objClsNameFull.GetXml();

                                                    Address objClsAddress = new Address();
                                                    objClsAddress.Setvalue(DR1, objClsAddress);
                                                    strAddress += objClsAddress.GetXml();

                                                    ClsNationality objClsNationality = new ClsNationality();
                                                    objClsNationality.Setvalue(DR1, objClsNationality);
                                                    strNationality += objClsNationality.GetXml();

                                                    ClsBirthInfo objClsBirthInfo = new ClsBirthInfo();
                                                    objClsBirthInfo.Setvalue(DR1, objClsBirthInfo);
                                                    strBirthInfo += objClsBirthInfo.GetXml();
                                                }
                                                FunPubWriteOutputStream(strResCountryCode, OutputStreamPooling);
                                                FunPubWriteOutputStream(strTinIssuingCountry, OutputStreamPooling);
                                                FunPubWriteOutputStream(strNameFull, OutputStreamPooling);
                                                FunPubWriteOutputStream(strAddress, OutputStreamPooling);
                                                FunPubWriteOutputStream(strNationality, OutputStreamPooling);
                                                FunPubWriteOutputStream(strBirthInfo, OutputStreamPooling);
                                                FunPubWriteOutputStream("\t</ftc:Individual>\n\t</ftc:SubstantialOwner>\n", OutputStreamPooling);  //Close the Individual loop
                                            }

                                            //sec Organisation
                                            else if (DROReportGroup.Count() > 0)
                                            {
                                                // Organisation sub-owners collect only residence
                                                // codes, TINs, names and addresses, written in that
                                                // order below.
                                                FunPubWriteOutputStream("\t<ftc:SubstantialOwner>\n\t<ftc:Organisation>\n", OutputStreamPooling);
                                                string strResCountryCode = string.Empty;
                                                string strTinIssuingCountry = string.Empty;
                                                string strName = string.Empty;
                                                string strAddress = string.Empty;
                                                foreach (DataRow DR1 in DROReportGroup)
                                                {
                                                    ClsResCountryCode objResCountryCode = new ClsResCountryCode();
                                                    objResCountryCode.Setvalue(DR1, objResCountryCode);
                                                    strResCountryCode += objResCountryCode.GetXml();

                                                    ClsTINIssuingCountry objClsTinIssuingCountry = new ClsTINIssuingCountry();
                                                    objClsTinIssuingCountry.Setvalue(DR1, objClsTinIssuingCountry);
                                                    strTinIssuingCountry += objClsTinIssuingCountry.GetXml();

                                                    ClsName objClsNameOG = new ClsName();
                                                    objClsNameOG.Setvalue(DR1, objClsNameOG);
                                                    strName += objClsNameOG.GetXml();

                                                    Address objClsAddress = new Address();
                                                    objClsAddress.Setvalue(DR1, objClsAddress);
                                                    strAddress += objClsAddress.GetXml();
                                                }
                                                FunPubWriteOutputStream(strResCountryCode, OutputStreamPooling);
                                                FunPubWriteOutputStream(strTinIssuingCountry, OutputStreamPooling);
                                                FunPubWriteOutputStream(strName, OutputStreamPooling);
                                                FunPubWriteOutputStream(strAddress, OutputStreamPooling);

                                                FunPubWriteOutputStream("\t</ftc:Organisation>\n\t</ftc:SubstantialOwner>\n", OutputStreamPooling);
                                            }
                                        }


                                        #endregion

                                        #region Account Balance, AR_Payment CARRef and AdditionalInfo

                                        // After the owners, the writes follow a fixed order: the
                                        // account balance, every payment row with the same key,
                                        // the account reference, then the additional data. All but
                                        // the payments are read from the account row.
                                        ClsAccBal objClsAccBal = new ClsAccBal();
                                        objClsAccBal.Setvalue(DRrgAr, objClsAccBal);
                                        FunPubWriteOutputStream(objClsAccBal.GetXml(), OutputStreamPooling);

                                        #region ARPayment
                                        DataRow[] DRARPay = DTARPayment.Select("FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "' " + " And ReportingGroupARSrNo = '" + strRepArSrNo + "'");


                                        // Each payment row produces its own payment element; an
                                        // account with no payment rows simply gets none.
                                        foreach (DataRow DR2 in DRARPay)
                                        {
                                            AR_Payment objClsARPayment = new AR_Payment();
                                            objClsARPayment.Setvalue(DR2, objClsARPayment);
                                            FunPubWriteOutputStream(objClsARPayment.GetXml(), OutputStreamPooling);
                                        }

                                        #endregion
                                        #region Account Number
                                        ClsAccCARRef objClsAccCARRef = new ClsAccCARRef();
                                        objClsAccCARRef.Setvalue(DRrgAr, objClsAccCARRef);
                                        FunPubWriteOutputStream(objClsAccCARRef.GetXml(), OutputStreamPooling);
                                        #endregion


                                        ClsAdditionalData objClsAddData = new ClsAdditionalData();
                                        objClsAddData.Setvalue(DRrgAr, objClsAddData);
                                        FunPubWriteOutputStream(objClsAddData.GetXml(), OutputStreamPooling);

                                        #endregion
                                        // Closes the AccountReport opened for this account row,
                                        // after all of its parts have been written.
                                        FunPubWriteOutputStream("</ftc:AccountReport>\n", OutputStreamPooling); //Close the Account Report
                                    }  //DRRepgrpAr 

                                }

                                #endregion

                                #region Pooling Report

                                // Pool reports match on serial and group number only, so they
                                // follow all account reports of the group.
                                String strRepCond = "FATCASrNo = '" + strSrNo + @"' And ReportingGroupSrNo = '" + strRepSrNo + "'";
                                DataRow[] DRRepgrpPRsRNo = DTPoolReport.Select(strRepCond);
                                foreach (DataRow DrePRRepgrp in DRRepgrpPRsRNo)
                                {
                                    // Each pool row is wrapped in its own PoolReport element
                                    // around the fragment from PoolReport.GetXml.
                                    FunPubWriteOutputStream("\t<ftc:PoolReport>\n", OutputStreamPooling);

                                    //Calling and generating XML
                                    PoolReport objPoolReport = new PoolReport();
                                    objPoolReport.Setvalue(DrePRRepgrp, objPoolReport);
                                    FunPubWriteOutputStream(objPoolReport.GetXml(), OutputStreamPooling);
                                    FunPubWriteOutputStream("</ftc:PoolReport>\n", OutputStreamPooling);
                                }
                                #endregion
                            }

                            // Closes the group opened at the top of the mapping loop; both the nil
                            // branch and the account branch end here.
                            FunPubWriteOutputStream("</ftc:ReportingGroup>\n", OutputStreamPooling);

                        }
                        // Closes the FATCA element for this FI row after all of its mapping
                        // groups.
                        FunPubWriteOutputStream("</ftc:FATCA>\n", OutputStreamPooling);
                    }

                    // Last write before the stream is disposed; only now is the file a complete
                    // document that the validator and XmlDocument can read.
                    FunPubWriteOutputStream("</ftc:FATCA_OECD>\n", OutputStreamPooling);
                }


                #endregion

                // Progress is reported only after the whole file has been written, so all progress
                // steps come after the writing itself.
                BGWorker.ReportProgress(30, "Schema Files Loaded Successfully");

                new ClsParentMappings().FunPubGetParentMappings(ReportId);

                Dictionary<int, DataTable> dictValues = new Dictionary<int, DataTable>();

                string strTime = string.Empty;
                // dtCureent is the generation time stored in the database record below.
                DateTime dtCureent = DateTime.Now;
                strTime = dtCureent.ToString("dd-MM-yyyy_HH-mm-ss");
                // Final name: strOuputFileName, then day-month-year, an underscore and
                // hour-minute-second in 24-hour form (HH), then .xml, placed in the working
                // folder.
                string outputXMLPath = xmlpath + "/" + FrmGenerateInstance.strOuputFileName + strTime + ".xml";

                BGWorker.ReportProgress(50, "Generating XML File!");

                #region Validate against Schema

                BGWorker.ReportProgress(70, "Validating Against Schema Files !");


                // The schema files are registered first, then the temporary file is checked
                // against them as a whole.
                ClsXsdValidator objValidator = new ClsXsdValidator();

                objValidator.AddSchema(xsdPath);
                objValidator.AddSchema(xsdPath1);
                objValidator.AddSchema(xsdPath2);
                objValidator.AddSchema(xsdPath3);
                objValidator.AddSchema(xsdPath4);


                // On failure, only the progress and the message are shown. The temporary file
                // stays in the working folder and nothing is moved, copied or recorded.
                if (objValidator.IsValid(outputTemp) == false)
                {
                    BGWorker.ReportProgress(100, "Error In Schema Validation !");

                    MessageBox.Show("Error in Schema Validation,kindly check the Error File !!", "Schema Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    BGWorker.ReportProgress(100, "XML File Generated Successfully !");

                    // File.Copy below does not overwrite, so a file of the same name already in
                    // the output folder is removed first.
                    if (File.Exists(OutputFolderPath + "/" + FrmGenerateInstance.strOuputFileName + strTime + ".xml"))
                    {
                        File.Delete(OutputFolderPath + "/" + FrmGenerateInstance.strOuputFileName + strTime + ".xml");
                    }

                    XmlDocument xmlDoc = new XmlDocument();
                    // Loading and saving runs the file through the XML parser once more. This
                    // throws on malformed content and rewrites the file in XmlDocument's own
                    // layout before it is published.
                    xmlDoc.Load(outputTemp);
                    xmlDoc.Save(outputTemp);

                    // File.Move throws when the destination exists, hence the delete.
                    if (File.Exists(outputXMLPath))
                        File.Delete(outputXMLPath);

                    // After the move the temporary file is gone, so the next run starts with
                    // nothing to delete.
                    File.Move(outputTemp, outputXMLPath);
                    // The user's output folder gets a copy; the working-folder file stays as the
                    // one recorded in the database.
                    File.Copy(outputXMLPath, OutputFolderPath + "/" + FrmGenerateInstance.strOuputFileName + strTime + ".xml");

                    // Error reports with the same name and stamp are removed, since a successful
                    // file replaces them.
                    if (File.Exists(xmlpath + "/ErrorFile_" + FrmGenerateInstance.strOuputFileName + strTime + ".html"))
                    {
                        File.Delete(xmlpath + "/ErrorFile_" + FrmGenerateInstance.strOuputFileName + strTime + ".html");
                    }

                    if (File.Exists(xmlpath + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strTime + ".html"))
                    {
                        File.Delete(xmlpath + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strTime + ".html");
                    }

                    ClsAddInstanceInfoInDB objAddInstanceInfoInDB = new ClsAddInstanceInfoInDB();
                    // Database entries for these names are removed before the success row is
                    // added, so a rerun with the same name leaves one record. That record stores
                    // the user, dtCureent, the return name and the working path.
                    objAddInstanceInfoInDB.FunRemoveFileInfo(FrmGenerateInstance.strOuputFileName + strTime + ".xml", "ErrorFile_" + FrmGenerateInstance.strOuputFileName + strTime + ".html", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strTime + ".html");
                    objAddInstanceInfoInDB.FunAddFileInfo(FrmLogin.UserId, dtCureent, FrmGenerateInstance.ReturnName, "Success", FrmGenerateInstance.strOuputFileName + strTime + ".xml", outputXMLPath);

                    MessageBox.Show("XML File Generated Successfully !", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The audit entry is written only on the success path, after the user has
                    // dismissed the message.
                    ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "XML GENERATION", "FATCA IRS", "XML GENERATION", DateTime.Now, "XML Generated successfully");
                }

                #endregion
            }
            catch (Exception eX)
            {
                // The final progress message is sent before the exception goes back to the caller.
                BGWorker.ReportProgress(100, "Error in XML File Generation");
                throw eX;
            }
        }

        /// <summary>
        /// Tells whether the nil sheet clashes with reportable data, mirroring the check inside
        /// FunPubGenerateXml without writing anything. Queries 18, 19, 5, 6, 16, 17 and 7 are the
        /// same ones that load the account, payment, holder, sub-owner and pool tables there.
        /// </summary>
        public bool NillError(string InputFilePath, string ReportId)
        {



            // Every query runs against the workbook again on each call, and a missing query id
            // throws from First.
            IEnumerable<ClsQuery> ObjClsQueryStr = new ClsQuerries(ReportId).FunPubSelectAll();

            /// NilReport
            string strQueryNillReport = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 15).PropPubStrQuery;
            DataTable DTNillReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryNillReport);

            string strQueryAccReport = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 18).PropPubStrQuery;
            DataTable DTAccReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryAccReport);

            string strQueryARPayment = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 19).PropPubStrQuery;
            DataTable DTARPayment = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryARPayment);

            string strQueryARIndividual = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 5).PropPubStrQuery;
            DataTable DTARIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryARIndividual);

            string strQueryAROrganisation = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 6).PropPubStrQuery;
            DataTable DTAROrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryAROrganisation);


            string strQuerySOIndividual = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 16).PropPubStrQuery;
            DataTable DTSOIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQuerySOIndividual);

            string strQuerySOOrganisation = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 17).PropPubStrQuery;
            DataTable DTSOOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQuerySOOrganisation);

            string strQueryPoolReport = ObjClsQueryStr.First(a => a.PropPubIntQueryId == 7).PropPubStrQuery;
            DataTable DTPoolReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, strQueryPoolReport);








            // True only when the nil query has rows and at least one other query does too; an
            // empty nil sheet always gives false, whatever the rest contains.
            if (DTNillReport.Rows.Count > 0 && (DTAccReport.Rows.Count > 0 || DTARPayment.Rows.Count > 0 || DTARIndividual.Rows.Count > 0 || DTAROrganisation.Rows.Count > 0 || DTSOIndividual.Rows.Count > 0 || DTSOOrganisation.Rows.Count > 0 || DTPoolReport.Rows.Count > 0))
            {

                return (true);

            }
            else
            {
                return (false);
            }

        }


        #endregion

        #region Private Functions

        /// <summary>
        /// Writes Generated XML DataStream into the OutputStream
        /// </summary>
        /// <param name="dataForWrite">Generated XML Data</param>
        /// <param name="outputStream">OutputStream</param>
        private static void FunPubWriteOutputStream(string dataForWrite, Stream outputStream)
        {

            // Encoding.UTF8.GetBytes emits no byte-order mark, so fragments can be appended
            // repeatedly without stray marks inside the file, and an empty string writes nothing.
            // The target stream is neither flushed nor closed here; its owner does that.
            using (MemoryStream dataSource = new MemoryStream(Encoding.UTF8.GetBytes(dataForWrite)))
                dataSource.CopyTo(outputStream);

        }

        #endregion
    }
}
