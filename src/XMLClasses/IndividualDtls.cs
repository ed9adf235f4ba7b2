/*
 * Builds the form61b IndividualDtls fragment for one individual. Setvalue copies ID-prefixed
 * scalar columns from one row and creates a name, nationality, country-of-residence, TIN and
 * address object from each row of a second set. GetXml writes the scalars in place and hands each
 * list item to its own serializer. Unlike the controlling-person layout, there is no type element
 * or inner wrapper, so every child sits directly under IndividualDtls. Null or empty values are
 * omitted except for the few tags written unconditionally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    class IndividualDtls
    {
        public List<NameDtls> Names { get; set; }
        public string CustomerID { get; set; }
        public string FathersName { get; set; }
        public string SpouseName { get; set; }
        public string Gender { get; set; }
        public string PAN { get; set; }
        public string Aadhaar { get; set; }
        public string IdentificationType { get; set; }
        public string IdentificationNum { get; set; }
        public string OccupationType { get; set; }
        public string Occupation { get; set; }
        public string DOB { get; set; }
        public List<NationalityDtls> Nationalities { get; set; }
        public List<CountryOfResDtls> CountryOfRess { get; set; }
        public List<TINDtls> TINs { get; set; }
        public List<AddressDtls> Addresses { get; set; }
        public string BirthInfo { get; set; }
        public string PlaceOfBirth { get; set; }
        public string SubEntityOfBirth { get; set; }
        public string CountryInfo { get; set; }
        public string CountryOfBirth { get; set; }
        public string FormerCountryName { get; set; }
        public string PrimaryContactNo { get; set; }
        public string Pri_MobileNo { get; set; }
        public string Oth_MobileNo { get; set; }
        public string OtherContactNo { get; set; }
        public string Remarks { get; set; }
        public string Pri_StdCode { get; set; }
        public string Pri_PhoneNo { get; set; }
        public string Oth_StdCode { get; set; }
        public string Oth_PhoneNo { get; set; }
        /// <summary>
        /// Builds the element as text in a fixed order, and the order of appends is the element
        /// order in the output. Names, occupation, birth places and remarks are escaped; the other
        /// values are concatenated exactly as stored.
        /// </summary>
        public string GetXml()
        {
            // The text is built line by line, with one indent per child line and no extra indent
            // for nesting.
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<form61b:IndividualDtls>\n");
            // Names is null unless Setvalue found rows. The null checks on all five lists let
            // GetXml run on an object whose lists were never set.
            if (Names != null)
            {
                foreach (NameDtls nmDtls in Names)
                {
                    strXml.Append(nmDtls.GetXml());
                }
            }
            // Optional scalars are skipped when null or empty. Because Setvalue turns DBNull into
            // "", a missing database value drops the element. These identifiers are inserted as
            // stored, without escaping.
            if (CustomerID != null && CustomerID != String.Empty) strXml.Append("	<form61b:CustomerID>" + CustomerID + "</form61b:CustomerID>\n");
            if (FathersName != null && FathersName != String.Empty) strXml.Append("	<form61b:FathersName>" + SecurityElement.Escape(FathersName) + "</form61b:FathersName>\n");
            if (SpouseName != null && SpouseName != String.Empty) strXml.Append("	<form61b:SpouseName>" + SecurityElement.Escape(SpouseName) + "</form61b:SpouseName>\n");
            // Gender, IdentificationType and OccupationType have no presence test, so an empty
            // value still produces an empty element.
            strXml.Append("	<form61b:Gender>" + Gender + "</form61b:Gender>\n");
            if (PAN != null && PAN != String.Empty) strXml.Append("	<form61b:PAN>" + PAN + "</form61b:PAN>\n");
            // The Aadhaar property is written under the AadhaarNum tag.
            if (Aadhaar != null && Aadhaar != String.Empty) strXml.Append("	<form61b:AadhaarNum>" + Aadhaar + "</form61b:AadhaarNum>\n");
            strXml.Append("	<form61b:IdentificationType>" + IdentificationType + "</form61b:IdentificationType>\n");
            if (IdentificationNum != null && IdentificationNum != String.Empty) strXml.Append("	<form61b:IdentificationNum>" + IdentificationNum + "</form61b:IdentificationNum>\n");
            strXml.Append("	<form61b:OccupationType>" + OccupationType + "</form61b:OccupationType>\n");
            if (Occupation != null && Occupation != String.Empty) strXml.Append("	<form61b:Occupation>" + SecurityElement.Escape(Occupation) + "</form61b:Occupation>\n");
            if (DOB != null && DOB != String.Empty) strXml.Append("	<form61b:DOB>" + DOB + "</form61b:DOB>\n");
            if (Nationalities != null)
            {
                foreach (NationalityDtls natDtls in Nationalities)
                {
                    strXml.Append(natDtls.GetXml());
                }
            }
            if (CountryOfRess != null)
            {
                foreach (CountryOfResDtls ctrOfRes in CountryOfRess)
                {
                    strXml.Append(ctrOfRes.GetXml());
                }
            }
            // BirthInfo is written even when empty. SubEntityOfBirth can carry a value here,
            // because Setvalue reads IDCitySubEntityOfBirth into it.
            strXml.Append("	<form61b:BirthInfo>\n");
            if (PlaceOfBirth != null && PlaceOfBirth != String.Empty) strXml.Append("	<form61b:PlaceOfBirth>" + SecurityElement.Escape(PlaceOfBirth) + "</form61b:PlaceOfBirth>\n");
            if (SubEntityOfBirth != null && SubEntityOfBirth != String.Empty) strXml.Append("	<form61b:SubEntityOfBirth>" + SecurityElement.Escape(SubEntityOfBirth) + "</form61b:SubEntityOfBirth>\n");
            // CountryInfo opens only when CountryOfBirth or FormerCountryName is non-empty. With
            // CountryOfBirth set and FormerCountryName empty, CountryInfo holds only
            // CountryOfBirth.
            if ((CountryOfBirth != null && CountryOfBirth != String.Empty) || (FormerCountryName != null && FormerCountryName != String.Empty))
            {
                strXml.Append("	<form61b:CountryInfo>\n");
                if (CountryOfBirth != null && CountryOfBirth != String.Empty) strXml.Append("	<form61b:CountryOfBirth>" + CountryOfBirth + "</form61b:CountryOfBirth>\n");
                if (FormerCountryName != null && FormerCountryName != String.Empty) strXml.Append("	<form61b:FormerCountryName>" + SecurityElement.Escape(FormerCountryName) + "</form61b:FormerCountryName>\n");
                strXml.Append("	</form61b:CountryInfo>\n");
            }
            strXml.Append("	</form61b:BirthInfo>\n");
            if (TINs != null)
            {
                foreach (TINDtls tinDtls in TINs)
                {
                    strXml.Append(tinDtls.GetXml());
                }
            }
            if (Addresses != null)
            {
                foreach (AddressDtls addDtls in Addresses)
                {
                    strXml.Append(addDtls.GetXML());
                }
            }

            // An STD code switches to the landline layout: a PhoneNo group followed by MobileNo,
            // written even if the mobile is empty. Without an STD code, only a non-empty mobile
            // produces PrimaryContactNo, and with neither the element is omitted. Example:
            // Pri_StdCode and Pri_PhoneNo set with Pri_MobileNo "" give the PhoneNo group plus an
            // empty MobileNo.
            if (Pri_StdCode != null && Pri_StdCode != String.Empty)
            {
                strXml.Append("	<form61b:PrimaryContactNo>\n");
                // The outer group and the inner number element share the PhoneNo name.
                strXml.Append("	<form61b:PhoneNo>\n");
                strXml.Append("	<form61b:STDcode>" + Pri_StdCode + "</form61b:STDcode>\n");
                strXml.Append("	<form61b:PhoneNo>" + Pri_PhoneNo + "</form61b:PhoneNo>\n");
                strXml.Append("	</form61b:PhoneNo>\n");
                strXml.Append("	<form61b:MobileNo>" + Pri_MobileNo + "</form61b:MobileNo>\n");
                strXml.Append("	</form61b:PrimaryContactNo>\n");
            }
            else if (Pri_MobileNo != null && Pri_MobileNo != String.Empty)
            {
                strXml.Append("	<form61b:PrimaryContactNo>\n");
                strXml.Append("	<form61b:MobileNo>" + Pri_MobileNo + "</form61b:MobileNo>\n");
                strXml.Append("	</form61b:PrimaryContactNo>\n");
            }

            // The same choice applies to the other contact, keyed first on Oth_StdCode and then on
            // Oth_MobileNo.
            if (Oth_StdCode != null && Oth_StdCode != String.Empty)
            {
                strXml.Append("	<form61b:OtherContactNo>\n");
                strXml.Append("	<form61b:PhoneNo>\n");
                strXml.Append("	<form61b:STDcode>" + Oth_StdCode + "</form61b:STDcode>\n");
                strXml.Append("	<form61b:PhoneNo>" + Oth_PhoneNo + "</form61b:PhoneNo>\n");
                strXml.Append("	</form61b:PhoneNo>\n");
                strXml.Append("	<form61b:MobileNo>" + Oth_MobileNo + "</form61b:MobileNo>\n");
                strXml.Append("	</form61b:OtherContactNo>\n");
            }
            else if (Oth_MobileNo != null && Oth_MobileNo != String.Empty)
            {
                strXml.Append("	<form61b:OtherContactNo>\n");
                strXml.Append("	<form61b:MobileNo>" + Oth_MobileNo + "</form61b:MobileNo>\n");
                strXml.Append("	</form61b:OtherContactNo>\n");
            }
            // Remarks is escaped and is the last child before the closing tag.
            if (Remarks != null && Remarks != String.Empty) strXml.Append("	<form61b:Remarks>" + SecurityElement.Escape(Remarks) + "</form61b:Remarks>\n");
            strXml.Append("</form61b:IndividualDtls>\n");
            return strXml.ToString();
        }

        /// <summary>
        /// Loads every scalar from DT and rebuilds the five child lists from Dt_PB_ID_MltRow.
        /// ToString turns DBNull into "". An unknown column name makes the DataRow indexer throw
        /// ArgumentException, and a null row array makes the foreach throw.
        /// </summary>
        public void Setvalue(DataRow DT, DataRow[] Dt_PB_ID_MltRow)
        {
            CustomerID = DT["IDCustomerID"].ToString();
            FathersName = DT["IDFatherName"].ToString();
            SpouseName = DT["IDSpouseName"].ToString();
            Gender = DT["IDGender"].ToString();
            PAN = DT["IDPAN"].ToString();
            Aadhaar = DT["IDAadhaarNumber"].ToString();
            IdentificationType = DT["IDIdentificationType"].ToString();
            IdentificationNum = DT["IDIdentificationNumber"].ToString();
            OccupationType = DT["IDOccupationType"].ToString();
            Occupation = DT["IDOccupation"].ToString();
            DOB = DT["IDBirthDate"].ToString();
            BirthInfo = DT["IDBirthDate"].ToString();
            PlaceOfBirth = DT["IDPlaceOfBirth"].ToString();
            SubEntityOfBirth = DT["IDCitySubEntityOfBirth"].ToString();
            CountryOfBirth = DT["IDCountryOfBirth"].ToString();
            FormerCountryName = DT["IDFormerCountryName"].ToString();
            PrimaryContactNo = DT["Pri_PhoneNo"].ToString();
            Pri_MobileNo = DT["Pri_Mobile"].ToString();
            Oth_MobileNo = DT["Oth_Mobile"].ToString();
            OtherContactNo = DT["Oth_PhoneNo"].ToString();
            Remarks = DT["IDRemarks"].ToString();

            // These four feed the contact branches in GetXml. Pri_PhoneNo and Oth_PhoneNo are the
            // number fields GetXml writes.
            Pri_StdCode = DT["Pri_StdCode"].ToString();
            Pri_PhoneNo = DT["Pri_PhoneNo"].ToString();
            Oth_StdCode = DT["Oth_StdCode"].ToString();
            Oth_PhoneNo = DT["Oth_PhoneNo"].ToString();

            // The lists grow in step, with one item each per row. Three rows give three entries in
            // every list, blank fields included, and CountryOfResDtls then writes nothing for a
            // blank entry.
            List<NameDtls> names = new List<NameDtls>();
            List<NationalityDtls> nat = new List<NationalityDtls>();
            List<CountryOfResDtls> ctrOfRes = new List<CountryOfResDtls>();
            List<TINDtls> tin = new List<TINDtls>();
            List<AddressDtls> add = new List<AddressDtls>();
            
            foreach (DataRow dr in Dt_PB_ID_MltRow)
            {
                NameDtls ObjName = new NameDtls();
                // SetvalueID makes each child read its ID-prefixed columns from the same row, for
                // example IDCountryOfResidence for country of residence.
                ObjName.SetvalueID(dr);
                names.Add(ObjName);

                NationalityDtls ObjNtionality = new NationalityDtls();
                ObjNtionality.SetvalueID(dr);
                nat.Add(ObjNtionality);

                CountryOfResDtls ObjCtrOfRes = new CountryOfResDtls();
                ObjCtrOfRes.SetvalueID(dr);
                ctrOfRes.Add(ObjCtrOfRes);

                TINDtls ObjTIN = new TINDtls();
                ObjTIN.SetvalueID(dr);
                tin.Add(ObjTIN);

                AddressDtls ObjAdd = new AddressDtls();
                ObjAdd.SetvalueID(dr);
                add.Add(ObjAdd);                
            }

            // Lists are assigned only when non-empty. With zero rows the previous values stay,
            // null on a new instance, so GetXml skips them.
            if (names.Count > 0) Names = names;
            if (nat.Count > 0) Nationalities = nat;
            if (ctrOfRes.Count > 0) CountryOfRess = ctrOfRes;
            if (tin.Count > 0) TINs = tin;
            if (add.Count > 0) Addresses = add;

        }
    }
}
