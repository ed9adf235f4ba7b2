/*
 * Turns report records held as plain string properties into XML text fragments. Each class follows
 * the same path: Setvalue, or Setvalue_CRS where present, copies named columns of a
 * System.Data.DataRow into a target instance. GetXml then builds the sfa/ftc-prefixed form and
 * GetXml_CRS, where present, the crs/cfc-prefixed form. Every value passes through
 * SecurityElement.Escape before it goes into element text or an attribute, and a null or empty
 * value drops its element. The fragments declare no namespaces and carry no document header, so
 * the caller must place them inside elements that bind these prefixes.
 */
using System;
using System.Security;

namespace FATCA_Return.XML_Classes
{
    /// <summary>
    /// Holds one postal address as twelve raw, unescaped strings. Escaping happens only when XML is
    /// built, so a value that already holds entities is escaped again: "A &amp;amp; B" is written
    /// as "A &amp;amp;amp; B".
    /// </summary>
    class Address
    {
        string countryCode;
        string legalAddressType;
        string addressFree;
        string street;
        string buildingIdentifier;
        string suiteIdentifier;
        string floorIdentifier;
        string districtName;
        string pob;
        string postCode;
        string city;
        string countrySubentity;
        public string CountryCode { get => countryCode; set => countryCode = value; }
        public string LegalAddressType { get => legalAddressType; set => legalAddressType = value; }
        public string AddressFree { get => addressFree; set => addressFree = value; }
        public string Street { get => street; set => street = value; }
        public string BuildingIdentifier { get => buildingIdentifier; set => buildingIdentifier = value; }
        public string SuiteIdentifier { get => suiteIdentifier; set => suiteIdentifier = value; }
        public string FloorIdentifier { get => floorIdentifier; set => floorIdentifier = value; }
        public string DistrictName { get => districtName; set => districtName = value; }
        public string POB { get => pob; set => pob = value; }
        public string PostCode { get => postCode; set => postCode = value; }
        public string City { get => city; set => city = value; }
        public string CountrySubentity { get => countrySubentity; set => countrySubentity = value; }

        /// <summary>
        /// Builds an sfa:Address element in three parts. CountryCode comes first. Next is an
        /// AddressFix group, collected in a separate string so its wrapper appears only when a
        /// structured part is set. AddressFree comes last. With every value empty, the result is
        /// just the opening and closing Address tags.
        /// </summary>
        public string GetXml()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();
            // Collects the structured children first, so the AddressFix wrapper can be chosen only
            // after all of them have been seen.
            string StrBldXmlAddrFix = string.Empty;

            // A non-empty type becomes the legalAddressType attribute. Escaping turns a quote
            // inside it into an entity, so it cannot end the single-quoted attribute early.
            if (LegalAddressType != null && LegalAddressType != string.Empty)
                StrBldXml.Append("<sfa:Address legalAddressType='" + SecurityElement.Escape(LegalAddressType) + "'>\n");
            else
                StrBldXml.Append("\t<sfa:Address>\n");

            // CountryCode sits directly under Address, ahead of the AddressFix group, not inside
            // it.
            if (CountryCode != null && CountryCode != string.Empty)
                StrBldXml.Append("\t<sfa:CountryCode>" + SecurityElement.Escape(CountryCode) + "</sfa:CountryCode>\n");

