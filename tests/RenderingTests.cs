/*
 * Writes small FATCA (IRS) and CRS return files into a temporary directory for each test, renders
 * them to xlsx with the IRS or CRS renderer or through the rendering form, and reads the workbook
 * back with NPOI to check cells by sheet name and A1-style address. In every layout checked here,
 * row 4 holds the message header and data rows start at row 6. Group and counter columns let the
 * asserts trace where each repeated element lands. The messages shown while rendering are checked
 * through TestUtil.Answering, which includes the success message, the rejection of the wrong kind
 * of file and the form's prompt when no XML file is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Xunit;

namespace FATCA_Return.Tests
{
    // Renders return files written for these tests through the renderers and FrmRendering, and
    // reads the workbooks back.
    public class RenderingTests : IDisposable
    {
        /// <summary>
        /// Two account reports: the first has an individual holder with two residence countries and
        /// two payments, and the second has an organisation holder and no payment. Each assert in
        /// the IRS test reads a cell that comes from one of these elements.
        /// </summary>
        const string IrsReturn = @"<?xml version='1.0' encoding='UTF-8'?>
<ftc:FATCA_OECD xmlns:ftc='urn:oecd:ties:fatca:v2' xmlns:sfa='urn:oecd:ties:stffatcatypes:v2' version='2.0'>
  <ftc:MessageSpec>
    <sfa:SendingCompanyIN>A1B2C3.00000.SL.356</sfa:SendingCompanyIN><sfa:TransmittingCountry>IN</sfa:TransmittingCountry>
    <sfa:ReceivingCountry>US</sfa:ReceivingCountry><sfa:MessageType>FATCA</sfa:MessageType>
    <sfa:MessageRefId>IRS-MSG-0001</sfa:MessageRefId><sfa:ReportingPeriod>2023-12-31</sfa:ReportingPeriod><sfa:Timestamp>2024-03-01T10:00:00</sfa:Timestamp>
  </ftc:MessageSpec>
  <ftc:FATCA>
    <ftc:ReportingFI>
      <sfa:ResCountryCode>IN</sfa:ResCountryCode><sfa:TIN issuedBy='US'>A1B2C3.00000.SL.356</sfa:TIN><sfa:Name>Harbour Trust Bank</sfa:Name>
      <sfa:Address><sfa:CountryCode>IN</sfa:CountryCode><sfa:AddressFree>12 Marine Drive, Mumbai</sfa:AddressFree></sfa:Address>
      <ftc:FilerCategory>FATCA601</ftc:FilerCategory>
      <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>A1B2C3.00000.SL.356.FI0001</ftc:DocRefId></ftc:DocSpec>
    </ftc:ReportingFI>
    <ftc:ReportingGroup>
      <ftc:AccountReport>
        <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>A1B2C3.00000.SL.356.AR0001</ftc:DocRefId></ftc:DocSpec>
        <ftc:AccountNumber>ACC-1001</ftc:AccountNumber>
        <ftc:AccountHolder>
          <ftc:Individual>
            <sfa:ResCountryCode>US</sfa:ResCountryCode><sfa:ResCountryCode>CA</sfa:ResCountryCode><sfa:TIN issuedBy='US'>123-45-6789</sfa:TIN>
            <sfa:Name><sfa:FirstName>John</sfa:FirstName><sfa:LastName>Carter</sfa:LastName></sfa:Name>
            <sfa:Address><sfa:CountryCode>US</sfa:CountryCode><sfa:AddressFix><sfa:Street>5th Avenue</sfa:Street><sfa:City>New York</sfa:City></sfa:AddressFix></sfa:Address>
            <sfa:BirthInfo><sfa:BirthDate>1970-01-15</sfa:BirthDate></sfa:BirthInfo>
          </ftc:Individual>
        </ftc:AccountHolder>
        <ftc:AccountBalance currCode='USD'>15000.00</ftc:AccountBalance>
        <ftc:Payment><ftc:Type>FATCA501</ftc:Type><ftc:PaymentAmnt currCode='USD'>250.00</ftc:PaymentAmnt></ftc:Payment>
        <ftc:Payment><ftc:Type>FATCA502</ftc:Type><ftc:PaymentAmnt currCode='USD'>75.50</ftc:PaymentAmnt></ftc:Payment>
      </ftc:AccountReport>
      <ftc:AccountReport>
        <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>A1B2C3.00000.SL.356.AR0002</ftc:DocRefId></ftc:DocSpec>
        <ftc:AccountNumber>ACC-1002</ftc:AccountNumber>
        <ftc:AccountHolder>
          <ftc:Organisation>
            <sfa:ResCountryCode>US</sfa:ResCountryCode><sfa:TIN issuedBy='US'>98-7654321</sfa:TIN><sfa:Name>Lakeside Holdings Inc</sfa:Name>
            <sfa:Address><sfa:CountryCode>US</sfa:CountryCode><sfa:AddressFree>100 Lake Street, Chicago</sfa:AddressFree></sfa:Address>
          </ftc:Organisation>
          <ftc:AcctHolderType>FATCA101</ftc:AcctHolderType>
        </ftc:AccountHolder>
        <ftc:AccountBalance currCode='USD'>980000.00</ftc:AccountBalance>
      </ftc:AccountReport>
    </ftc:ReportingGroup>
  </ftc:FATCA>
</ftc:FATCA_OECD>";

        /// <summary>
        /// The CRS counterpart of IrsReturn. Only its second payment has a PaymentTypeDesc, and its
        /// organisation is identified by an IN element instead of a TIN. The same text is also
        /// passed to the IRS renderer to check that the wrong kind of return is rejected.
        /// </summary>
        const string CrsReturn = @"<?xml version='1.0' encoding='UTF-8'?>
<crs:AEOI_Report version='2.0' xmlns:crs='http://www.ird.gov.hk/AEOI/crs/v2' xmlns:cfc='http://www.ird.gov.hk/AEOI/aeoitypes/v2'>
  <crs:MessageSpec>
    <crs:AeoiId>AEOI0001234</crs:AeoiId><crs:FIName>Harbour Trust Bank</crs:FIName><crs:Contact>Jane Lee</crs:Contact>
    <crs:MessageRefId>CRS-MSG-0001</crs:MessageRefId><crs:MessageTypeIndic>CRS701</crs:MessageTypeIndic>
    <crs:ReturnYear>2023</crs:ReturnYear><crs:Timestamp>2024-03-01T10:00:00</crs:Timestamp>
  </crs:MessageSpec>
  <crs:CrsBody>
    <crs:ReportingGroup>
      <crs:AccountReport>
        <crs:DocSpec><cfc:DocTypeIndic>OECD1</cfc:DocTypeIndic><cfc:DocRefId>AEOI0001234-CRS-AR0001</cfc:DocRefId></crs:DocSpec>
        <crs:AccountNumber AcctNumberType='OECD605' UndocumentedAccount='false' ClosedAccount='false' DormantAccount='false'>HK-2001</crs:AccountNumber>
        <crs:AccountHolder>
          <crs:Individual>
            <cfc:ResCountryCode>SG</cfc:ResCountryCode><cfc:ResCountryCode>MY</cfc:ResCountryCode><cfc:TIN issuedBy='SG'>S1234567D</cfc:TIN>
            <cfc:Name nameType='OECD202'><cfc:FirstName>Mei</cfc:FirstName><cfc:LastName>Tan</cfc:LastName></cfc:Name>
            <cfc:Address legalAddressType='OECD301'><cfc:CountryCode>SG</cfc:CountryCode><cfc:AddressFree>8 Orchard Road, Singapore</cfc:AddressFree></cfc:Address>
            <cfc:BirthInfo><cfc:BirthDate>1982-06-30</cfc:BirthDate></cfc:BirthInfo>
          </crs:Individual>
        </crs:AccountHolder>
        <crs:AccountBalance currCode='HKD'>52000.00</crs:AccountBalance>
        <crs:Payment><crs:Type>CRS501</crs:Type><crs:PaymentAmnt currCode='HKD'>1200.00</crs:PaymentAmnt></crs:Payment>
        <crs:Payment><crs:Type>CRS502</crs:Type><crs:PaymentTypeDesc>Interest on deposit</crs:PaymentTypeDesc><crs:PaymentAmnt currCode='HKD'>310.25</crs:PaymentAmnt></crs:Payment>
      </crs:AccountReport>
      <crs:AccountReport>
        <crs:DocSpec><cfc:DocTypeIndic>OECD1</cfc:DocTypeIndic><cfc:DocRefId>AEOI0001234-CRS-AR0002</cfc:DocRefId></crs:DocSpec>
        <crs:AccountNumber>HK-2002</crs:AccountNumber>
        <crs:AccountHolder>
          <crs:Organisation>
            <cfc:ResCountryCode>GB</cfc:ResCountryCode><cfc:IN issuedBy='GB' INType='CRN'>01234567</cfc:IN><cfc:Name>Thames Trading Ltd</cfc:Name>
            <cfc:Address><cfc:CountryCode>GB</cfc:CountryCode><cfc:AddressFree>20 Fleet Street, London</cfc:AddressFree></cfc:Address>
          </crs:Organisation>
          <crs:AcctHolderType>CRS101</crs:AcctHolderType>
        </crs:AccountHolder>
        <crs:AccountBalance currCode='HKD'>750000.00</crs:AccountBalance>
      </crs:AccountReport>
    </crs:ReportingGroup>
  </crs:CrsBody>
</crs:AEOI_Report>";

        // No account report, sponsor or intermediary: two nil groups and a pool report group.
        const string IrsNilReturn = @"<?xml version='1.0' encoding='UTF-8'?>
<ftc:FATCA_OECD xmlns:ftc='urn:oecd:ties:fatca:v2' xmlns:sfa='urn:oecd:ties:stffatcatypes:v2' version='2.0'>
  <ftc:MessageSpec><sfa:SendingCompanyIN>A1B2C3.00000.SL.356</sfa:SendingCompanyIN><sfa:MessageRefId>IRS-MSG-0002</sfa:MessageRefId></ftc:MessageSpec>
  <ftc:FATCA>
    <ftc:ReportingFI><sfa:ResCountryCode>IN</sfa:ResCountryCode><sfa:Name>Harbour Trust Bank</sfa:Name></ftc:ReportingFI>
    <ftc:ReportingGroup><ftc:NilReport><ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>NIL-1</ftc:DocRefId></ftc:DocSpec><ftc:NoAccountToReport>yes</ftc:NoAccountToReport></ftc:NilReport></ftc:ReportingGroup>
    <ftc:ReportingGroup><ftc:NilReport><ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>NIL-2</ftc:DocRefId></ftc:DocSpec><ftc:NoAccountToReport>no</ftc:NoAccountToReport></ftc:NilReport></ftc:ReportingGroup>
    <ftc:ReportingGroup>
      <ftc:PoolReport>
        <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>POOL-1</ftc:DocRefId></ftc:DocSpec>
        <ftc:AccountCount>12</ftc:AccountCount><ftc:AccountPoolReportType>FATCA201</ftc:AccountPoolReportType><ftc:PoolBalance currCode='USD'>4500.00</ftc:PoolBalance>
      </ftc:PoolReport>
    </ftc:ReportingGroup>
  </ftc:FATCA>
</ftc:FATCA_OECD>";

        // An institution with two addresses; two substantial owners, the first with two TINs; a
        // sponsor, an intermediary and a nil report only in the second reporting group.
        const string IrsGroupsReturn = @"<?xml version='1.0' encoding='UTF-8'?>
<ftc:FATCA_OECD xmlns:ftc='urn:oecd:ties:fatca:v2' xmlns:sfa='urn:oecd:ties:stffatcatypes:v2' version='2.0'>
  <ftc:MessageSpec><sfa:SendingCompanyIN>A1B2C3.00000.SL.356</sfa:SendingCompanyIN><sfa:MessageRefId>IRS-MSG-0003</sfa:MessageRefId></ftc:MessageSpec>
  <ftc:FATCA>
    <ftc:ReportingFI>
      <sfa:ResCountryCode>IN</sfa:ResCountryCode><sfa:Name>Harbour Trust Bank</sfa:Name>
      <sfa:Address><sfa:CountryCode>IN</sfa:CountryCode><sfa:AddressFree>12 Marine Drive, Mumbai</sfa:AddressFree></sfa:Address>
      <sfa:Address><sfa:CountryCode>IN</sfa:CountryCode><sfa:AddressFree>4 Park Street, Kolkata</sfa:AddressFree></sfa:Address>
    </ftc:ReportingFI>
    <ftc:ReportingGroup>
      <ftc:AccountReport>
        <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>AR-1</ftc:DocRefId></ftc:DocSpec>
        <ftc:AccountNumber>ACC-3001</ftc:AccountNumber>
        <ftc:SubstantialOwner><ftc:Individual>
          <sfa:ResCountryCode>US</sfa:ResCountryCode><sfa:TIN issuedBy='US'>111-11-1111</sfa:TIN><sfa:TIN issuedBy='CA'>222-222-222</sfa:TIN>
          <sfa:Name><sfa:FirstName>Anna</sfa:FirstName><sfa:LastName>Reed</sfa:LastName></sfa:Name>
        </ftc:Individual></ftc:SubstantialOwner>
        <ftc:SubstantialOwner><ftc:Individual>
          <sfa:ResCountryCode>US</sfa:ResCountryCode><sfa:TIN issuedBy='US'>333-33-3333</sfa:TIN>
          <sfa:Name><sfa:FirstName>Ben</sfa:FirstName><sfa:LastName>Reed</sfa:LastName></sfa:Name>
        </ftc:Individual></ftc:SubstantialOwner>
      </ftc:AccountReport>
    </ftc:ReportingGroup>
    <ftc:ReportingGroup>
      <ftc:Sponsor><sfa:ResCountryCode>IN</sfa:ResCountryCode><sfa:Name>Coastal Sponsor Ltd</sfa:Name><ftc:FilerCategory>FATCA607</ftc:FilerCategory>
        <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>SP-1</ftc:DocRefId></ftc:DocSpec></ftc:Sponsor>
      <ftc:Intermediary><sfa:ResCountryCode>IN</sfa:ResCountryCode><sfa:Name>Bay Intermediary Ltd</sfa:Name>
        <ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>IM-1</ftc:DocRefId></ftc:DocSpec></ftc:Intermediary>
      <ftc:NilReport><ftc:DocSpec><ftc:DocTypeIndic>FATCA11</ftc:DocTypeIndic><ftc:DocRefId>NIL-3</ftc:DocRefId></ftc:DocSpec><ftc:NoAccountToReport>yes</ftc:NoAccountToReport></ftc:NilReport>
    </ftc:ReportingGroup>
  </ftc:FATCA>
</ftc:FATCA_OECD>";

        /// <summary>
        /// xUnit creates a new instance of the class for every test, so each test gets its own
        /// Guid-named directory, and two tests can use the same file name without overwriting each
        /// other.
        /// </summary>
        readonly string strDir = Path.Combine(Path.GetTempPath(), "RenderingTests-" + Guid.NewGuid());

        /// <summary>
        /// A static constructor runs once, before the first instance is created, so this call comes
        /// before any test in the class.
        /// </summary>
        static RenderingTests()
        {
            TestUtil.EndBaseDirectoryWithSeparator();
        }

        public RenderingTests()
        {
            // Created for each test instance, so WriteXml and the renderers always have a
            // directory to write into.
            Directory.CreateDirectory(strDir);
        }

        public void Dispose()
        {
            // Deleting recursively removes the written XML files and every rendered workbook with
            // the directory.
            Directory.Delete(strDir, true);
        }

        /// <summary>
        /// Writes strXml to strName.xml inside this test's directory and returns the full path that
        /// the renderer is given.
        /// </summary>
        string WriteXml(string strName, string strXml)
        {
            string strPath = Path.Combine(strDir, strName + ".xml");
            File.WriteAllText(strPath, strXml);
            return strPath;
        }

        static IWorkbook Read(string strPath)
        {
            // The file is opened read-only and parsed as an xlsx package by XSSFWorkbook; the
            // using block closes the stream once the constructor returns.
            using (FileStream fs = File.OpenRead(strPath))
                return new XSSFWorkbook(fs);
        }

        static string Cell(IWorkbook wb, string strSheet, string strCell)
        {
            // CellReference turns an address such as "G4" into a zero-based row of 3 and a column
            // of 6.
            CellReference cr = new CellReference(strCell);
            // A missing row or cell gives null, which the asserts use to expect a blank cell.
            // Values are read as string cells, so counters such as group numbers are expected as
            // text like "1".
            return wb.GetSheet(strSheet).GetRow(cr.Row)?.GetCell(cr.Col)?.StringCellValue;
        }

        [Fact]
        public void IrsReturnRendersIntoWorkbook()
        {
            string strOut = Path.Combine(strDir, "irs.xlsx");
            // The renderer must show exactly one message, the success message, and nothing else.
            Assert.Equal(new[] { "XML rendered successfully" }, TestUtil.Answering(() => new ClsRenderingIRS().XmlToExcelRendering(WriteXml("irs", IrsReturn), strOut)));
            IWorkbook wb = Read(strOut);
            // In the IRS layout, column G of row 4 holds the MessageRefId.
            Assert.Equal("IRS-MSG-0001", Cell(wb, "Message Header", "G4"));
            Assert.Equal("Harbour Trust Bank", Cell(wb, "FATCA - ReportingFI", "F6"));
            // Each account report gets one row from row 6 on, in file order, with its account
            // number in column J.
            Assert.Equal(new[] { "ACC-1001", "ACC-1002" }, new[] { Cell(wb, "AccountReport", "J6"), Cell(wb, "AccountReport", "J7") });
            // Both payments of the first account, although the file has only two account reports.
            Assert.Equal(new[] { "250.00", "FATCA501", "75.50", "FATCA502" }, new[] { Cell(wb, "AR_Payment", "D6"), Cell(wb, "AR_Payment", "F6"), Cell(wb, "AR_Payment", "D7"), Cell(wb, "AR_Payment", "F7") });
            // The second ResCountryCode has a row of its own, in group 1.
            Assert.Equal(new[] { "John", "Carter", "CA", "1" }, new[] { Cell(wb, "AR_AccountHolder - Individual", "K6"), Cell(wb, "AR_AccountHolder - Individual", "P6"), Cell(wb, "AR_AccountHolder - Individual", "D7"), Cell(wb, "AR_AccountHolder - Individual", "B7") });
            // Column C holds 2 for the organisation, which matches the position of its account
            // report in the file; column H holds the organisation's name.
            Assert.Equal(new[] { "2", "Lakeside Holdings Inc" }, new[] { Cell(wb, "AR_AccountHolder- Organisation", "C6"), Cell(wb, "AR_AccountHolder- Organisation", "H6") });
        }

        [Fact]
        public void IrsSponsorIntermediaryAndNilOfLaterGroupRender()
        {
            string strOut = Path.Combine(strDir, "groups.xlsx");
            // In this file the sponsor, the intermediary and a nil report appear only in the
            // second reporting group, so row 6 of their sheets stays for group 1.
            Assert.Equal(new[] { "XML rendered successfully" }, TestUtil.Answering(() => new ClsRenderingIRS().XmlToExcelRendering(WriteXml("groups", IrsGroupsReturn), strOut)));
            IWorkbook wb = Read(strOut);
            // Each DocSpec row stands at its group's place: the second group is on row 7.
            Assert.Equal(new[] { "2", "SP-1", "FATCA607" }, new[] { Cell(wb, "ReportingGroup-DocSpecs-Sponsor", "B7"), Cell(wb, "ReportingGroup-DocSpecs-Sponsor", "D7"), Cell(wb, "ReportingGroup-DocSpecs-Sponsor", "G7") });
            // The intermediary sheet has the same layout, with the group number in B and the
            // DocRefId in D.
            Assert.Equal(new[] { "2", "IM-1" }, new[] { Cell(wb, "ReportingGroup-DocSpecs-Inter", "B7"), Cell(wb, "ReportingGroup-DocSpecs-Inter", "D7") });
            // In the NilReport sheet, column E holds the DocRefId and column H holds the
            // NoAccountToReport text exactly as it appears in the file.
            Assert.Equal(new[] { "2", "NIL-3", "yes" }, new[] { Cell(wb, "NilReport", "B7"), Cell(wb, "NilReport", "E7"), Cell(wb, "NilReport", "H7") });
        }

        [Fact]
        public void IrsInstitutionAddressesAndOwnersKeepTheirRows()
        {
            string strOut = Path.Combine(strDir, "groups.xlsx");
            // The same groups file is rendered again here; this is safe because strDir is new for
            // each test.
            TestUtil.Answering(() => new ClsRenderingIRS().XmlToExcelRendering(WriteXml("groups", IrsGroupsReturn), strOut));
            IWorkbook wb = Read(strOut);
            // The two Address elements of the institution become two rows, 6 and 7, with the
            // free-text address in column I.
            Assert.Equal(new[] { "12 Marine Drive, Mumbai", "4 Park Street, Kolkata" }, new[] { Cell(wb, "FATCA - ReportingFI", "I6"), Cell(wb, "FATCA - ReportingFI", "I7") });
            // The first owner's second TIN keeps its own row; the second owner starts below it.
            string[] arrOwner = Enumerable.Range(6, 3).SelectMany(r => new[] { Cell(wb, "AR_SubOwner- Individual", "D" + r), Cell(wb, "AR_SubOwner- Individual", "F" + r), Cell(wb, "AR_SubOwner- Individual", "L" + r) }).ToArray();
            // Each triplet is the owner number in D, the TIN in F and the first name in L. Row 7
            // has no name because it carries only the first owner's second TIN.
            Assert.Equal(new[] { "1", "111-11-1111", "Anna", "1", "222-222-222", null, "2", "333-33-3333", "Ben" }, arrOwner);
        }

        [Fact]
        public void CrsReturnRendersIntoWorkbook()
        {
            string strOut = Path.Combine(strDir, "crs.xlsx");
            Assert.Equal(new[] { "XML rendered successfully" }, TestUtil.Answering(() => new ClsRenderingCRS().XmlToExcelRendering(WriteXml("crs", CrsReturn), strOut)));
            IWorkbook wb = Read(strOut);
            // The CRS header layout differs from the IRS one: its MessageRefId is in column F of
            // row 4, not G.
            Assert.Equal("CRS-MSG-0001", Cell(wb, "Message Header", "F4"));
            // CRS account numbers are in column L, one row per account report from row 6.
            Assert.Equal(new[] { "HK-2001", "HK-2002" }, new[] { Cell(wb, "AccountReport", "L6"), Cell(wb, "AccountReport", "L7") });
            // Payment amounts are in column E. Only row 7 has a description in H, because only the
            // second payment has a PaymentTypeDesc.
            Assert.Equal(new[] { "1200.00", "310.25", "Interest on deposit" }, new[] { Cell(wb, "AR_Payment", "E6"), Cell(wb, "AR_Payment", "E7"), Cell(wb, "AR_Payment", "H7") });
            // The second residence country, MY, gets row 7, with the country in E and group 1 in
            // C; the first name stays only on row 6.
            Assert.Equal(new[] { "Mei", "MY", "1" }, new[] { Cell(wb, "AR_AccountHolder - Individual", "K6"), Cell(wb, "AR_AccountHolder - Individual", "E7"), Cell(wb, "AR_AccountHolder - Individual", "C7") });
            // In the CRS layout, the organisation's name is in column J.
            Assert.Equal("Thames Trading Ltd", Cell(wb, "AR_AccountHolder- Organisation", "J6"));
        }

        // Two controlling persons of one account report, the first with two countries.
        const string CrsPersonsReturn = @"<?xml version='1.0' encoding='UTF-8'?>
<crs:AEOI_Report version='2.0' xmlns:crs='http://www.ird.gov.hk/AEOI/crs/v2' xmlns:cfc='http://www.ird.gov.hk/AEOI/aeoitypes/v2'>
  <crs:CrsBody><crs:ReportingGroup><crs:AccountReport>
    <crs:AccountNumber>HK-3001</crs:AccountNumber>
    <crs:AccountHolder><crs:Organisation><cfc:ResCountryCode>HK</cfc:ResCountryCode><cfc:Name>Smith &amp; Sons Ltd</cfc:Name></crs:Organisation><crs:AcctHolderType>CRS101</crs:AcctHolderType></crs:AccountHolder>
    <crs:ControllingPerson><crs:Individual><cfc:ResCountryCode>SG</cfc:ResCountryCode><cfc:ResCountryCode>MY</cfc:ResCountryCode><cfc:TIN issuedBy='SG'>S1111111A</cfc:TIN>
      <cfc:Name><cfc:FirstName>Wei</cfc:FirstName><cfc:LastName>Lim</cfc:LastName></cfc:Name></crs:Individual><crs:CtrlgPersonType>CRS801</crs:CtrlgPersonType></crs:ControllingPerson>
    <crs:ControllingPerson><crs:Individual><cfc:ResCountryCode>HK</cfc:ResCountryCode><cfc:TIN issuedBy='HK'>A1234563</cfc:TIN>
      <cfc:Name><cfc:FirstName>Ka</cfc:FirstName><cfc:LastName>Chan</cfc:LastName></cfc:Name></crs:Individual><crs:CtrlgPersonType>CRS801</crs:CtrlgPersonType></crs:ControllingPerson>
  </crs:AccountReport></crs:ReportingGroup></crs:CrsBody>
</crs:AEOI_Report>";

        [Fact]
        public void CrsControllingPersonsKeepTheirOwnRows()
        {
            // The success message is asserted first so that a failed render shows up before any
            // cell checks.
            string strOut = Path.Combine(strDir, "persons.xlsx");
            Assert.Equal(new[] { "XML rendered successfully" }, TestUtil.Answering(() => new ClsRenderingCRS().XmlToExcelRendering(WriteXml("persons", CrsPersonsReturn), strOut)));
            IWorkbook wb = Read(strOut);
            // Group, person, country, TIN and first name of rows 6 to 8: the second person starts
            // below the first one's second country, and each row is in group 1.
            Assert.Equal(new[] { "1", "1", "SG", "S1111111A", "Wei" }, new[] { "C6", "E6", "F6", "G6", "L6" }.Select(c => Cell(wb, "AR_ControllingPerson", c)));
            // Row 7 repeats the group and person numbers for the second country; the TIN and first
            // name cells are absent, so they read as null.
            Assert.Equal(new[] { "1", "1", "MY", null, null }, new[] { "C7", "E7", "F7", "G7", "L7" }.Select(c => Cell(wb, "AR_ControllingPerson", c)));
            // The person counter moves to 2 for the second controlling person, who starts on row
            // 8.
            Assert.Equal(new[] { "1", "2", "HK", "A1234563", "Ka" }, new[] { "C8", "E8", "F8", "G8", "L8" }.Select(c => Cell(wb, "AR_ControllingPerson", c)));
        }

        [Fact]
        public void IrsReturnWithoutAccountsRenders()
        {
            string strOut = Path.Combine(strDir, "nil.xlsx");
            Assert.Equal(new[] { "XML rendered successfully" }, TestUtil.Answering(() => new ClsRenderingIRS().XmlToExcelRendering(WriteXml("nil", IrsNilReturn), strOut)));
            IWorkbook wb = Read(strOut);
            // The nil reports of groups 1 and 2 land on rows 6 and 7, each with its own DocRefId
            // in E and its flag in H.
            Assert.Equal(new[] { "NIL-1", "yes", "NIL-2", "no" }, new[] { Cell(wb, "NilReport", "E6"), Cell(wb, "NilReport", "H6"), Cell(wb, "NilReport", "E7"), Cell(wb, "NilReport", "H7") });
            // The pool report is on row 6 although B says group 3, so this sheet does not place
            // rows by group the way the DocSpec sheets do. The currency in J comes from the
            // currCode attribute of PoolBalance.
            Assert.Equal(new[] { "3", "12", "FATCA201", "4500.00", "USD" }, new[] { Cell(wb, "PoolReport", "B6"), Cell(wb, "PoolReport", "G6"), Cell(wb, "PoolReport", "H6"), Cell(wb, "PoolReport", "I6"), Cell(wb, "PoolReport", "J6") });
            // With no account report in the file, the first data cell of AccountReport stays
            // empty.
            Assert.Null(Cell(wb, "AccountReport", "A6"));
        }

        [Fact]
        public void TemplateIsUnchangedByRendering()
        {
            // The template path is built from the application base directory, in the same way as
            // the other data folders.
            string strTemplate = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/1002/FATCARenderingTemp.xlsx");
            byte[] arrBefore = File.ReadAllBytes(strTemplate);
            TestUtil.Answering(() => new ClsRenderingCRS().XmlToExcelRendering(WriteXml("crs", CrsReturn), Path.Combine(strDir, "crs.xlsx")));
            // Identical bytes after rendering show that the output went to the new file and the
            // template was not written.
            Assert.Equal(arrBefore, File.ReadAllBytes(strTemplate));
        }

        [Fact]
        public void WrongKindOfFileGetsMessage()
        {
            string strOut = Path.Combine(strDir, "wrong.xlsx");
            // A CRS return given to the IRS renderer must be rejected with a single message.
            Assert.Equal(new[] { "Invalid Xml Input!!" }, TestUtil.Answering(() => new ClsRenderingIRS().XmlToExcelRendering(WriteXml("wrong", CrsReturn), strOut)));
            // Nothing is written when the input is rejected.
            Assert.False(File.Exists(strOut));
        }

        [Fact]
        public void RenderButtonAsksForXmlFileWithCrossThreadChecksOn()
        {
            // When this static flag is true, Windows Forms throws InvalidOperationException
            // whenever a control is used from a thread other than the one that created it. Any
            // control access made from the worker thread would therefore fail here.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (FrmRendering frm = new FrmRendering())
                {
                    frm.Show();
                    // txtOutputPath is filled but no XML file is chosen, so the prompt for an XML
                    // file is the only message expected.
                    TestUtil.Field<TextBox>(frm, "txtOutputPath").Text = strDir;
                    Button btn = TestUtil.Field<Button>(frm, "btnRendering");
                    // The worker runs on its own thread; the button comes back on when it ends.
                    Assert.Equal(new[] { "Please Select XML File to Render" }, TestUtil.Answering(() =>
                    {
                        // The form itself is passed as the sender, as a real click would pass its
                        // control.
                        TestUtil.Call(frm, "btnRendering_Click", frm, EventArgs.Empty);
                        // A BackgroundWorker raises its completion on the UI thread through the
                        // message queue, so DoEvents must pump messages for the button to be
                        // enabled again. The loop stops when the button is enabled or after 30
                        // seconds.
                        for (DateTime dtEnd = DateTime.Now.AddSeconds(30); !btn.Enabled && DateTime.Now < dtEnd; )
                            Application.DoEvents();
                    }));
                }
            }
            finally
            {
                // The flag is global to the process, so it is turned off again even if the assert
                // fails.
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }

        [Fact]
        public void EmptyXmlFieldGetsMessage()
        {
            using (FrmRendering frm = new FrmRendering())
            {
                frm.Show();
                TestUtil.Field<TextBox>(frm, "txtOutputPath").Text = strDir;
                // Calling bgwRender_DoWork directly runs the worker's body on the test thread with
                // a null argument. Because no XML file is set, it must show the same prompt as the
                // button does.
                Assert.Equal(new[] { "Please Select XML File to Render" }, TestUtil.Answering(() => TestUtil.Call(frm, "bgwRender_DoWork", null, new DoWorkEventArgs(null))));
            }
        }
    }
}
