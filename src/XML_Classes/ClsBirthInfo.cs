/*
 * Holds birth date and place details and renders them as an sfa-prefixed or crs-prefixed BirthInfo
 * element. Setvalue reads five DataRow columns into the properties, two of them from columns with
 * a BIR suffix. GetXml and GetXml_CRS build the children first. They add the BirthInfo wrapper
 * only if at least one child was written, and return an empty string otherwise.
 */
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    internal class ClsBirthInfo
    {
        /// <summary>
        /// Stored as text and written out unchanged, so whatever string the row holds is emitted as
        /// the date.
        /// </summary>
        private string _BirthDate;
        private string _City;
        private string _CitySubentity;
        private string _CountryCode;
        private string _FormerCountryName;
        public string BirthDate
        {
            get
            {
                return _BirthDate;
            }

            set
            {
                _BirthDate = value;
            }
        }

        public string City
        {
            get
            {
                return _City;
            }

            set
            {
                _City = value;
            }
        }

        public string CitySubentity
        {
            get
            {
                return _CitySubentity;
            }

            set
            {
                _CitySubentity = value;
            }
        }

        public string CountryCode
        {
            get
            {
                return _CountryCode;
            }

            set
            {
                _CountryCode = value;
            }
        }

        public string FormerCountryName
        {
            get
            {
                return _FormerCountryName;
            }

            set
            {
                _FormerCountryName = value;
            }
        }

        public string GetXml()
        {
            StringBuilder sbBirthInfo = new StringBuilder();
            if (BirthDate != null && BirthDate != string.Empty)
                sbBirthInfo.Append("\t<sfa:BirthDate>" + SecurityElement.Escape(BirthDate) + "</sfa:BirthDate>\n");
            if (City != null && City != string.Empty)
                sbBirthInfo.Append("\t<sfa:City>" + SecurityElement.Escape(City) + "</sfa:City>\n");
            if (CitySubentity != null && CitySubentity != string.Empty)
                sbBirthInfo.Append("\t<sfa:CitySubentity>" + SecurityElement.Escape(CitySubentity) + "</sfa:CitySubentity>\n");
            // CountryCode and FormerCountryName each get their own CountryInfo wrapper. If both
            // are set, two separate CountryInfo elements are emitted: the first holds CountryCode
            // and the second FormerCountryName.
            if (CountryCode != null && CountryCode != string.Empty)
                sbBirthInfo.Append("\t<sfa:CountryInfo>\n\t<sfa:CountryCode>" + SecurityElement.Escape(CountryCode) + "</sfa:CountryCode>\n\t</sfa:CountryInfo>\n");

            if (FormerCountryName != null && FormerCountryName != string.Empty)
                sbBirthInfo.Append("\t<sfa:CountryInfo>\n\t<sfa:FormerCountryName>" + SecurityElement.Escape(FormerCountryName) + "</sfa:FormerCountryName>\n\t</sfa:CountryInfo>\n");
            // The buffer length tells whether any child was appended. With only City set, the
            // result is BirthInfo around one City element. With nothing set, the caller receives
            // an empty string and no wrapper.
            if (sbBirthInfo.Length > 0)
                return "\t<sfa:BirthInfo>\n" + sbBirthInfo.ToString() + "</sfa:BirthInfo>\n";
            else
                return string.Empty;

        }
        /// <summary>
        /// Same structure as GetXml with crs prefixes, including separate CountryInfo wrappers and
        /// the empty-string result when no field is set.
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder sbBirthInfo = new StringBuilder();
            if (BirthDate != null && BirthDate != string.Empty)
                sbBirthInfo.Append("\t<crs:BirthDate>" + SecurityElement.Escape(BirthDate) + "</crs:BirthDate>\n");
            if (City != null && City != string.Empty)
                sbBirthInfo.Append("\t<crs:City>" + SecurityElement.Escape(City) + "</crs:City>\n");
            if (CitySubentity != null && CitySubentity != string.Empty)
                sbBirthInfo.Append("\t<crs:CitySubentity>" + SecurityElement.Escape(CitySubentity) + "</crs:CitySubentity>\n");
            if (CountryCode != null && CountryCode != string.Empty)
                sbBirthInfo.Append("\t<crs:CountryInfo>\n\t<crs:CountryCode>" + SecurityElement.Escape(CountryCode) + "</crs:CountryCode>\n\t</crs:CountryInfo>\n");

            if (FormerCountryName != null && FormerCountryName != string.Empty)
                sbBirthInfo.Append("\t<crs:CountryInfo>\n\t<crs:FormerCountryName>" + SecurityElement.Escape(FormerCountryName) + "</crs:FormerCountryName>\n\t</crs:CountryInfo>\n");
            // As in GetXml, the empty check is what keeps an all-empty object from producing a
            // bare BirthInfo wrapper.
            if (sbBirthInfo.Length > 0)
                return "\t<crs:BirthInfo>\n" + sbBirthInfo.ToString() + "</crs:BirthInfo>\n";
            else
                return string.Empty;

        }
        /// <summary>
        /// City and CountryCode come from the CityBIR and CountryCodeBIR columns rather than
        /// same-named ones. Fills the passed object, not this instance. DBNull values become empty
        /// strings, which the renderers skip.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_RCC, ClsBirthInfo ObjClsBirthInfo)
        {
            ObjClsBirthInfo.BirthDate = DT_RCC["BirthDate"].ToString();
            ObjClsBirthInfo.City = DT_RCC["CityBIR"].ToString();
            ObjClsBirthInfo.CitySubentity = DT_RCC["CitySubentity"].ToString();
            ObjClsBirthInfo.CountryCode = DT_RCC["CountryCodeBIR"].ToString();
            ObjClsBirthInfo.FormerCountryName = DT_RCC["FormerCountryName"].ToString();
        }
    }
}
