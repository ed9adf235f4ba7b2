/*
 * Builds the form61b LegalEntityDtls XML fragment for one legal entity. Setvalue copies named
 * columns from a single DataRow. It also creates one residence-country, one TIN and one address
 * child for each row of a second row array. GetXml then writes the elements in a fixed order,
 * escapes text with SecurityElement.Escape and skips optional fields that are null or empty. For
 * the child lists it appends each child's own GetXml output. Setvalue must run before GetXml for
 * the output to reflect the data, and child sections are left out while their lists stay null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    /// <summary>
    /// Instances hold both the scalar fields of one entity and its repeated child records, and they
    /// are filled by Setvalue rather than by a constructor.
    /// </summary>
    class LegalEntityDtls
    {
        public String Name { get; set; }
        public String NameType { get; set; }
        public String CustomerID { get; set; }
        public String HolderTypeUS { get; set; }
        public String HolderTypeOthrs { get; set; }
        public String ConstitutionType { get; set; }
        public String DateOfIncorp { get; set; }
        public String NatureOfBussiness { get; set; }
        public String Code { get; set; }
        public String PAN { get; set; }
        public String IdentificationType { get; set; }
        public String IdentificationNum { get; set; }
        public String IdentifyCountry { get; set; }
        public String IncorpPlace { get; set; }
        public String IncorpCountry { get; set; }
        /// <summary>
        /// These three lists are either null or hold one entry per row passed to Setvalue, so when
        /// they are filled they all have the same length.
        /// </summary>
        public List<CountryOfResDtls> CountryOfRess { get; set; }
        public List<TINDtls> TINs { get; set; }
        public List<AddressDtls> Addresses { get; set; }
        public String CountryCode { get; set; }
        public String PrimaryContactNo { get; set; }
        public String Pri_MobileNo { get; set; }
        public String Oth_MobileNo { get; set; }
        public String OtherContactNo { get; set; }
        public String Remarks { get; set; }
        /// <summary>
        /// The four LED_ fields set the shape of the contact blocks in GetXml: a non-empty STD code
        /// selects the full phone form over the mobile-only form.
        /// </summary>
        public String LED_Pri_StdCode { get; set; }
        public String LED_Pri_PhoneNo { get; set; }
        public String LED_Oth_StdCode { get; set; }
        public String LED_Oth_PhoneNo { get; set; }

        /// <summary>
        /// Elements come out in a fixed order: scalar fields, then every residence country, then
        /// every TIN, then every address, then contact numbers and remarks. Name, HolderTypeUS,
        /// HolderTypeOthrs, ConstitutionType and IdentificationType are always written, so an unset
        /// value gives an empty element. The other scalar fields are skipped when null or empty.
        /// </summary>
        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();

            strXml.Append("<form61b:LegalEntityDtls>\n");
            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities. A null
            // property adds nothing to the concatenation, which leaves an empty element.
            strXml.Append("\t<form61b:Name>" + SecurityElement.Escape(Name) + "</form61b:Name>\n");
            if (NameType != null && NameType != String.Empty)
                strXml.Append("\t<form61b:NameType>" + SecurityElement.Escape(NameType) + "</form61b:NameType>\n");
            if (CustomerID != null && CustomerID != String.Empty)
                strXml.Append("\t<form61b:CustomerID>" + SecurityElement.Escape(CustomerID) + "</form61b:CustomerID>\n");
            strXml.Append("\t<form61b:HolderTypeUS>" + SecurityElement.Escape(HolderTypeUS) + "</form61b:HolderTypeUS>\n");
            strXml.Append("\t<form61b:HolderTypeOthrs>" + SecurityElement.Escape(HolderTypeOthrs) + "</form61b:HolderTypeOthrs>\n");
            strXml.Append("\t<form61b:ConstitutionType>" + SecurityElement.Escape(ConstitutionType) + "</form61b:ConstitutionType>\n");
            if (DateOfIncorp != null && DateOfIncorp != String.Empty)
                strXml.Append("\t<form61b:DateOfIncorp>" + SecurityElement.Escape(DateOfIncorp) + "</form61b:DateOfIncorp>\n");
            if (NatureOfBussiness != null && NatureOfBussiness != String.Empty)
                strXml.Append("\t<form61b:NatureOfBussiness>" + SecurityElement.Escape(NatureOfBussiness) + "</form61b:NatureOfBussiness>\n");
            if (Code != null && Code != String.Empty)
                strXml.Append("\t<form61b:Code>" + SecurityElement.Escape(Code) + "</form61b:Code>\n");
            if (PAN != null && PAN != String.Empty)
                strXml.Append("\t<form61b:PAN>" + SecurityElement.Escape(PAN) + "</form61b:PAN>\n");
            strXml.Append("\t<form61b:IdentificationType>" + SecurityElement.Escape(IdentificationType) + "</form61b:IdentificationType>\n");
            if (IdentificationNum != null && IdentificationNum != String.Empty)
                strXml.Append("\t<form61b:IdentificationNum>" + SecurityElement.Escape(IdentificationNum) + "</form61b:IdentificationNum>\n");
            if (IdentifyCountry != null && IdentifyCountry != String.Empty)
                strXml.Append("\t<form61b:IdentifyCountry>" + SecurityElement.Escape(IdentifyCountry) + "</form61b:IdentifyCountry>\n");
            if (IncorpPlace != null && IncorpPlace != String.Empty)
                strXml.Append("\t<form61b:IncorpPlace>" + SecurityElement.Escape(IncorpPlace) + "</form61b:IncorpPlace>\n");
            if (IncorpCountry != null && IncorpCountry != String.Empty)
                strXml.Append("\t<form61b:IncorpCountry>" + SecurityElement.Escape(IncorpCountry) + "</form61b:IncorpCountry>\n");
            // Each child builds its own fragment and may return an empty string, as TINDtls does
            // when its TIN is blank. So a list entry does not guarantee an element in the output.
            if (CountryOfRess != null)
            {
                foreach (CountryOfResDtls CORD in CountryOfRess)
                {
                    strXml.Append(CORD.GetXml());
                }
            }
            if (TINs != null)
            {
                foreach (TINDtls TINDtl in TINs)
                {
                    strXml.Append(TINDtl.GetXml());
                }
            }
            if (Addresses != null)
            {
                foreach (AddressDtls Address in Addresses)
                {
                    strXml.Append(Address.GetXML());
                }
            }

            // A non-empty primary STD code produces a PrimaryContactNo holding a PhoneNo wrapper
            // with STDcode and an inner PhoneNo, followed by MobileNo even when it is blank. For
            // example, StdCode "22", PhoneNo "1234" and an empty mobile give an empty MobileNo
            // element inside the block.
            if (LED_Pri_StdCode != null && LED_Pri_StdCode != String.Empty)
            {
                strXml.Append("\t<form61b:PrimaryContactNo>\n");
                strXml.Append("\t<form61b:PhoneNo>\n");
                strXml.Append("\t<form61b:STDcode>" + SecurityElement.Escape(LED_Pri_StdCode) + "</form61b:STDcode>\n");
                strXml.Append("\t<form61b:PhoneNo>" + SecurityElement.Escape(LED_Pri_PhoneNo) + "</form61b:PhoneNo>\n");
                strXml.Append("\t</form61b:PhoneNo>\n");
                strXml.Append("\t<form61b:MobileNo>" + SecurityElement.Escape(Pri_MobileNo) + "</form61b:MobileNo>\n");
                strXml.Append("\t</form61b:PrimaryContactNo>\n");
            }
            else if (Pri_MobileNo != null && Pri_MobileNo != String.Empty)
            {
                // Without an STD code, a mobile number alone yields a PrimaryContactNo that holds
                // only MobileNo, and the landline number is not written. If both are empty, the
                // whole block is left out.
                strXml.Append("\t<form61b:PrimaryContactNo>\n");
                strXml.Append("\t<form61b:MobileNo>" + SecurityElement.Escape(Pri_MobileNo) + "</form61b:MobileNo>\n");
                strXml.Append("\t</form61b:PrimaryContactNo>\n");
            }



            // Other contact numbers follow the same two-branch rule as the primary ones, using the
            // LED_Oth fields and Oth_MobileNo.
            if (LED_Oth_StdCode != null && LED_Oth_StdCode != String.Empty)
            {
                strXml.Append("\t<form61b:OtherContactNo>\n");
                strXml.Append("\t<form61b:PhoneNo>\n");
                strXml.Append("\t<form61b:STDcode>" + SecurityElement.Escape(LED_Oth_StdCode) + "</form61b:STDcode>\n");
                strXml.Append("\t<form61b:PhoneNo>" + SecurityElement.Escape(LED_Oth_PhoneNo) + "</form61b:PhoneNo>\n");
                strXml.Append("\t</form61b:PhoneNo>\n");
                strXml.Append("\t<form61b:MobileNo>" + SecurityElement.Escape(Oth_MobileNo) + "</form61b:MobileNo>\n");

                strXml.Append("\t</form61b:OtherContactNo>\n");
            }
            else if (Oth_MobileNo != null && Oth_MobileNo != String.Empty)
            {
                strXml.Append("\t<form61b:OtherContactNo>\n");
                strXml.Append("\t<form61b:MobileNo>" + SecurityElement.Escape(Oth_MobileNo) + "</form61b:MobileNo>\n");
                strXml.Append("\t</form61b:OtherContactNo>\n");
            }
            if (Remarks != null && Remarks != String.Empty)
                strXml.Append("\t<form61b:Remarks>" + SecurityElement.Escape(Remarks) + "</form61b:Remarks>\n");
            strXml.Append("</form61b:LegalEntityDtls>\n");
            return strXml.ToString();
        }

        /// <summary>
        /// Each column is read by name, so a missing column makes the DataRow indexer throw. DBNull
        /// values become empty strings through ToString. A null PartBLD_MltRows makes the foreach
        /// throw.
        /// </summary>
        public void Setvalue(DataRow DT, DataRow[] PartBLD_MltRows)
        {
            Name = DT["LEDNameOfTheEntity"].ToString();
            NameType = DT["LEDNameType"].ToString();
            CustomerID = DT["LEDCustomerID"].ToString();
            HolderTypeUS = DT["LEDAccountHolderTypeForUSReportablePerson"].ToString();
            HolderTypeOthrs = DT["LEDAccountHolderTypeForOtherReportablePerson"].ToString();
            ConstitutionType = DT["LEDEntityConstitutionType"].ToString();
            DateOfIncorp = DT["LEDDateOfIncorporation"].ToString();
            NatureOfBussiness = DT["LEDNatureOfBusiness"].ToString();
            Code = DT["LEDBussinessCode"].ToString();
            PAN = DT["LEDPAN"].ToString();
            IdentificationType = DT["LEDIdentificationType"].ToString();
            IdentificationNum = DT["LEDIdentificationNo"].ToString();
            IdentifyCountry = DT["LEDIdentificationIissuingCountry"].ToString();
            IncorpPlace = DT["LEDPlaceOfIncorporation"].ToString();
            IncorpCountry = DT["LEDCountryOfIncorporation"].ToString();

            PrimaryContactNo = DT["LED_Pri_Mobile"].ToString();
            Pri_MobileNo = DT["LED_Pri_Mobile"].ToString();
            Oth_MobileNo = DT["LED_Oth_Mobile"].ToString();
            OtherContactNo = DT["LEDOtherTelephone"].ToString();
            Remarks = DT["LEDRemarks"].ToString();

            LED_Pri_StdCode = DT["LED_Pri_StdCode"].ToString();
            LED_Pri_PhoneNo = DT["LED_Pri_PhoneNo"].ToString();
            LED_Oth_StdCode = DT["LED_Oth_StdCode"].ToString();
            LED_Oth_PhoneNo = DT["LED_Oth_PhoneNo"].ToString();

            List<CountryOfResDtls> COR = new List<CountryOfResDtls>();
            List<TINDtls> TIN = new List<TINDtls>();
            List<AddressDtls> ADD = new List<AddressDtls>();
            // Each row yields exactly one residence country, one TIN and one address, and each
            // reads its LE-prefixed columns from that same row. Two rows therefore give two of
            // each.
            foreach (DataRow rws in PartBLD_MltRows)
            {
                CountryOfResDtls COR1 = new CountryOfResDtls();
                COR1.SetvalueLE(rws);
                COR.Add(COR1);

                TINDtls TIN1 = new TINDtls();
                TIN1.SetvalueLE(rws);
                TIN.Add(TIN1);

                AddressDtls ADD1 = new AddressDtls();
                ADD1.SetvalueLE(rws);
                ADD.Add(ADD1);
            }
            // The lists are assigned only when non-empty. An empty row array leaves the existing
            // list properties untouched, which is null on a new instance, and GetXml then omits
            // those sections.
            if (COR.Count > 0)
                CountryOfRess = COR;
            if (TIN.Count > 0)
                TINs = TIN;
            if (ADD.Count > 0)
                Addresses = ADD;
        }
    }
}
