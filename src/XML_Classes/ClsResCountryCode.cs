/*
 * Holds one residence country code and renders it as a single tab-indented XML element under
 * either the crs or the sfa prefix. Setvalue fills the code from a data row before rendering.
 */
using System;
using System.Linq;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    class ClsResCountryCode
    {
        private String reportingFISrNo;
        private String resCountryCode;
        #region Da
        public string ReportingFISrNo { get => reportingFISrNo; set => reportingFISrNo = value; }
        public string ResCountryCode { get => resCountryCode; set => resCountryCode = value; }
        #endregion
        public String GetXml_CRS()
        {
            StringBuilder sb = new StringBuilder();
            // A null or empty code yields an empty string, so no element is written. A DBNull
            // column read through Setvalue becomes an empty string and is dropped here.
            if (ResCountryCode != null && ResCountryCode != String.Empty)
                sb.Append("\t<crs:ResCountryCode>" + ResCountryCode + "</crs:ResCountryCode>\n");
            return sb.ToString();
        }
        public String GetXml()
        {
            StringBuilder sb = new StringBuilder();
            if (ResCountryCode != null && ResCountryCode != String.Empty)
                sb.Append("\t<sfa:ResCountryCode>" + ResCountryCode + "</sfa:ResCountryCode>\n");
            return sb.ToString();
        }
        public void Setvalue(System.Data.DataRow DT_RCC, XML_Classes.ClsResCountryCode ObjResCountryCode)
        {
            ObjResCountryCode.ResCountryCode = DT_RCC["ResCountryCode"].ToString();
        }

    }
}
