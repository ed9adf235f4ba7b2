/*
 * Tests the XML return generator end to end against MySQL. Each test draws a unique mark and
 * inserts FATCA or CRS rows whose FATCASrNo equals the mark; the header row's MessageRefId is the
 * mark too. It then runs FrmGenerateInstance with the mark as output file name into a fresh temp
 * folder and parses the single file written there. History finds TBL_HISTORY rows by the mark in
 * OUTPUT_FILE. Unload, called in each finally block, deletes the header, history and detail rows
 * for the mark and removes the folder, so a failing assertion still cleans up. Return id 1001 is
 * used with FATCA data and 1002 with CRS data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace FATCA_Return.Tests
{
    // Generates the returns through FrmGenerateInstance from rows that each test loads into the
    // reporting tables under its own serial number (FATCASrNo) and removes again.
    public class GenerateInstanceTests
    {
        /// <summary>
        /// XML namespaces of the generated returns: ftc for FATCA elements, sfa for the shared
        /// FATCA types such as names and Contact, crs for CRS elements.
        /// </summary>
        static readonly XNamespace ftc = "urn:oecd:ties:fatca:v2", sfa = "urn:oecd:ties:stffatcatypes:v2", crs = "http://www.ird.gov.hk/AEOI/crs/v2";
        /// <summary>
        /// Detail tables, all deleted by FATCASrNo in Unload; the header table is passed separately
        /// because it is keyed on MessageRefId.
        /// </summary>
        static readonly string[] FatcaTables = { "FATCA_REPORTING_FI", "FATCA_REPORTING_FI_DTL", "FATCA_ACCOUNT_REPORT", "FATCA_AR_PAYMENT", "FATCA_AR_INDIVIDUAL", "FATCA_AR_ORGANISATION", "FATCA_SO_INDIVIDUAL" };
        static readonly string[] CrsTables = { "CRS_ACCOUNT_REPORT", "CRS_AR_PAYMENT", "CRS_AR_INDIVIDUAL", "CRS_AR_ORGANISATION", "CRS_CONTROLLING_PERSON", "CRS_POOL_REPORT" };

        /// <summary>
        /// Runs once before the first test of the class.
        /// TheThirdSecondarySchemaOfTheReportIsChecked appends a relative path straight onto
        /// BaseDirectory.
        /// </summary>
        static GenerateInstanceTests()
        {
            TestUtil.EndBaseDirectoryWithSeparator();
        }

        [Fact]
        public void FatcaReturnIsGeneratedValidatedCopiedAndRecorded()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                LoadFatca(strMark, "1500.50");
                // The list holds every box shown, so a single success text also means no error box
                // appeared.
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1001", strOut, strMark));

                string strFile = Directory.GetFiles(strOut).Single();
                // The file can also hold reports of other serial numbers in the tables, so only
                // reports whose AccountNumber starts with the mark are checked, in document order.
                XElement[] xReports = XDocument.Load(strFile).Root.Descendants(ftc + "AccountReport").Where(x => x.Element(ftc + "AccountNumber").Value.StartsWith(strMark)).ToArray();
                Assert.Equal(new[] { strMark + "-ACC1", strMark + "-ACC2" }, xReports.Select(x => x.Element(ftc + "AccountNumber").Value));
                Assert.Equal(strMark + "-Holder", xReports[0].Element(ftc + "AccountHolder").Element(ftc + "Individual").Element(sfa + "Name").Element(sfa + "LastName").Value);
                Assert.Equal(strMark + "-Org", xReports[1].Element(ftc + "AccountHolder").Element(ftc + "Organisation").Element(sfa + "Name").Value);
                // AcctHolderType, set only on the second account row, appears under that account's
                // AccountHolder next to the organisation.
                Assert.Equal("FATCA101", xReports[1].Element(ftc + "AccountHolder").Element(ftc + "AcctHolderType").Value);
                Assert.Equal(strMark + "-Owner", xReports[1].Element(ftc + "SubstantialOwner").Descendants(sfa + "LastName").Single().Value);
                // Amounts keep their stored text: 1500.50 keeps two decimals and 98000 gets none
                // added.
                Assert.Equal(new[] { "1500.50", "98000" }, xReports.Select(x => x.Element(ftc + "AccountBalance").Value));
                Assert.Equal(new[] { "120.25", "800" }, xReports.Select(x => x.Element(ftc + "Payment").Element(ftc + "PaymentAmnt").Value));

                // The copy, the stored file and the record carry one name.
                DataRow drHistory = History(strMark).Single();
                Assert.Equal("Success", drHistory["STATUS"]);
                Assert.Equal(Path.GetFileName(strFile), drHistory["OUTPUT_FILE"]);
                // File_Path names a stored copy of the return that must exist on disk.
                Assert.True(File.Exists(drHistory["File_Path"].ToString()));

                // The generated return renders through FrmRendering's renderer.
                Assert.Contains(strMark + "-ACC2", RenderedAccountNumbers(new ClsRenderingIRS().XmlToExcelRendering, strFile, 9));
            }
            finally
            {
                Unload("FATCA_MESSAGE_HEADER", FatcaTables, strMark, strOut);
            }
        }

        [Fact]
        public void EachReportingFiHoldsOnlyItsOwnReportingGroups()
        {
            string strMark = Mark(), strOut = OutFolder(), strMark2 = strMark + "B";
            try
            {
                LoadFatca(strMark, "1500.50");
                // A second reporting FI under mark + "B" with one account; it has no header row of
                // its own but is expected in the same file.
                Insert("FATCA_REPORTING_FI", "FATCASrNo FilerCategory DocTypeIndic DocRefId", strMark2, "FATCA601", "FATCA1", strMark2 + "-FI");
                Insert("FATCA_REPORTING_FI_DTL", "FATCASrNo ResCountryCode TIN TINIssuingCountry Name CountryCode Street City", strMark2, "IN", "AAAPL1234D", "IN", "Second Bank Ltd", "IN", "Hill Road", "Pune");
                Insert("FATCA_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber AccountBalance AccountBalanceCurrCode", strMark2, "1", "1", "FATCA1", strMark2 + "-AR1", strMark2 + "-ACC1", "300", "USD");
                Insert("FATCA_AR_INDIVIDUAL", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City", strMark2, "1", "1", "US", "123456780", "US", "Max", strMark2 + "-Holder", "US", "Austin");
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1001", strOut, strMark));

                XElement xRoot = XDocument.Load(Directory.GetFiles(strOut).Single()).Root;
                // Picks the FATCA element whose first DocRefId is s + "-FI" and lists its account
                // numbers. Single fails if the two FIs end up in one element or in none.
                Func<string, IEnumerable<string>> accounts = s => xRoot.Elements(ftc + "FATCA").Single(x => x.Descendants(ftc + "DocRefId").First().Value == s + "-FI").Descendants(ftc + "AccountNumber").Select(x => x.Value);
                Assert.Equal(new[] { strMark + "-ACC1", strMark + "-ACC2" }, accounts(strMark));
                Assert.Equal(new[] { strMark2 + "-ACC1" }, accounts(strMark2));
            }
            finally
            {
                // Unload deletes only strMark's rows, so the second FI's rows are removed first by
                // their own serial number.
                Array.ForEach(FatcaTables, t => Execute("DELETE FROM " + t + " WHERE FATCASrNo = @p0", strMark2));
                Unload("FATCA_MESSAGE_HEADER", FatcaTables, strMark, strOut);
            }
        }

        [Fact]
        public void CrsReturnWithTwoReportingGroupsAndAPoolReportIsGeneratedValidatedAndRecorded()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                Insert("CRS_MESSAGE_HEADER", "AeoiId FIName MessageRefId MessageTypeIndic ReturnYear Timestamp", "AEOI1234", "Test Bank Ltd", strMark, "CRS701", "2023", "2024-03-01T10:00:00");
                Insert("CRS_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber AccountBalance AccountBalanceCurrCode", strMark, "1", "1", "OECD1", strMark + "-AR1", strMark + "-ACC1", "2500.00", "HKD");
                // The second account sits in reporting group 2 and carries holder and
                // controlling-person types, pairing it with the organisation and controlling
                // person below.
                Insert("CRS_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber AccountBalance AccountBalanceCurrCode AcctHolderType CtrlgPersonType", strMark, "2", "1", "OECD1", strMark + "-AR2", strMark + "-ACC2", "77000", "HKD", "CRS101", "CRS801");
                Insert("CRS_AR_INDIVIDUAL", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City BirthDate", strMark, "1", "1", "GB", "GB123", "GB", "Amy", strMark + "-Holder", "GB", "London", "1975-01-02");
                Insert("CRS_AR_ORGANISATION", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode ID_NO INIssuingCountry INTYPE NameType Name CountryCode City", strMark, "2", "1", "HK", "12345678", "HK", "BRN", "OECD207", strMark + "-Org", "HK", "Kowloon");
                Insert("CRS_CONTROLLING_PERSON", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ReportingGroupCTRLSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City BirthDate", strMark, "2", "1", "1", "HK", "A1234567", "HK", "Ben", strMark + "-Person", "HK", "Central", "1970-07-07");
                Insert("CRS_AR_PAYMENT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo PaymentType PaymentAmount PaymentCurrCode", strMark, "1", "1", "CRS501", "50.00", "HKD");
                Insert("CRS_AR_PAYMENT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo PaymentType PaymentAmount PaymentCurrCode", strMark, "2", "1", "CRS502", "900", "HKD");
                // A pool report for group 1 only, expected inside the first account's
                // ReportingGroup.
                Insert("CRS_POOL_REPORT", "FATCASrNo ReportingGroupSrNo DocTypeIndic DocRefId AccountCount AccountPoolReportType PoolBalance currCode", strMark, "1", "OECD1", strMark + "-PR1", "3", "CRS102", "450", "HKD");

                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1002", strOut, strMark));

                string strFile = Directory.GetFiles(strOut).Single();
                XElement[] xReports = XDocument.Load(strFile).Root.Element(crs + "CrsBody").Elements(crs + "ReportingGroup").Elements(crs + "AccountReport").Where(x => x.Element(crs + "AccountNumber").Value.StartsWith(strMark)).ToArray();
                Assert.Equal(new[] { strMark + "-ACC1", strMark + "-ACC2" }, xReports.Select(x => x.Element(crs + "AccountNumber").Value));
                // Different parents show that each ReportingGroupSrNo gets its own ReportingGroup
                // element.
                Assert.NotEqual(xReports[0].Parent, xReports[1].Parent);
                Assert.Equal(strMark + "-Holder", xReports[0].Element(crs + "AccountHolder").Element(crs + "Individual").Element(crs + "Name").Element(crs + "LastName").Value);
                Assert.Equal(strMark + "-Org", xReports[1].Element(crs + "AccountHolder").Element(crs + "Organisation").Element(crs + "Name").Value);
                Assert.Equal(strMark + "-Person", xReports[1].Element(crs + "ControllingPerson").Descendants(crs + "LastName").Single().Value);
                Assert.Equal("CRS801", xReports[1].Element(crs + "ControllingPerson").Element(crs + "CtrlgPersonType").Value);
                Assert.Equal(new[] { "50.00", "900" }, xReports.Select(x => x.Element(crs + "Payment").Element(crs + "PaymentAmnt").Value));
                Assert.Equal("3", xReports[0].Parent.Element(crs + "PoolReport").Element(crs + "AccountCount").Value);

                DataRow drHistory = History(strMark).Single();
                Assert.Equal("Success", drHistory["STATUS"]);
                Assert.Equal(Path.GetFileName(strFile), drHistory["OUTPUT_FILE"]);
                // The CRS rendering reads account numbers from column index 11, the FATCA one
                // above from 9.
                Assert.Contains(strMark + "-ACC2", RenderedAccountNumbers(new ClsRenderingCRS().XmlToExcelRendering, strFile, 11));
            }
            finally
            {
                Unload("CRS_MESSAGE_HEADER", CrsTables, strMark, strOut);
            }
        }

        [Fact]
        public void CrsReturnKeepsAccentedNamesAndAddresses()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                Insert("CRS_MESSAGE_HEADER", "AeoiId FIName MessageRefId MessageTypeIndic ReturnYear Timestamp", "AEOI1234", "Test Bank Ltd", strMark, "CRS701", "2023", "2024-03-01T10:00:00");
                Insert("CRS_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber AccountBalance AccountBalanceCurrCode", strMark, "1", "1", "OECD1", strMark + "-AR1", strMark + "-ACC1", "2500.00", "HKD");
                Insert("CRS_AR_INDIVIDUAL", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City BirthDate", strMark, "1", "1", "DE", "DE123", "DE", "José", strMark + "-Müller", "DE", "Köln", "1975-01-02");
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1002", strOut, strMark));

                XElement xIndividual = XDocument.Load(Directory.GetFiles(strOut).Single()).Root.Descendants(crs + "Individual").Single(x => x.Descendants(crs + "LastName").Single().Value.StartsWith(strMark));
                Assert.Equal(new[] { "José", strMark + "-Müller" }, new[] { "FirstName", "LastName" }.Select(s => xIndividual.Descendants(crs + s).Single().Value));
                // City sits in the aeoitypes namespace, not in crs like the names.
                Assert.Equal("Köln", xIndividual.Descendants((XNamespace)"http://www.ird.gov.hk/AEOI/aeoitypes/v2" + "City").Single().Value);
            }
            finally
            {
                Unload("CRS_MESSAGE_HEADER", CrsTables, strMark, strOut);
            }
        }

        [Fact]
        public void DataBreakingTheSchemaGivesTheErrorFilesAndFailedRecords()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                // An empty AccountBalance on the first account makes the return fail schema
                // validation.
                LoadFatca(strMark, "");
                Assert.Equal(new[] { "Error in Schema Validation,kindly check the Error File !!" }, Generate("1001", strOut, strMark));

                // Both error files share the prefix and differ only in extension, so sorting puts
                // .csv first and strFiles[1] is the HTML file.
                string[] strFiles = Directory.GetFiles(strOut).Select(Path.GetFileName).OrderBy(s => s).ToArray();
                Assert.Equal(2, strFiles.Length);
                Assert.All(strFiles, s => Assert.StartsWith("SchemaError(s)_" + strMark, s));
                Assert.Equal(new[] { ".csv", ".html" }, strFiles.Select(Path.GetExtension));
                Assert.Contains("AccountBalance", File.ReadAllText(Path.Combine(strOut, strFiles[1])));
                // Both error files are recorded in TBL_HISTORY with status Failed under the same
                // names.
                Assert.Equal(strFiles, History(strMark).Where(dr => dr["STATUS"].ToString() == "Failed").Select(dr => dr["OUTPUT_FILE"].ToString()).OrderBy(s => s));
            }
            finally
            {
                Unload("FATCA_MESSAGE_HEADER", FatcaTables, strMark, strOut);
            }
        }

        [Fact]
        public void FatcaReturnKeepsAnAmpersandInTheContactAndTheNames()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                LoadFatca(strMark, "1500.50");
                // MessageRefId is the mark, so only this test's header row changes.
                Execute("UPDATE FATCA_MESSAGE_HEADER SET Contact = 'Smith & Sons' WHERE MessageRefId = @p0", strMark);
                Execute("UPDATE FATCA_AR_INDIVIDUAL SET LastName = CONCAT(LastName, ' & Co') WHERE FATCASrNo = @p0", strMark);
                Execute("UPDATE FATCA_AR_ORGANISATION SET Name = CONCAT(Name, ' & Sons') WHERE FATCASrNo = @p0", strMark);
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1001", strOut, strMark));

                XElement xRoot = XDocument.Load(Directory.GetFiles(strOut).Single()).Root;
                // XDocument.Load would throw on a raw ampersand and decodes an escaped one, so an
                // exact match shows the text survived escaping.
                Assert.Equal("Smith & Sons", xRoot.Element(ftc + "MessageSpec").Element(sfa + "Contact").Value);
                Assert.Contains(strMark + "-Holder & Co", xRoot.Descendants(sfa + "LastName").Select(x => x.Value));
                Assert.Contains(strMark + "-Org & Sons", xRoot.Descendants(ftc + "Organisation").Select(x => x.Element(sfa + "Name").Value));
            }
            finally
            {
                Unload("FATCA_MESSAGE_HEADER", FatcaTables, strMark, strOut);
            }
        }

        [Fact]
        public void TheThirdSecondarySchemaOfTheReportIsChecked()
        {
            // The report definition is read before the try block so that finally can always write
            // it back.
            string strMark = Mark(), strOut = OutFolder(), strReport = AppDomain.CurrentDomain.BaseDirectory + "Data/XML_Report.xml", strSaved = File.ReadAllText(strReport);
            try
            {
                // The return names its types schema in the last secondary slot instead of the first.
                File.WriteAllText(strReport, strSaved.Replace("XSDFileNameSecondary=\"FatcaReturnTypes.xsd\" XSDFileNameSecondaryOne=\"\" XSDFileNameSecondaryTwo=\"\" XSDFileNameSecondaryThree=\"\"", "XSDFileNameSecondary=\"\" XSDFileNameSecondaryOne=\"\" XSDFileNameSecondaryTwo=\"\" XSDFileNameSecondaryThree=\"FatcaReturnTypes.xsd\""));
                LoadFatca(strMark, "1500.50");
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1001", strOut, strMark));
            }
            finally
            {
                // Restores the shared report definition even when generation fails, since the
                // other tests read the same file.
                File.WriteAllText(strReport, strSaved);
                Unload("FATCA_MESSAGE_HEADER", FatcaTables, strMark, strOut);
            }
        }

        [Fact]
        public void CrsReturnKeepsAnAmpersandInTheInstitutionAndHolderNames()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                // An empty ClosedAccount value; the ampersand in FIName and LastName comes from
                // LoadCrsAccount.
                LoadCrsAccount(strMark, "");
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1002", strOut, strMark));

                XElement xRoot = XDocument.Load(Directory.GetFiles(strOut).Single()).Root;
                Assert.Equal("Smith & Sons Bank", xRoot.Element(crs + "MessageSpec").Element(crs + "FIName").Value);
                Assert.Contains(strMark + " & Co", xRoot.Descendants(crs + "LastName").Select(x => x.Value));
            }
            finally
            {
                Unload("CRS_MESSAGE_HEADER", CrsTables, strMark, strOut);
            }
        }

        [Fact]
        public void CrsAccountWithNoNumberTypeKeepsItsClosedFlag()
        {
            string strMark = Mark(), strOut = OutFolder();
            try
            {
                // ClosedAccount set to true on the only account.
                LoadCrsAccount(strMark, "true");
                Assert.Equal(new[] { "XML File Generated Successfully !" }, Generate("1002", strOut, strMark));

                XElement xNumber = XDocument.Load(Directory.GetFiles(strOut).Single()).Root.Descendants(crs + "AccountNumber").Single(x => x.Value == strMark + "-ACC1");
                // Read as a string cast, so a missing attribute gives null and fails the
                // comparison instead of throwing.
                Assert.Equal("true", (string)xNumber.Attribute("ClosedAccount"));
            }
            finally
            {
                Unload("CRS_MESSAGE_HEADER", CrsTables, strMark, strOut);
            }
        }

        // One account with no account number type and an individual holder.
        static void LoadCrsAccount(string strMark, string strClosed)
        {
            // The header's MessageRefId is the mark, tying it to the account and holder rows below
            // through Unload's deletes.
            Insert("CRS_MESSAGE_HEADER", "AeoiId FIName MessageRefId MessageTypeIndic ReturnYear Timestamp", "AEOI1234", "Smith & Sons Bank", strMark, "CRS701", "2023", "2024-03-01T10:00:00");
            Insert("CRS_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber ClosedAccount AccountBalance AccountBalanceCurrCode", strMark, "1", "1", "OECD1", strMark + "-AR1", strMark + "-ACC1", strClosed, "2500.00", "HKD");
            Insert("CRS_AR_INDIVIDUAL", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City BirthDate", strMark, "1", "1", "GB", "GB123", "GB", "Amy", strMark + " & Co", "GB", "London", "1975-01-02");
        }

        // Two accounts in one group: an individual holder, and an organisation holder with a
        // substantial owner; an empty balance breaks the schema.
        static void LoadFatca(string strMark, string strBalance)
        {
            // The header is keyed by MessageRefId = mark. The FI, its details and two accounts
            // (group 1, account 1 and group 1, account 2) share FATCASrNo = mark.
            Insert("FATCA_MESSAGE_HEADER", "SendingCompanyIN TransmittingCountry ReceivingCountry MessageType MessageRefId ReportingPeriod Timestamp", "S519K4.99999.SL.356", "IN", "US", "FATCA", strMark, "2023-12-31", "2024-03-01T10:00:00");
            Insert("FATCA_REPORTING_FI", "FATCASrNo FilerCategory DocTypeIndic DocRefId", strMark, "FATCA601", "FATCA1", strMark + "-FI");
            Insert("FATCA_REPORTING_FI_DTL", "FATCASrNo ResCountryCode TIN TINIssuingCountry Name CountryCode Street City", strMark, "IN", "AAAPL1234C", "IN", "Test Bank Ltd", "IN", "Main Road", "Mumbai");
            Insert("FATCA_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber AccountBalance AccountBalanceCurrCode", strMark, "1", "1", "FATCA1", strMark + "-AR1", strMark + "-ACC1", strBalance, "USD");
            // Only the second account carries AcctHolderType; its holder is the organisation with
            // one substantial owner below.
            Insert("FATCA_ACCOUNT_REPORT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo DocTypeIndic DocRefId AccountNumber AccountBalance AccountBalanceCurrCode AcctHolderType", strMark, "1", "2", "FATCA1", strMark + "-AR2", strMark + "-ACC2", "98000", "USD", "FATCA101");
            Insert("FATCA_AR_INDIVIDUAL", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City Nationality BirthDate", strMark, "1", "1", "US", "123456789", "US", "Jane", strMark + "-Holder", "US", "Boston", "US", "1980-05-17");
            Insert("FATCA_AR_ORGANISATION", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ResCountryCode Name CountryCode City", strMark, "1", "2", "IN", strMark + "-Org", "IN", "Pune");
            Insert("FATCA_SO_INDIVIDUAL", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo ReportingGroupSOSrNo ResCountryCode TIN TINIssuingCountry FirstName LastName CountryCode City", strMark, "1", "2", "1", "US", "987654321", "US", "John", strMark + "-Owner", "US", "Denver");
            // One payment per account: 120.25 for the first account and 800 for the second.
            Insert("FATCA_AR_PAYMENT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo PaymentType PaymentAmount PaymentCurrCode", strMark, "1", "1", "FATCA501", "120.25", "USD");
            Insert("FATCA_AR_PAYMENT", "FATCASrNo ReportingGroupSrNo ReportingGroupARSrNo PaymentType PaymentAmount PaymentCurrCode", strMark, "1", "2", "FATCA502", "800", "USD");
        }

        // Sets the fields and clicks Generate as a user does, then waits for the worker and
        // closes each message box that it shows, returning their texts.
        static List<string> Generate(string strReturnId, string strFolder, string strName)
        {
            // Creates the folder for this return id under XmlDataBasePath before generating; an
            // existing folder is left as it is.
            Directory.CreateDirectory(Path.Combine(ConfigurationManager.AppSettings["XmlDataBasePath"], strReturnId));
            List<string> lstMessages = new List<string>();
            // Forms already read, so a box still open on a later pass is not recorded twice.
            HashSet<Form> setSeen = new HashSet<Form>();
            using (FrmGenerateInstance frm = new FrmGenerateInstance())
            {
                frm.Show();
                TestUtil.Field<ComboBox>(frm, "cbReturn").SelectedValue = int.Parse(strReturnId);
                TestUtil.Field<TextBox>(frm, "txtOutputPath").Text = strFolder;
                TestUtil.Field<TextBox>(frm, "txtOutputFileName").Text = strName;
                // Runs on the worker after the screen's own DoWork handler.
                ManualResetEvent evtDone = new ManualResetEvent(false);
                // Added before the click, so the handler is in place when the worker starts and
                // sets the event once DoWork reaches it.
                TestUtil.Field<BackgroundWorker>(frm, "bgwGenerate").DoWork += (s, e) => evtDone.Set();
                TestUtil.Call(frm, "btnGenerate_Click", frm, EventArgs.Empty);
                // Gives up after two minutes so a hung worker fails the test instead of blocking
                // the run.
                DateTime dtEnd = DateTime.Now.AddMinutes(2);
                // Waits in 50 ms slices and pumps the message queue between them, so the screen's
                // boxes are created and can be closed while the worker runs.
                while (!evtDone.WaitOne(50) && DateTime.Now < dtEnd)
                {
                    Application.DoEvents();
                    // Boxes are found by type name and read through their msgbox_text field.
                    // ToList copies the matches first because closing a form changes OpenForms
                    // while it is being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && setSeen.Add(f)).ToList())
                    {
                        lstMessages.Add(TestUtil.Field<string>(f, "msgbox_text"));
                        // Invoke runs Close on the thread that owns the box.
                        f.Invoke(new Action(f.Close));
                    }
                }
            }
            return lstMessages;
        }

        // Renders the file as FrmRendering does and reads the AccountReport sheet's account numbers.
        static IEnumerable<string> RenderedAccountNumbers(Action<string, string> actRender, string strFile, int intCol)
        {
            // The workbook is written next to the XML with the same name and an .xlsx extension,
            // so Unload's folder delete also removes it.
            string strXlsx = Path.ChangeExtension(strFile, ".xlsx");
            // The render must show exactly its success message.
            Assert.Equal(new[] { "XML rendered successfully" }, TestUtil.Answering(() => actRender(strFile, strXlsx)));
            using (FileStream fs = File.OpenRead(strXlsx))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(fs).GetSheet("AccountReport");
                // Reads zero-based rows 5 to 24 of column intCol; a missing row or cell yields
                // null instead of throwing.
                return Enumerable.Range(5, 20).Select(r => sheet.GetRow(r)?.GetCell(intCol)?.ToString()).ToList();
            }
        }

        static string Mark()
        {
            // "Test" plus 10 hex digits gives 14 characters, for example Test1a2b3c4d5e. It serves
            // as serial number, MessageRefId, output file name and the substring History and
            // Unload search for.
            return "Test" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        static string OutFolder()
        {
            // A temp folder named by a fresh mark, separate from the test's data mark, created and
            // returned by its full path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Mark())).FullName;
        }

        static IEnumerable<DataRow> History(string strMark)
        {
            // Loads the whole history table and filters in memory, so a row matches when the mark
            // appears anywhere in OUTPUT_FILE.
            return TestUtil.Query("SELECT * FROM TBL_HISTORY").Rows.Cast<DataRow>().Where(dr => dr["OUTPUT_FILE"].ToString().Contains(strMark));
        }

        static void Insert(string strTable, string strColumns, params string[] strValues)
        {
            // Columns are split on single spaces and bound to @p0, @p1 and so on in order, so
            // strValues must have one value per column. For example, Insert("T", "A B", "x", "y")
            // runs INSERT INTO T (A, B) VALUES (@p0, @p1).
            string[] strCols = strColumns.Split(' ');
            Execute("INSERT INTO " + strTable + " (" + string.Join(", ", strCols) + ") VALUES (" + string.Join(", ", strCols.Select((c, i) => "@p" + i)) + ")", strValues);
        }

        static void Unload(string strHeaderTable, string[] strTables, string strMark, string strOut)
        {
            // The header goes by MessageRefId and history rows by substring of the mark. Each
            // detail table then goes by FATCASrNo, and the output folder is deleted last.
            Execute("DELETE FROM " + strHeaderTable + " WHERE MessageRefId = @p0", strMark);
            Execute("DELETE FROM TBL_HISTORY WHERE OUTPUT_FILE LIKE CONCAT('%', @p0, '%')", strMark);
            foreach (string strTable in strTables)
            {
                Execute("DELETE FROM " + strTable + " WHERE FATCASrNo = @p0", strMark);
            }
            Directory.Delete(strOut, true);
        }

        static void Execute(string strSql, params string[] strValues)
        {
            // Opens a new connection for each statement and disposes it afterwards. Every value is
            // bound as a string through AddWithValue, so an empty string is inserted as an empty
            // string.
            using (MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(strSql, conn);
                for (int i = 0; i < strValues.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, strValues[i]);
                }
                cmd.ExecuteNonQuery();
            }
        }
    }
}
