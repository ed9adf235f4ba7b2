/*
 * Holds one postal address and renders it as an XML Address fragment in one of two reporting
 * formats. GetXml writes sfa-prefixed elements, and GetXml_CRS writes a crs:Address wrapper around
 * cfc-prefixed children. Setvalue copies the twelve address columns of a database row into an
 * instance, and then either renderer can be called any number of times, since neither one changes
 * state. Both renderers follow the same rules: a field produces an element only when it is neither
 * null nor empty, the structured fields are grouped under an AddressFix element, and the free-text
 * line comes after that group. The fragments declare no namespaces, so the document they are
 * placed into must declare the prefixes.
 */
using System.Data;
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    /// <summary>
    /// Every property is a plain string with no validation. An unset property stays null, which the
    /// renderers treat the same as an empty string.
    /// </summary>
    class Address
    {
        private string _CountryCode;
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }
        private string _LegalAddressType;
        public string LegalAddressType
        {
            get { return _LegalAddressType; }
            set { _LegalAddressType = value; }
        }
        private string _AddressFree;
        public string AddressFree
        {
            get { return _AddressFree; }
            set { _AddressFree = value; }
        }
        private string _Street;
        public string Street
        {
            get { return _Street; }
            set { _Street = value; }
        }
        private string _BuildingIdentifier;
        public string BuildingIdentifier
        {
            get { return _BuildingIdentifier; }
            set { _BuildingIdentifier = value; }
        }
        private string _SuiteIdentifier;
        public string SuiteIdentifier
        {
            get { return _SuiteIdentifier; }
            set { _SuiteIdentifier = value; }
        }
        private string _FloorIdentifier;
        public string FloorIdentifier
        {
            get { return _FloorIdentifier; }
            set { _FloorIdentifier = value; }
        }
        private string _DistrictName;
        public string DistrictName
        {
            get { return _DistrictName; }
            set { _DistrictName = value; }
        }
        private string _POB;
        public string POB
        {
            get { return _POB; }
            set { _POB = value; }
        }
        private string _PostCode;
        public string PostCode
        {
            get { return _PostCode; }
            set { _PostCode = value; }
        }
        private string _City;
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        private string _CountrySubentity;
        public string CountrySubentity
        {
            get { return _CountrySubentity; }
            set { _CountrySubentity = value; }
        }
        /// <summary>
        /// Builds the FATCA-style fragment. The Address element is always written, even when every
        /// property is empty, so an empty instance still yields an opening and closing Address
        /// pair.
        /// </summary>
        public string GetXml()
        {

            StringBuilder vstrXML = new StringBuilder(); //return value
            // Collects the structured parts separately so that the AddressFix wrapper is written
            // only if at least one of them is present.
            string strAddressFix = string.Empty;
            // A non-empty legal address type becomes a single-quoted attribute on the opening tag;
            // otherwise the tag has no attributes.
            if ((LegalAddressType != null) && (LegalAddressType != string.Empty))
                vstrXML.Append("<sfa:Address legalAddressType='" + LegalAddressType + "'>\n");
            else
                vstrXML.Append("\t<sfa:Address>\n");
            // CountryCode is appended straight to the builder, so it always comes before
            // AddressFix and AddressFree in the output, whatever order the fields were set in.
            if ((CountryCode != null) && (CountryCode != string.Empty))
                vstrXML.Append("\t<sfa:CountryCode>" + CountryCode + "</sfa:CountryCode>\n");
            // The structured parts are emitted in this fixed order: Street, BuildingIdentifier,
            // SuiteIdentifier, FloorIdentifier, DistrictName, POB, PostCode, City,
            // CountrySubentity. Reordering these checks changes the element order of the output.
            if ((Street != null) && (Street != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:Street>" + SecurityElement.Escape(Street) + "</sfa:Street>\n";
            if ((BuildingIdentifier != null) && (BuildingIdentifier != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:BuildingIdentifier>" + SecurityElement.Escape(BuildingIdentifier) + "</sfa:BuildingIdentifier>\n";
            if ((SuiteIdentifier != null) && (SuiteIdentifier != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:SuiteIdentifier>" + SecurityElement.Escape(SuiteIdentifier) + "</sfa:SuiteIdentifier>\n";
            if ((FloorIdentifier != null) && (FloorIdentifier != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:FloorIdentifier>" + SecurityElement.Escape(FloorIdentifier) + "</sfa:FloorIdentifier>\n";
            if ((DistrictName != null) && (DistrictName != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:DistrictName>" + SecurityElement.Escape(DistrictName) + "</sfa:DistrictName>\n";
            if ((POB != null) && (POB != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:POB>" + SecurityElement.Escape(POB) + "</sfa:POB>\n";
            if ((PostCode != null) && (PostCode != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:PostCode>" + SecurityElement.Escape(PostCode) + "</sfa:PostCode>\n";
            if ((City != null) && (City != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:City>" + SecurityElement.Escape(City) + "</sfa:City>\n";
            if ((CountrySubentity != null) && (CountrySubentity != string.Empty))
                strAddressFix = strAddressFix + "\t<sfa:CountrySubentity>" + SecurityElement.Escape(CountrySubentity) + "</sfa:CountrySubentity>\n";
            // Example: with only City set, strAddressFix holds one City line, and the output is
            // the Address tag, an AddressFix block containing that City, and the closing tag. With
            // none of the nine parts set, AddressFix is left out entirely.
            if (!string.IsNullOrEmpty(strAddressFix))
                vstrXML.Append("\t<sfa:AddressFix>\n" + strAddressFix + "\t</sfa:AddressFix>\n");
            // AddressFree is written after AddressFix, so one address can carry both the
            // structured form and the free-text form.
            if (!string.IsNullOrEmpty(AddressFree))
                vstrXML.Append("\t<sfa:AddressFree>" + SecurityElement.Escape(AddressFree) + "</sfa:AddressFree>\n");
            vstrXML.Append("\t</sfa:Address>\n");
            return vstrXML.ToString();
        }
        /// <summary>
        /// Builds the CRS-style fragment with the same selection rules and element order as GetXml.
        /// Only the prefixes differ (crs for the Address wrapper, cfc for its children), and the
        /// legal address type attribute uses double quotes.
        /// </summary>
        public string GetXml_CRS()
        {

            StringBuilder vstrXML = new StringBuilder(); //return value
            string strAddressFix = string.Empty;
            if ((LegalAddressType != null) && (LegalAddressType != string.Empty))
                vstrXML.Append("<crs:Address legalAddressType=\"" + LegalAddressType + "\">\n");
            else
                vstrXML.Append("\t<crs:Address>\n");
            if ((CountryCode != null) && (CountryCode != string.Empty))
                vstrXML.Append("\t<cfc:CountryCode>" + CountryCode + "</cfc:CountryCode>\n");
            if ((Street != null) && (Street != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:Street>" + SecurityElement.Escape(Street) + "</cfc:Street>\n";
            if ((BuildingIdentifier != null) && (BuildingIdentifier != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:BuildingIdentifier>" + SecurityElement.Escape(BuildingIdentifier) + "</cfc:BuildingIdentifier>\n";
            if ((SuiteIdentifier != null) && (SuiteIdentifier != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:SuiteIdentifier>" + SecurityElement.Escape(SuiteIdentifier) + "</cfc:SuiteIdentifier>\n";
            if ((FloorIdentifier != null) && (FloorIdentifier != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:FloorIdentifier>" + SecurityElement.Escape(FloorIdentifier) + "</cfc:FloorIdentifier>\n";
            if ((DistrictName != null) && (DistrictName != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:DistrictName>" + SecurityElement.Escape(DistrictName) + "</cfc:DistrictName>\n";
            if ((POB != null) && (POB != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:POB>" + SecurityElement.Escape(POB) + "</cfc:POB>\n";
            if ((PostCode != null) && (PostCode != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:PostCode>" + SecurityElement.Escape(PostCode) + "</cfc:PostCode>\n";
            if ((City != null) && (City != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:City>" + SecurityElement.Escape(City) + "</cfc:City>\n";
            if ((CountrySubentity != null) && (CountrySubentity != string.Empty))
                strAddressFix = strAddressFix + "\t<cfc:CountrySubentity>" + SecurityElement.Escape(CountrySubentity) + "</cfc:CountrySubentity>\n";
            // As in GetXml, the cfc:AddressFix wrapper appears only when at least one structured
            // part was non-empty.
            if (!string.IsNullOrEmpty(strAddressFix))
                vstrXML.Append("\t<cfc:AddressFix>\n" + strAddressFix + "\t</cfc:AddressFix>\n");
            if (!string.IsNullOrEmpty(AddressFree))
                vstrXML.Append("\t<cfc:AddressFree>" + SecurityElement.Escape(AddressFree) + "</cfc:AddressFree>\n");
            vstrXML.Append("\t</crs:Address>\n");
            return vstrXML.ToString();
        }
        /// <summary>
        /// Copies one row into the object passed in rather than into this instance, so a caller may
        /// pass this or any other Address. Each column is read by name, so the row must contain all
        /// twelve columns or the DataRow indexer throws. A DBNull value becomes an empty string
        /// through ToString and is then skipped by the renderers.
        /// </summary>
        public void Setvalue(DataRow DT_MH, Address ObjAddress)
        {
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
}
