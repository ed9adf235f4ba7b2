/*
 * Builds a CRS report XML file from queries run on an Excel input, checks it against XSD schemas
 * and publishes it. FunPubGenerateXml looks up the report and loads each section into a DataTable
 * through query ids. It then walks the reporting-group mapping rows and streams nested elements
 * into a temporary file through FunPubWriteOutputStream. Each element's text comes from an
 * XML_Classes object filled from one DataRow. The finished temp file is re-parsed, saved and
 * validated; on success it is renamed with a timestamp, copied to the output folder and recorded
 * in the database and audit log, with progress going to the supplied BackgroundWorker.
 */
using CommonClass;
using FATCA_Return.XML_Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace FATCA_Return
{
    /// <summary>
    /// Holds no instance state; every value FunPubGenerateXml needs comes from its parameters,
    /// configuration settings, the database helpers or static fields on the generate form.
    /// </summary>
    public class ClsGenerateXML_CRS
    {
        /// <summary>
        /// Win32 call that returns the thread id that created the window hWnd and writes the owning
        /// process id to lpdwProcessId.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Runs start to finish on the BackgroundWorker's thread and reports 30, 50, 70 and then
        /// 100 as it goes. InputFilePath is the Excel source every query runs against, and
        /// OutputFolderPath only receives a copy of a file that passed validation. XSDFile,
        /// XSLTFile and BGWorker's result are not read; schema paths come from the report record
        /// instead.
        /// </summary>
        public void FunPubGenerateXml(string InputFilePath, string OutputFolderPath, string ReportId, string XSDFile, string XSLTFile, BackgroundWorker BGWorker)
        {
            // Any failure below, such as a missing query id, a bad filter or malformed XML, lands
            // in the catch at the end, which reports 100 and rethrows to the caller.
            try
            {
                // ReportId must be a decimal integer string, otherwise int.Parse throws a
                // FormatException before any file is touched.
                ClsReport ObjReport = new ClsReports().FunPubSelectByReportId(int.Parse(ReportId));
                string ReportName = ObjReport.PropPubStrReportName;
                string strXSDFilePath = "";
                string strXSDFile = "";
                string strXSDFileSecondary = "";

                // Each schema path is plain concatenation of the base directory, the "Path"
                // setting, the report id and a subfolder, so the "Path" setting must end with a
                // separator.
                strXSDFilePath = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "\\FatcaXML_v2.0.xsd";
                // The four Validations paths below are the ones actually handed to the validator
                // later, each ending in a file name stored on the report record.
                strXSDFile = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + ObjReport.PropPubStrXSDFile;
                strXSDFileSecondary = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + ObjReport.PropPubStrXSDFileSecondary;
                string strXSDFileSecondaryOne = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + ObjReport.PropPubStrXSDFileSecondaryOne;
                string strXSDFileSecondaryThree = AppDomain.CurrentDomain.BaseDirectory.ToString() + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReportId + "/Validations/" + ObjReport.PropPubStrXSDFileSecondaryThree;

                //retrive Queries from database
                IEnumerable<ClsQuery> ALLQueries = new ClsQuerries(ReportId).FunPubSelectAll();

                //Message Header
                string HeaderQ = ALLQueries.First(a => a.PropPubIntQueryId == 1).PropPubStrQuery;
                // Each section query runs against the Excel file, and First throws
                // InvalidOperationException if no query with the given id exists for the report,
                // so all seven ids must be configured.
                DataTable DTHeader = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, HeaderQ);
                FATCA_Return.XML_Classes.MessageHeader Header = new FATCA_Return.XML_Classes.MessageHeader();
                // The header object is passed to its own Setvalue_CRS, which fills it from the
                // header table; its GetXml_CRS text is written right after the root element.
                Header.Setvalue_CRS(DTHeader, Header);

                // GeneralInformation
                string GeneralInformationQ = ALLQueries.First(a => a.PropPubIntQueryId == 18).PropPubStrQuery;
                // This table drives the account reports: one AccountReport element is written per
                // matching row, and its account-level values, holder type and balances all come
                // from that row.
                DataTable GeneralInformation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, GeneralInformationQ);

                //AccountBalances
                string PaymentQ = ALLQueries.First(a => a.PropPubIntQueryId == 19).PropPubStrQuery;
                DataTable Payment = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, PaymentQ);

                //Account Holder - Individual
                string AccHolderIndividualQ = ALLQueries.First(a => a.PropPubIntQueryId == 5).PropPubStrQuery;
                DataTable AccHolderIndividual = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, AccHolderIndividualQ);

                //Account Holder - Organisation
                string AccHolderOrganisationQ = ALLQueries.First(a => a.PropPubIntQueryId == 6).PropPubStrQuery;
                DataTable AccHolderOrganisation = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, AccHolderOrganisationQ);

                //PoolReport
                string PoolReportQ = ALLQueries.First(a => a.PropPubIntQueryId == 7).PropPubStrQuery;
                DataTable PoolReport = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, PoolReportQ);

                //Controling Person
                string ControllingPersonQ = ALLQueries.First(a => a.PropPubIntQueryId == 78).PropPubStrQuery;
                // All section tables are read up front, so the loops below only filter in memory
                // with DataTable.Select and never touch the Excel file again.
                DataTable ControllingPerson = new ClsCommon().FunPubDTQueryOnExcel(InputFilePath, ControllingPersonQ);

                // This ReturnFolder is a folder path made from the "XmlDataBasePath" setting and the
                // selected return, not the numeric return id.
                string ReturnFolder = System.Configuration.ConfigurationManager.AppSettings["XmlDataBasePath"] + "/" + FrmGenerateInstance.ReturnID;
                // The temp file lives beside the final file in ReturnFolder. It is deleted first
                // because it is opened in Append mode, which would otherwise add this run's output
                // to a previous run's leftovers.
                string strOutFileName = ReturnFolder + "/" + FrmGenerateInstance.strOuputFileName + @"_Temp.xml";
                if (System.IO.File.Exists(strOutFileName))
                {
                    System.IO.File.Delete(strOutFileName);
                }

                // The declaration and the root element with its two namespace prefixes are built
                // in memory. Everything after that is written straight to the file piece by piece,
                // and the closing root tag is written last.
                StringBuilder StrBuilderTemp = new StringBuilder();
                StrBuilderTemp.Append("<?xml version='1.0' encoding='utf-8'?>" + "\n");
                StrBuilderTemp.Append("<crs:AEOI_Report version='2.0'   xmlns:crs='http://www.ird.gov.hk/AEOI/crs/v2'    xmlns:cfc='http://www.ird.gov.hk/AEOI/aeoitypes/v2'>");
                StrBuilderTemp.Append(Environment.NewLine);
                StrBuilderTemp.Append(Header.GetXml_CRS());

                // FileMode.Append creates the file if it is missing. The using block must close
                // the stream before XDocument.Load reads the same path below.
                using (FileStream outputFile = System.IO.File.Open(strOutFileName, System.IO.FileMode.Append))
                {
                    FunPubWriteOutputStream(StrBuilderTemp.ToString(), outputFile);
                    FrmFetchMapping objmapping = new FrmFetchMapping();
                    FunPubWriteOutputStream("<crs:CrsBody>\n", outputFile);
                    // One ReportingGroup element per mapping row. Column 0 gives the FATCASrNo key
                    // and column 1 the ReportingGroupSrNo key used in every filter inside the
                    // group.
                    foreach (DataRow Dr in objmapping.get_RepSrNo_CRS().Rows)
                    {
                        FunPubWriteOutputStream(" <crs:ReportingGroup>\n", outputFile);
                        string FatcaSrNo = Dr[0].ToString();
                        string ReportGrpSrNo = Dr[1].ToString();
                        // With no general-information rows, a group still gets its ReportingGroup
                        // element and any pool reports, but no account reports.
                        if (GeneralInformation.Rows.Count > 0)
                        {
                            // The account-report mapping is fetched again for every reporting
                            // group, and only its rows for the current two keys are used; column 2
                            // supplies the ReportingGroupARSrNo key.
                            DataTable RepARSrNo = objmapping.get_RepARSrNo_CRS();
                            string strReportSrNoCondA = "FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "'";

                            foreach (DataRow ReportARSrNo in RepARSrNo.Select(strReportSrNoCondA))
                            {
                                var ReportARSrNoVal = ReportARSrNo[2].ToString();
                                string strConditionGeneralInformation = "FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "' And ReportingGroupARSrNo = '" + ReportARSrNoVal + "'";
                                // Filters are DataTable.Select expressions comparing the three key
                                // columns as quoted strings, so each column must exist in the
                                // table with those exact names.
                                foreach (DataRow drGeneralInformation in GeneralInformation.Select(strConditionGeneralInformation))
                                {
                                    // The account-level elements from the general-information row
                                    // come directly after the opening AccountReport tag and before
                                    // AccountHolder.
                                    FunPubWriteOutputStream("<crs:AccountReport>\n", outputFile);
                                    AR_AccountHolder ARAccHolder = new XML_Classes.AR_AccountHolder();
                                    ARAccHolder.Setvalue_CRS(drGeneralInformation, ARAccHolder);
                                    FunPubWriteOutputStream(ARAccHolder.GetXml_CRS(), outputFile);
                                    FunPubWriteOutputStream("	<crs:AccountHolder>\n", outputFile);
                                    // Individual and organisation rows are matched on the same
                                    // three keys. If both match, both blocks are written inside
                                    // one AccountHolder. If neither matches, AccountHolder is
                                    // written empty.
                                    DataRow[] foundRows = AccHolderIndividual.Select("FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "' And ReportingGroupARSrNo = '" + ReportARSrNoVal + "'");
                                    DataRow[] ARAccRows = AccHolderOrganisation.Select("FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "' And ReportingGroupARSrNo = '" + ReportARSrNoVal + "'");
                                    if (foundRows.Count() > 0)
                                    {
                                        FunPubWriteOutputStream("	<crs:Individual>\n", outputFile);
                                        // Each child element gets its own pass over the rows, so
                                        // output is grouped by element type rather than by row.
                                        // With two rows the order is ResCountryCode,
                                        // ResCountryCode, TIN, TIN, name, name, address, address,
                                        // birth info, birth info, matching the sequence the schema
                                        // expects.
                                        foreach (DataRow currentRow in foundRows)
                                        {
                                            ClsResCountryCode ResCountryCode = new ClsResCountryCode();
                                            ResCountryCode.Setvalue(currentRow, ResCountryCode);
                                            FunPubWriteOutputStream(ResCountryCode.GetXml_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in foundRows)
                                        {
                                            ClsTINIssuingCountry TINIssuingCountry = new ClsTINIssuingCountry();
                                            TINIssuingCountry.Setvalue(currentRow, TINIssuingCountry);
                                            // Individuals use the Setvalue and
                                            // GetXml_Individual_CRS pair, while organisations
                                            // below use the _Organisation_CRS pair on the same
                                            // class.
                                            FunPubWriteOutputStream(TINIssuingCountry.GetXml_Individual_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in foundRows)
                                        {
                                            ClsNameFull NameFull = new ClsNameFull();
                                            NameFull.Setvalue_CRS(currentRow, NameFull);
                                            FunPubWriteOutputStream(NameFull.GetXml_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in foundRows)
                                        {
                                            Address Address = new Address();
                                            Address.Setvalue(currentRow, Address);
                                            FunPubWriteOutputStream(Address.GetXml_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in foundRows)
                                        {
                                            ClsBirthInfo BirthInfo = new ClsBirthInfo();
                                            BirthInfo.Setvalue(currentRow, BirthInfo);
                                            FunPubWriteOutputStream(BirthInfo.GetXml_CRS(), outputFile);
                                        }
                                        FunPubWriteOutputStream("	</crs:Individual>\n", outputFile);
                                    }
                                    if (ARAccRows.Count() > 0)
                                    {
                                        FunPubWriteOutputStream("	<crs:Organisation>\n", outputFile);
                                        foreach (DataRow currentRow in ARAccRows)
                                        {
                                            ClsResCountryCode ResCountryCode = new ClsResCountryCode();
                                            ResCountryCode.Setvalue(currentRow, ResCountryCode);
                                            FunPubWriteOutputStream(ResCountryCode.GetXml_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in ARAccRows)
                                        {
                                            ClsTINIssuingCountry TINIssuingCountry = new ClsTINIssuingCountry();
                                            TINIssuingCountry.Setvalue_Organisation_CRS(currentRow, TINIssuingCountry);
                                            FunPubWriteOutputStream(TINIssuingCountry.GetXml_Organisation_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in ARAccRows)
                                        {
                                            ClsName Name = new ClsName();
                                            Name.Setvalue(currentRow, Name);
                                            FunPubWriteOutputStream(Name.GetXml_CRS(), outputFile);
                                        }
                                        foreach (DataRow currentRow in ARAccRows)
                                        {
                                            Address Address = new Address();
                                            Address.Setvalue(currentRow, Address);
                                            FunPubWriteOutputStream(Address.GetXml_CRS(), outputFile);
                                        }
                                        FunPubWriteOutputStream("	</crs:Organisation>\n", outputFile);
                                        // The account holder type is taken from the
                                        // general-information row, not an organisation row, and is
                                        // written once, after the closing Organisation tag and
                                        // still inside AccountHolder. It is written only when
                                        // organisation rows exist.
                                        ClsARAccHolderType ARAccHolderType = new ClsARAccHolderType();
                                        ARAccHolderType.Setvalue(drGeneralInformation, ARAccHolderType);
                                        FunPubWriteOutputStream(ARAccHolderType.GetXml_CRS_Organisational(), outputFile);
                                    }
                                    FunPubWriteOutputStream("	</crs:AccountHolder>\n", outputFile);
                                    // The controlling-person mapping is fetched once per account
                                    // report. Column 3 of each matching row supplies the
                                    // ReportingGroupCTRLSrNo key, and each key yields at most one
                                    // ControllingPerson element.
                                    DataTable CtrlNo = objmapping.get_RepCtrlNO();
                                    string strReportSrNoCondControll = "FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "'" + "  And ReportingGroupARSrNo = '" + ReportARSrNoVal + "'";
                                    foreach (DataRow RepCtrlNO in CtrlNo.Select(strReportSrNoCondControll))
                                    {
                                        var RepCtrlNOVal = RepCtrlNO[3].ToString();
                                        // Controlling-person rows are read from the table filled
                                        // by query 78.
                                        DataRow[] foundRowsControllingPerson = ControllingPerson.Select("FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "' And ReportingGroupARSrNo = '" + ReportARSrNoVal + "' And ReportingGroupCTRLSrNo = '" + RepCtrlNOVal + "'");
                                        // A control number with no matching controlling-person
                                        // rows writes nothing at all for that number.
                                        if (foundRowsControllingPerson.Count() > 0)
                                        {
                                            FunPubWriteOutputStream("	<crs:ControllingPerson>\n", outputFile);

                                            FunPubWriteOutputStream("	<crs:Individual>\n", outputFile);
                                            // Same element-by-element passes as for account
                                            // holders, so several rows under one control number
                                            // all land inside a single Individual element.
                                            foreach (DataRow currentRow in foundRowsControllingPerson)
                                            {
                                                ClsResCountryCode ResCountryCode = new ClsResCountryCode();
                                                ResCountryCode.Setvalue(currentRow, ResCountryCode);
                                                FunPubWriteOutputStream(ResCountryCode.GetXml_CRS(), outputFile);
                                            }
                                            foreach (DataRow currentRow in foundRowsControllingPerson)
                                            {
                                                ClsTINIssuingCountry TINIssuingCountry = new ClsTINIssuingCountry();
                                                TINIssuingCountry.Setvalue(currentRow, TINIssuingCountry);
                                                FunPubWriteOutputStream(TINIssuingCountry.GetXml_ControllingPerson(), outputFile);
                                            }
                                            foreach (DataRow currentRow in foundRowsControllingPerson)
                                            {
                                                ClsNameFull NameFull = new ClsNameFull();
                                                NameFull.Setvalue_CRS(currentRow, NameFull);
                                                FunPubWriteOutputStream(NameFull.GetXml_CRS(), outputFile);
                                            }
                                            foreach (DataRow currentRow in foundRowsControllingPerson)
                                            {
                                                Address Address = new Address();
                                                Address.Setvalue(currentRow, Address);
                                                FunPubWriteOutputStream(Address.GetXml_CRS(), outputFile);
                                            }

                                            foreach (DataRow currentRow in foundRowsControllingPerson)
                                            {
                                                ClsBirthInfo BirthInfo = new ClsBirthInfo();
                                                BirthInfo.Setvalue(currentRow, BirthInfo);
                                                FunPubWriteOutputStream(BirthInfo.GetXml_CRS(), outputFile);
                                            }
                                            FunPubWriteOutputStream("	</crs:Individual>\n", outputFile);
                                            // The break limits this to one write, and the values
                                            // come from drGeneralInformation rather than
                                            // currentRow. Each ControllingPerson therefore gets
                                            // exactly one type element, taken from the account's
                                            // general-information row, placed after the closing
                                            // Individual tag.
                                            foreach (DataRow currentRow in foundRowsControllingPerson)
                                            {
                                                ClsARAccHolderType ARAccHolderType = new ClsARAccHolderType();
                                                ARAccHolderType.Setvalue_CRS(drGeneralInformation, ARAccHolderType);
                                                FunPubWriteOutputStream(ARAccHolderType.GetXml_CRS(), outputFile);
                                                break;
                                            }
                                            FunPubWriteOutputStream("	</crs:ControllingPerson>\n", outputFile);
                                        }
                                    }
                                    string strReportSrNoCondAcc = "FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "'" + "  And ReportingGroupARSrNo = '" + ReportARSrNoVal + "'";
                                    // Balances are filled from the general-information row, so
                                    // every account report has exactly one balance element, after
                                    // any controlling persons and before payments.
                                    ClsAccBal AccBalances = new ClsAccBal();
                                    AccBalances.Setvalue(drGeneralInformation, AccBalances);
                                    FunPubWriteOutputStream(AccBalances.GetXml_CRS(), outputFile);

                                    string strConditionPay = "FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "'" + "  And ReportingGroupARSrNo = '" + ReportARSrNoVal + "'";
                                    // Zero or more payment elements follow the balance, one per
                                    // payment row matching the three account keys.
                                    foreach (DataRow drPayment in Payment.Select(strConditionPay))
                                    {
                                        AR_Payment ARPayment = new AR_Payment();
                                        ARPayment.Setvalue_CRS(drPayment, ARPayment);
                                        FunPubWriteOutputStream(ARPayment.GetXml_CRS(), outputFile);
                                    }

                                    ClsAccCARRef AccCARRef = new ClsAccCARRef();
                                    // Closing tag for the AccountReport opened at the top of this
                                    // general-information row's loop.
                                    FunPubWriteOutputStream("</crs:AccountReport>\n", outputFile);
                                }
                            }
                        }

                        //  pool report
                        // Pool reports are matched on the group keys alone, so every one of them
                        // follows all of the group's account reports. They come from the table
                        // filled by query 7.
                        string strReportSrNoCondPool = "FATCASrNo = '" + FatcaSrNo + "' And ReportingGroupSrNo = '" + ReportGrpSrNo + "'";
                        foreach (DataRow drPoolReport in PoolReport.Select(strReportSrNoCondPool))
                        {

                            // Each matching pool row becomes its own PoolReport element.
                            FunPubWriteOutputStream("	<crs:PoolReport>\n", outputFile);
                            FATCA_Return.XML_Classes.PoolReport Poolreport = new FATCA_Return.XML_Classes.PoolReport();
                            Poolreport.Setvalue(drPoolReport, Poolreport);
                            FunPubWriteOutputStream(Poolreport.GetXml_CRS(), outputFile);

                            FunPubWriteOutputStream("</crs:PoolReport>\n", outputFile);

                        }
                        // Closes the group opened at the top of the mapping-row loop, after its
                        // account reports and pool reports.
                        FunPubWriteOutputStream("</crs:ReportingGroup>\n", outputFile);
                    }
                    FunPubWriteOutputStream("</crs:CrsBody>\n", outputFile);
                    FunPubWriteOutputStream("</crs:AEOI_Report>\n", outputFile);

                }
                // Loading throws if the streamed text is not well-formed, which makes this the
                // first structural check on the writer above. XDocument.ToString gives the
                // document without its declaration.
                XDocument loaded = XDocument.Load(strOutFileName);
                // HtmlEncode followed by HtmlDecode on the next call gives back the same text, so
                // the net effect is that the file is parsed by XDocument, re-serialized, and
                // parsed again by XmlDocument.
                string parsedText = System.Net.WebUtility.HtmlEncode(Convert.ToString(loaded));

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(System.Net.WebUtility.HtmlDecode(parsedText));

                if (File.Exists(strOutFileName))
                {
                    // The temp file is removed before saving so the XmlDocument's re-serialized
                    // form replaces the streamed text at the same path.
                    File.Delete(strOutFileName);
                }
                xmlDoc.Save(strOutFileName);
                BGWorker.ReportProgress(30, "Schema Files Loaded Successfully");

                //get parent mappings
                new ClsParentMappings().FunPubGetParentMappings(ReportId);

                Dictionary<int, DataTable> dictParentChild = new Dictionary<int, DataTable>();

                // This DateTime goes to the database record on success.
                DateTime TimeStamp = DateTime.Now;
                // Day-month-year_hour-minute-second on the 24-hour clock. This string names the
                // files, while TimeStamp, from a separate clock read, is what goes to the
                // database.
                String myTimestamp = DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");

                // Final file name: the return's output name followed directly by the timestamp,
                // with no separator, plus .xml, placed in ReturnFolder.
                string _OutputFileName = ReturnFolder + "/" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".xml";

                // Both messages are reported back to back; no work happens between 50 and 70.
                BGWorker.ReportProgress(50, "Generating XML File!");
                BGWorker.ReportProgress(70, "Validating Against Schema Files !");
                // Only these four schema files are added. IsValid checks the temp file, which is
                // still named with _Temp at this point.
                ClsXsdValidator obJClsXsdValidator = new ClsXsdValidator();
                obJClsXsdValidator.AddSchema(strXSDFile);
                obJClsXsdValidator.AddSchema(strXSDFileSecondary);
                obJClsXsdValidator.AddSchema(strXSDFileSecondaryOne);
                obJClsXsdValidator.AddSchema(strXSDFileSecondaryThree);
                bool RetVal = obJClsXsdValidator.IsValid(strOutFileName);
                // On failure, the temp file stays in ReturnFolder under its _Temp name and nothing
                // is copied, recorded or audited; the next run deletes it before writing.
                if (!RetVal)
                {
                    BGWorker.ReportProgress(100, "Error In Schema Validation !");
                    MessageBox.Show("Error in Schema Validation,kindly check the Error File !!", "Schema Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    BGWorker.ReportProgress(100, "XML File Generated Successfully !");
                    // A file with the same timestamped name in the output folder is removed first,
                    // because File.Copy without the overwrite flag throws IOException when the
                    // destination exists.
                    if (File.Exists(OutputFolderPath + "/" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".xml"))
                    {
                        File.Delete(OutputFolderPath + "/" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".xml");
                    }
                    // Loads and saves the validated file once more at its temp path before it is
                    // renamed.
                    XmlDocument xml = new XmlDocument();
                    xml.Load(strOutFileName);
                    xml.Save(strOutFileName);
                    // File.Move throws if the destination exists, hence the delete. After the
                    // move, the temp path no longer exists.
                    if (File.Exists(_OutputFileName)) File.Delete(_OutputFileName);
                    File.Move(strOutFileName, _OutputFileName);
                    // The copy in OutputFolderPath has the same timestamped name, while the
                    // database record points at the ReturnFolder file.
                    File.Copy(_OutputFileName, OutputFolderPath + "/" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".xml");

                    //check and delete the error html
                    if (File.Exists(ReturnFolder + "/ErrorFile_" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".html"))
                    {
                        File.Delete(ReturnFolder + "/ErrorFile_" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".html");
                    }

                    if (File.Exists(ReturnFolder + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".html"))
                    {
                        File.Delete(ReturnFolder + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".html");
                    }

                    ClsAddInstanceInfoInDB objClsAddInstanceInfoInDB = new ClsAddInstanceInfoInDB();
                    // Database entries for the new file name and both error-file names are removed
                    // before the success row is added, so the name ends up with one success entry.
                    objClsAddInstanceInfoInDB.FunRemoveFileInfo(FrmGenerateInstance.strOuputFileName + myTimestamp + ".xml", "ErrorFile_" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".html", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + myTimestamp + ".html");
                    // Records the user, the TimeStamp taken before validation, the return name,
                    // the status, the bare file name and the full ReturnFolder path.
                    objClsAddInstanceInfoInDB.FunAddFileInfo(FrmLogin.UserId, TimeStamp, FrmGenerateInstance.ReturnName, "Success", FrmGenerateInstance.strOuputFileName + myTimestamp + ".xml", _OutputFileName);
                    MessageBox.Show("XML File Generated Successfully !", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ClsAuditLog.Insert_Audit_Activity(FrmLogin.LoginUserID, "XML GENERATION", "FATCA CRS", "XML GENERATION", System.DateTime.Now, "XML Generated successfully");
                }
            }
            catch (Exception ex)
            {
                // Progress is set to 100 so the worker's listener sees the end state before the
                // exception goes back to the caller. Any temp file already written is left in
                // place.
                BGWorker.ReportProgress(100, "Error in XML File Generation");
                throw ex;
            }
        }

        /// <summary>
        /// Builds a copy of xmlStr that keeps only characters with codes 32 to 126 or 257 to 8225
        /// and drops everything else. For example, "a\tb" becomes "ab" because tab is 9, and "é"
        /// (233) and code 256 are dropped as well. An empty input returns an empty string.
        /// </summary>
        public static string ReplaceJunkCharactersByASCII(string xmlStr)
        {
            char[] arrNewChar = xmlStr.ToCharArray();

            string encodedString = String.Empty;
            string one = string.Empty;
            foreach (char c in arrNewChar)
            {
                int i = c;
                if ((i >= 32 && i <= 126) || (i > 256 && i < 8226))
                {
                    encodedString += c;
                }
                else
                {
                    // encodedString only ever receives allowed characters, so this Replace finds
                    // nothing to remove; the rejected character is dropped by not being appended.
                    encodedString = encodedString.Replace(c.ToString(), "");
                }
            }
            return encodedString;
        }

        /// <summary>
        /// Text is turned into UTF-8 bytes, as the declaration says. The bytes are added at the
        /// stream's current position, which in Append mode is always its end.
        /// </summary>
        private static void FunPubWriteOutputStream(string dataForWrite, System.IO.FileStream outputStream)
        {
            // Encoding.UTF8.GetBytes adds no byte-order mark, so the bytes start with the text
            // itself. Nothing is flushed here; the bytes reach disk when the caller's FileStream
            // is flushed or disposed.
            using (MemoryStream mStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(dataForWrite)))
            {
                mStream.CopyTo(outputStream);
            }
        }
    }


}