            // Each structured part is added only when non-empty, in this fixed order. For Street
            // "Main & 1" and City "X", the group holds Street "Main &amp; 1" followed by City "X",
            // with no elements between them.
            if (Street != null && Street != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:Street>" + SecurityElement.Escape(Street) + "</sfa:Street>\n";

            if (BuildingIdentifier != null && BuildingIdentifier != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:BuildingIdentifier>" + SecurityElement.Escape(BuildingIdentifier) + "</sfa:BuildingIdentifier>\n";

            if (SuiteIdentifier != null && SuiteIdentifier != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:SuiteIdentifier>" + SecurityElement.Escape(SuiteIdentifier) + "</sfa:SuiteIdentifier>\n";

            if (FloorIdentifier != null && FloorIdentifier != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:FloorIdentifier>" + SecurityElement.Escape(FloorIdentifier) + "</sfa:FloorIdentifier>\n";

            if (DistrictName != null && DistrictName != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:DistrictName>" + SecurityElement.Escape(DistrictName) + "</sfa:DistrictName>\n";

            if (POB != null && POB != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:POB>" + SecurityElement.Escape(POB) + "</sfa:POB>\n";

            if (PostCode !=null && PostCode != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:PostCode>" + SecurityElement.Escape(PostCode) + "</sfa:PostCode>\n";

            if (City != null && City != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:City>" + SecurityElement.Escape(City) + "</sfa:City>\n";

            if (CountrySubentity != null && CountrySubentity != string.Empty)
                StrBldXmlAddrFix += "\t<sfa:CountrySubentity>" + SecurityElement.Escape(CountrySubentity) + "</sfa:CountrySubentity>\n";

            // An address with only AddressFree set gets no AddressFix element at all, because
            // nothing was collected above.
            if (!string.IsNullOrEmpty(StrBldXmlAddrFix))
                StrBldXml.Append("\t<sfa:AddressFix>\n" + StrBldXmlAddrFix + "\t</sfa:AddressFix>\n");

            if (!string.IsNullOrEmpty(AddressFree))
                StrBldXml.Append("\t<sfa:AddressFree>" + SecurityElement.Escape(AddressFree) + "</sfa:AddressFree>\n");

            // The closing tag is always written and matches either opening form chosen above,
            // since both open sfa:Address.
            StrBldXml.Append("\t</sfa:Address>\n");
            return StrBldXml.ToString();
        }

        /// <summary>
        /// Uses the same selection rules as GetXml. The wrapper takes the crs prefix while every
        /// child takes cfc, and the legalAddressType attribute is double-quoted instead of
        /// single-quoted.
        /// </summary>
        public string GetXml_CRS()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();
            string StrBldXmlAddrFix = string.Empty;

            if (LegalAddressType != null && LegalAddressType != string.Empty)
                StrBldXml.Append("<crs:Address legalAddressType=\"" + SecurityElement.Escape(LegalAddressType) + "\">\n");
            else
                StrBldXml.Append("\t<crs:Address>\n");

            if (CountryCode != null && CountryCode != string.Empty)
                StrBldXml.Append("\t<cfc:CountryCode>" + SecurityElement.Escape(CountryCode) + "</cfc:CountryCode>\n");

            if (Street != null && Street != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:Street>" + SecurityElement.Escape(Street) + "</cfc:Street>\n";

            if (BuildingIdentifier != null && BuildingIdentifier != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:BuildingIdentifier>" + SecurityElement.Escape(BuildingIdentifier) + "</cfc:BuildingIdentifier>\n";

            if (SuiteIdentifier != null && SuiteIdentifier != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:SuiteIdentifier>" + SecurityElement.Escape(SuiteIdentifier) + "</cfc:SuiteIdentifier>\n";

            if (FloorIdentifier != null && FloorIdentifier != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:FloorIdentifier>" + SecurityElement.Escape(FloorIdentifier) + "</cfc:FloorIdentifier>\n";

            if (DistrictName != null && DistrictName != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:DistrictName>" + SecurityElement.Escape(DistrictName) + "</cfc:DistrictName>\n";

            if (POB != null && POB != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:POB>" + SecurityElement.Escape(POB) + "</cfc:POB>\n";

            if (PostCode != null && PostCode != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:PostCode>" + SecurityElement.Escape(PostCode) + "</cfc:PostCode>\n";

            if (City != null && City != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:City>" + SecurityElement.Escape(City) + "</cfc:City>\n";

            if (CountrySubentity != null && CountrySubentity != string.Empty)
                StrBldXmlAddrFix += "\t<cfc:CountrySubentity>" + SecurityElement.Escape(CountrySubentity) + "</cfc:CountrySubentity>\n";

            // As in GetXml, cfc:AddressFix appears only when at least one structured part was
            // collected.
            if (!string.IsNullOrEmpty(StrBldXmlAddrFix))
                StrBldXml.Append("\t<cfc:AddressFix>\n" + StrBldXmlAddrFix + "\t</cfc:AddressFix>\n");

            // The whole free-text address goes into one cfc:Line inside cfc:AddressFree. Any line
            // breaks in the value stay inside that single Line element.
            if (!string.IsNullOrEmpty(AddressFree))
                StrBldXml.Append("\t<cfc:AddressFree>\n\t<cfc:Line>" + SecurityElement.Escape(AddressFree) + "</cfc:Line>\n\t</cfc:AddressFree>\n");

            StrBldXml.Append("\t</crs:Address>\n");
            return StrBldXml.ToString();
        }

        /// <summary>
        /// The values go to ObjAddress, not to the instance the method is called on.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_MH,Address ObjAddress)
        {
            // Each column is read by name, so a row lacking any of these twelve columns throws
            // ArgumentException. A DBNull cell becomes an empty string through ToString, and
            // GetXml then treats it as absent.
            ObjAddress.CountryCode = DT_MH["CountryCode"].ToString();
            ObjAddress.LegalAddressType = DT_MH["LegalAddressType"].ToString();
            ObjAddress.AddressFree = DT_MH["AddressFree"].ToString();
            ObjAddress.Street = DT_MH["Street"].ToString();
            ObjAddress.BuildingIdentifier = DT_MH["BuildingIdentifier"].ToString();
            ObjAddress.SuiteIdentifier = DT_MH["SuiteIdentifier"].ToString();
            ObjAddress.FloorIdentifier = DT_MH["FloorIdentifier"].ToString();
            ObjAddress.DistrictName = DT_MH["DistrictName"].ToString();
            ObjAddress.POB = DT_MH["POB"].ToString();
            ObjAddress.PostCode = DT_MH["PostCode"].ToString();
            ObjAddress.City = DT_MH["City"].ToString();
            ObjAddress.CountrySubentity = DT_MH["CountrySubentity"].ToString();
        }
    }

    /// <summary>
    /// One name/content pair, written as a single AdditionalItem inside its own AdditionalData
    /// wrapper.
    /// </summary>
    class ClsAdditionalData
    {
        string itemName;
        string itemContent;

        /// <summary>
        /// Item Name
        /// </summary>
        public string ItemName { get => itemName; set => itemName = value; }
        /// <summary>
        /// Item Content
        /// </summary>
        public string ItemContent { get => itemContent; set => itemContent = value; }

        public string GetXml()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();

            // In C#, concatenating two nulls gives an empty string, so this test passes when
            // either value is set. ItemName null with ItemContent "abc" gives "abc", and a wrapper
            // holding only ItemContent. Both null or empty returns an empty string.
            if (!string.IsNullOrEmpty(ItemName + ItemContent))
            {
                StrBldXml.Append("\t<ftc:AdditionalData>\n");
                StrBldXml.Append("\t<ftc:AdditionalItem>\n");

                // Each part is still checked inside the wrapper, so a pair with only a name writes
                // an AdditionalItem holding ItemName alone.
                if (ItemName != null && ItemName != string.Empty)
                    StrBldXml.Append("\t<ftc:ItemName>" + SecurityElement.Escape(ItemName) + "</ftc:ItemName>\n");

                if (ItemContent != null && ItemContent != string.Empty)
                    StrBldXml.Append("\t<ftc:ItemContent>" + SecurityElement.Escape(ItemContent) + "</ftc:ItemContent>\n");

                StrBldXml.Append("\t</ftc:AdditionalItem>\n");
                StrBldXml.Append("\t</ftc:AdditionalData>\n");
            }
            return StrBldXml.ToString();
        }

        /// <summary>
        /// Fills the passed object, not the instance it is called on. DBNull cells become empty
        /// strings, which GetXml skips.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHAB ,ClsAdditionalData ObjAdditionalData)
        {
            ObjAdditionalData.ItemName = DT_AHAB["ItemName"].ToString();
            ObjAdditionalData.ItemContent = DT_AHAB["ItemContent"].ToString();
        }
    }
    /// <summary>
    /// Carries the document specification and account-number data for one account report. GetXml
    /// and GetXml_CRS read different subsets of these values, and Setvalue and Setvalue_CRS fill
    /// the matching subsets.
    /// </summary>
    class AR_AccountHolder
    {

        string arSrNo;
        string docTypeIndic;
        string docRefId;
        string corrMessageRefId;
        string corrDocRefId;
        string fiAccNumber;
        string fiAccNoType;
        string accountClosed;
        string undocumentedAccount;
        string closedAccount;
        string dormantAccount;
        string acctHolderType;
        string ctrlgPersonType;
        string corrFileSerialNumber;
        string corrAccountNumber;
        /// <summary>
        /// Account Report Sr. No.
        /// </summary>
        public string ARSrNo { get => arSrNo; set => arSrNo = value; }
        /// <summary>
        /// Document Type Indicator
        /// </summary>
        public string DocTypeIndic { get => docTypeIndic; set => docTypeIndic = value; }
        /// <summary>
        /// Document Reference ID
        /// </summary>
        public string DocRefId { get => docRefId; set => docRefId = value; }
        /// <summary>
        /// Correction Message Reference ID
        /// </summary>
        public string CorrMessageRefId { get => corrMessageRefId; set => corrMessageRefId = value; }
        /// <summary>
        /// Correction Document Reference ID
        /// </summary>
        public string CorrDocRefId { get => corrDocRefId; set => corrDocRefId = value; }
        /// <summary>
        /// Account Number (FI)
        /// </summary>
        public string FIAccNumber { get => fiAccNumber; set => fiAccNumber = value; }
        /// <summary>
        /// FI Account Number Type
        /// </summary>
        public string FIAccNoType { get => fiAccNoType; set => fiAccNoType = value; }
        /// <summary>
        /// Account Closed
        /// </summary>
        public string AccountClosed { get => accountClosed; set => accountClosed = value; }
        /// <summary>
        /// Undocumented Account
        /// </summary>
        public string UndocumentedAccount { get => undocumentedAccount; set => undocumentedAccount = value; }
        /// <summary>
        /// Closed Account
        /// </summary>
        public string ClosedAccount { get => closedAccount; set => closedAccount = value; }
        /// <summary>
        /// Dormant Account
        /// </summary>
        public string DormantAccount { get => dormantAccount; set => dormantAccount = value; }
        /// <summary>
        /// Account Holder Type
        /// </summary>
        public string AcctHolderType { get => acctHolderType; set => acctHolderType = value; }
        /// <summary>
        /// Controlling Person Type
        /// </summary>
        public string CtrlgPersonType { get => ctrlgPersonType; set => ctrlgPersonType = value; }
        /// <summary>
        /// Correction File Serial Number (CRS)
        /// </summary>
        public string CorrFileSerialNumber { get => corrFileSerialNumber; set => corrFileSerialNumber = value; }
        /// <summary>
        /// Correction Account Number(FI) (CRS)
        /// </summary>
        public string CorrAccountNumber { get => corrAccountNumber; set => corrAccountNumber = value; }

        /// <summary>
        /// Returns DocSpec followed by AccountNumber and AccountClosed as siblings with no
        /// enclosing element, so the caller supplies the surrounding account element.
        /// </summary>
        public string GetXml()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();
            // DocSpec is written even when all four of its children are empty, which gives an
            // empty DocSpec element.
            StrBldXml.Append("\t<ftc:DocSpec>\n");

            if (DocTypeIndic != null && DocTypeIndic != string.Empty)
                StrBldXml.Append("\t<ftc:DocTypeIndic>" + SecurityElement.Escape(DocTypeIndic) + "</ftc:DocTypeIndic>\n");

            if (DocRefId != null && DocRefId != string.Empty)
                StrBldXml.Append("\t<ftc:DocRefId>" + SecurityElement.Escape(DocRefId) + "</ftc:DocRefId>\n");

            // The correction references are written whenever they are set. This method does not
            // compare them with DocTypeIndic.
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty)
                StrBldXml.Append("\t<ftc:CorrMessageRefId>" + SecurityElement.Escape(CorrMessageRefId) + "</ftc:CorrMessageRefId>\n");

            if (CorrDocRefId != null && CorrDocRefId != string.Empty)
                StrBldXml.Append("\t<ftc:CorrDocRefId>" + SecurityElement.Escape(CorrDocRefId) + "</ftc:CorrDocRefId>\n");

            StrBldXml.Append("\t</ftc:DocSpec>\n");

            //Account Detail
            if (FIAccNumber != null && FIAccNumber != string.Empty)
            {
                // The type attribute is attached only when there is an account number to carry it.
                // A type with no number writes nothing.
                if (FIAccNoType != null && FIAccNoType != string.Empty)
                    StrBldXml.Append("\t<ftc:AccountNumber AcctNumberType='" + SecurityElement.Escape(FIAccNoType) + "'>" + SecurityElement.Escape(FIAccNumber) + "</ftc:AccountNumber>\n");
                else
                    StrBldXml.Append("\t<ftc:AccountNumber>" + SecurityElement.Escape(FIAccNumber) + "</ftc:AccountNumber>\n");
            }

            // AccountClosed is written as the raw stored text. No conversion to a boolean happens
            // here.
            if (AccountClosed != null && AccountClosed != string.Empty)
                StrBldXml.Append("\t<ftc:AccountClosed>" + SecurityElement.Escape(AccountClosed) + "</ftc:AccountClosed>\n");

            return StrBldXml.ToString();
        }

        /// <summary>
        /// Builds the crs DocSpec, then the account number with up to four attributes. Unlike
        /// GetXml, it writes the correction file serial number and the corrected account number
        /// inside DocSpec. It has no separate AccountClosed element.
        /// </summary>
        public string GetXml_CRS()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();
            // As in GetXml, the DocSpec wrapper is always emitted, even with no children.
            StrBldXml.Append("\t<crs:DocSpec>\n");

            if (DocTypeIndic != null && DocTypeIndic != string.Empty)
                StrBldXml.Append("\t<crs:DocTypeIndic>" + SecurityElement.Escape(DocTypeIndic) + "</crs:DocTypeIndic>\n");

            if (DocRefId != null && DocRefId != string.Empty)
                StrBldXml.Append("\t<crs:DocRefId>" + SecurityElement.Escape(DocRefId) + "</crs:DocRefId>\n");

            // Each correction value is checked on its own, so any mix of the three may appear.
            // They always come after DocRefId and in this order.
            if (CorrFileSerialNumber != null && CorrFileSerialNumber != string.Empty)
                StrBldXml.Append("\t<crs:CorrFileSerialNumber>" + SecurityElement.Escape(CorrFileSerialNumber) + "</crs:CorrFileSerialNumber>\n");

            if (CorrDocRefId != null && CorrDocRefId != string.Empty)
                StrBldXml.Append("\t<crs:CorrDocRefId>" + SecurityElement.Escape(CorrDocRefId) + "</crs:CorrDocRefId>\n");

            if (CorrAccountNumber != null && CorrAccountNumber != string.Empty)
                StrBldXml.Append("\t<crs:CorrAccountNumber>" + SecurityElement.Escape(CorrAccountNumber) + "</crs:CorrAccountNumber>\n");

            StrBldXml.Append("\t</crs:DocSpec>\n");

            //Account Detail 
            if (FIAccNumber != null && FIAccNumber != string.Empty)
            {
                // The AcctNumberType, UndocumentedAccount, ClosedAccount and DormantAccount
                // attributes are written only inside this branch, which any one of them selects.
                // With none of them, the plain element below is used.
                if (!string.IsNullOrEmpty(FIAccNoType + UndocumentedAccount + ClosedAccount + DormantAccount))
                {
                    // The start tag is built in pieces. Each optional attribute append carries its
                    // own closing quote, and the final append closes the tag. For type "T" and
                    // ClosedAccount "true" this gives AcctNumberType ="T" ClosedAccount ="true">
                    // number; for ClosedAccount "true" alone, ClosedAccount ="true">number.
                    StrBldXml.Append("\t<crs:AccountNumber");

                    if (!string.IsNullOrEmpty(FIAccNoType))
                        StrBldXml.Append(" AcctNumberType =\"" + SecurityElement.Escape(FIAccNoType) + "\"");

                    if (!string.IsNullOrEmpty(UndocumentedAccount))
                        StrBldXml.Append("  UndocumentedAccount =\"" + SecurityElement.Escape(UndocumentedAccount) + "\"");

                    if (!string.IsNullOrEmpty(ClosedAccount))
                        StrBldXml.Append(" ClosedAccount =\"" + SecurityElement.Escape(ClosedAccount) + "\"");

                    if (!string.IsNullOrEmpty(DormantAccount))
                        StrBldXml.Append(" DormantAccount =\"" + SecurityElement.Escape(DormantAccount) + "\"");

                    StrBldXml.Append(">" + SecurityElement.Escape(FIAccNumber) + "</crs:AccountNumber>\n");
                }
                else
                    StrBldXml.Append("\t<crs:AccountNumber>" + SecurityElement.Escape(FIAccNumber) + "</crs:AccountNumber>\n");
            }

            return StrBldXml.ToString();
        }

        /// <summary>
        /// Fills the CRS subset of the target. For the account number and its type the row columns
        /// are AccountNumber and AccountNumberType, not the property names. A missing column
        /// throws. AccountClosed and CorrMessageRefId keep whatever the target already held.
        /// </summary>
        public void Setvalue_CRS(System.Data.DataRow DT_RFD, AR_AccountHolder ObjARAccHolder)
        {
            ObjARAccHolder.DocTypeIndic = DT_RFD["DocTypeIndic"].ToString();
            ObjARAccHolder.DocRefId = DT_RFD["DocRefId"].ToString();
            ObjARAccHolder.CorrFileSerialNumber = DT_RFD["CorrFileSerialNumber"].ToString();
            ObjARAccHolder.CorrDocRefId = DT_RFD["CorrDocRefId"].ToString();
            ObjARAccHolder.CorrAccountNumber = DT_RFD["CorrAccountNumber"].ToString();
            ObjARAccHolder.FIAccNumber = DT_RFD["AccountNumber"].ToString();
            ObjARAccHolder.FIAccNoType = DT_RFD["AccountNumberType"].ToString();
            ObjARAccHolder.UndocumentedAccount = DT_RFD["UndocumentedAccount"].ToString();
            ObjARAccHolder.ClosedAccount = DT_RFD["ClosedAccount"].ToString();
            ObjARAccHolder.DormantAccount = DT_RFD["DormantAccount"].ToString();
            ObjARAccHolder.AcctHolderType = DT_RFD["AcctHolderType"].ToString();
            ObjARAccHolder.CtrlgPersonType = DT_RFD["CtrlgPersonType"].ToString();
        }

        /// <summary>
        /// Fills only the seven values that GetXml reads. The CRS-only values on the target stay
        /// unchanged, so an object filled by both methods keeps values from each.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_RFD, AR_AccountHolder ObjARAccHolder)
        {
            ObjARAccHolder.DocTypeIndic = DT_RFD["DocTypeIndic"].ToString();
            ObjARAccHolder.DocRefId = DT_RFD["DocRefId"].ToString();
            ObjARAccHolder.CorrMessageRefId = DT_RFD["CorrMessageRefId"].ToString();
            ObjARAccHolder.CorrDocRefId = DT_RFD["CorrDocRefId"].ToString();
            ObjARAccHolder.FIAccNumber = DT_RFD["AccountNumber"].ToString();
            ObjARAccHolder.FIAccNoType = DT_RFD["AccountNumberType"].ToString();
            ObjARAccHolder.AccountClosed = DT_RFD["AccountClosed"].ToString();
        }
    }

    /// <summary>
    /// One payment: a type, an optional description and an amount with an optional currency,
    /// wrapped in a Payment element.
    /// </summary>
    class AR_Payment
    {
        string paymentAmount;
        string paymentCurrCode;
        string paymentType;
        string paymentTypeDesc;
        /// <summary>
        /// Payment Amount
        /// </summary>
        public string PaymentAmount { get => paymentAmount; set => paymentAmount = value; }
        /// <summary>
        /// Payment Currency Code
        /// </summary>
        public string PaymentCurrCode { get => paymentCurrCode; set => paymentCurrCode = value; }
        /// <summary>
        /// Payment Type
        /// </summary>
        public string PaymentType { get => paymentType; set => paymentType = value; }
        /// <summary>
        /// Payment Type Description
        /// </summary>
        public string PaymentTypeDesc { get => paymentTypeDesc; set => paymentTypeDesc = value; }

        /// <summary>
        /// The Payment wrapper is written even when all four values are empty, giving an empty
        /// element. Type, PaymentTypeDesc and PaymentAmnt always appear in that order.
        /// </summary>
        public string GetXml()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();
            StrBldXml.Append("\t<ftc:Payment>\n");

            if (PaymentType != null && PaymentType != string.Empty)
                StrBldXml.Append("\t<ftc:Type>" + SecurityElement.Escape(PaymentType) + "</ftc:Type>\n");

            if (PaymentTypeDesc != null && PaymentTypeDesc != string.Empty)
                StrBldXml.Append("\t<ftc:PaymentTypeDesc>" + SecurityElement.Escape(PaymentTypeDesc) + "</ftc:PaymentTypeDesc>\n");

            // The currency attribute needs an amount. Amount "100.00" with currency "USD" gives a
            // PaymentAmnt element with currCode='USD' and text 100.00. A currency with no amount
            // writes nothing.
            if (PaymentAmount != null && PaymentAmount != string.Empty)
            {
                if (PaymentCurrCode != null && PaymentCurrCode != string.Empty)
                    StrBldXml.Append("\t<ftc:PaymentAmnt currCode='" + SecurityElement.Escape(PaymentCurrCode) + "'>" + SecurityElement.Escape(PaymentAmount) + "</ftc:PaymentAmnt>\n");
                else
                    StrBldXml.Append("\t<ftc:PaymentAmnt>" + SecurityElement.Escape(PaymentAmount) + "</ftc:PaymentAmnt>\n");
            }
            StrBldXml.Append("\t</ftc:Payment>\n");

            return StrBldXml.ToString();
        }
        /// <summary>
        /// Same structure and rules as GetXml, with every element under the crs prefix.
        /// </summary>
        public string GetXml_CRS()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();
            StrBldXml.Append("\t<crs:Payment>\n");

            if (PaymentType != null && PaymentType != string.Empty)
                StrBldXml.Append("\t<crs:Type>" + SecurityElement.Escape(PaymentType) + "</crs:Type>\n");

            if (PaymentTypeDesc != null && PaymentTypeDesc != string.Empty)
                StrBldXml.Append("\t<crs:PaymentTypeDesc>" + SecurityElement.Escape(PaymentTypeDesc) + "</crs:PaymentTypeDesc>\n");

            if (PaymentAmount != null && PaymentAmount != string.Empty)
            {
                if (PaymentCurrCode != null && PaymentCurrCode != string.Empty)
                    StrBldXml.Append("\t<crs:PaymentAmnt currCode='" + SecurityElement.Escape(PaymentCurrCode) + "'>" + SecurityElement.Escape(PaymentAmount) + "</crs:PaymentAmnt>\n");
                else
                    StrBldXml.Append("\t<crs:PaymentAmnt>" + SecurityElement.Escape(PaymentAmount) + "</crs:PaymentAmnt>\n");
            }
            StrBldXml.Append("\t</crs:Payment>\n");

            return StrBldXml.ToString();
        }

        /// <summary>
        /// Copies only the amount, currency and type. PaymentTypeDesc on the target keeps its
        /// earlier value, so GetXml_CRS writes a description only if one was set some other way.
        /// </summary>
        public void Setvalue_CRS(System.Data.DataRow DT_AHAB, AR_Payment ObjAccHolderPayment)
        {
            ObjAccHolderPayment.PaymentAmount = DT_AHAB["PaymentAmount"].ToString();
            ObjAccHolderPayment.PaymentCurrCode = DT_AHAB["PaymentCurrCode"].ToString();
            ObjAccHolderPayment.PaymentType = DT_AHAB["PaymentType"].ToString();
        }

        /// <summary>
        /// Copies all four payment values. DBNull cells become empty strings, and their elements
        /// are then left out.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHAB, AR_Payment ObjAccHolderPayment)
        {
            ObjAccHolderPayment.PaymentAmount = DT_AHAB["PaymentAmount"].ToString();
            ObjAccHolderPayment.PaymentCurrCode = DT_AHAB["PaymentCurrCode"].ToString();
            ObjAccHolderPayment.PaymentType = DT_AHAB["PaymentType"].ToString();
            ObjAccHolderPayment.PaymentTypeDesc = DT_AHAB["PaymentTypeDesc"].ToString();
        }
    }
    /// <summary>
    /// An account balance and its currency, written as one element with no wrapper. Both forms
    /// return an empty string when the balance is empty.
    /// </summary>
    class ClsAccBal
    {
        string accountBalance;
        string accountBalanceCurrCode;
        /// <summary>
        /// Account Balance
        /// </summary>
        public string AccountBalance { get => accountBalance; set => accountBalance = value; }
        /// <summary>
        /// Account Balance Currency Code
        /// </summary>
        public string AccountBalanceCurrCode { get => accountBalanceCurrCode; set => accountBalanceCurrCode = value; }

        public string GetXml()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();

            // The currency is written only alongside a balance. A string "0" is non-empty, so a
            // zero balance is still written: "0" with no currency gives the bare element holding
            // 0.
            if (AccountBalance != null && AccountBalance != string.Empty)
            {
                if (AccountBalanceCurrCode != null && AccountBalanceCurrCode != string.Empty)
                    StrBldXml.Append("\t<ftc:AccountBalance currCode='" + SecurityElement.Escape(AccountBalanceCurrCode) + "'>" + SecurityElement.Escape(AccountBalance) + "</ftc:AccountBalance>\n");
                else
                    StrBldXml.Append("\t<ftc:AccountBalance>" + SecurityElement.Escape(AccountBalance) + "</ftc:AccountBalance>\n");
            }
            return StrBldXml.ToString();
        }
        public string GetXml_CRS()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();

            if (AccountBalance != null && AccountBalance != string.Empty)
            {
                if (AccountBalanceCurrCode != null && AccountBalanceCurrCode != string.Empty)
                    StrBldXml.Append("\t<crs:AccountBalance currCode='" + SecurityElement.Escape(AccountBalanceCurrCode) + "'>" + SecurityElement.Escape(AccountBalance) + "</crs:AccountBalance>\n");
                else
                    StrBldXml.Append("\t<crs:AccountBalance>" + SecurityElement.Escape(AccountBalance) + "</crs:AccountBalance>\n");
            }
            return StrBldXml.ToString();
        }

        /// <summary>
        /// Reads AccountBalance and AccountBalanceCurrCode into the given object. A row without
        /// either column throws ArgumentException from the DataRow indexer.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHAB,ClsAccBal ObjAccBal)
        {
            ObjAccBal.AccountBalance = DT_AHAB["AccountBalance"].ToString();
            ObjAccBal.AccountBalanceCurrCode = DT_AHAB["AccountBalanceCurrCode"].ToString();
        }
    }

    /// <summary>
    /// Three pool-report references written as one CARRef group under the ftc prefix. This class
    /// has no CRS form.
    /// </summary>
    class ClsAccCARRef
    {
        string poolReportingFIGIIN;
        string poolReportMsgRefId;
        string poolRptDocRefId;


        public string PoolReportingFIGIIN { get => poolReportingFIGIIN; set => poolReportingFIGIIN = value; }
        public string PoolReportMsgRefId { get => poolReportMsgRefId; set => poolReportMsgRefId = value; }
        public string PoolRptDocRefId { get => poolRptDocRefId; set => poolRptDocRefId = value; }

        public string GetXml()
        {
            System.Text.StringBuilder StrBldXml = new System.Text.StringBuilder();

            // Null parts concatenate as empty strings, so the group is written when any of the
            // three is set. When none is set, the method returns an empty string.
            if(!string.IsNullOrEmpty(PoolReportingFIGIIN + PoolReportMsgRefId + PoolRptDocRefId))
            {
                StrBldXml.Append("\t<ftc:CARRef>\n");

                // The element names differ from the property names: PoolReportingFIGIIN is written
                // as PoolReportReportingFIGIIN, and the message and document references become
                // PoolReportMessageRefId and PoolReportDocRefId.
                if (PoolReportingFIGIIN != null && PoolReportingFIGIIN != string.Empty)
                    StrBldXml.Append("\t<ftc:PoolReportReportingFIGIIN>" + SecurityElement.Escape(PoolReportingFIGIIN) + "</ftc:PoolReportReportingFIGIIN>\n");

                if (PoolReportMsgRefId != null && PoolReportMsgRefId != string.Empty)
                    StrBldXml.Append("\t<ftc:PoolReportMessageRefId>" + SecurityElement.Escape(PoolReportMsgRefId) + "</ftc:PoolReportMessageRefId>\n");

                if (PoolRptDocRefId != null && PoolRptDocRefId != string.Empty)
                    StrBldXml.Append("\t<ftc:PoolReportDocRefId>" + SecurityElement.Escape(PoolRptDocRefId) + "</ftc:PoolReportDocRefId>\n");

                StrBldXml.Append("\t</ftc:CARRef>\n");
            }

            return StrBldXml.ToString();
        }

        /// <summary>
        /// The row columns use yet other names: PoolReportReportingFIGIIN, PoolReportMessageRef and
        /// PoolReportDocRef. Renaming a column means changing this mapping, not the properties, and
        /// a missing column throws.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHAB ,ClsAccCARRef ObjClsAccCARRef)
        {
            ObjClsAccCARRef.PoolReportingFIGIIN = DT_AHAB["PoolReportReportingFIGIIN"].ToString();
            ObjClsAccCARRef.PoolReportMsgRefId = DT_AHAB["PoolReportMessageRef"].ToString();
            ObjClsAccCARRef.PoolRptDocRefId = DT_AHAB["PoolReportDocRef"].ToString();
        }
    }
}
