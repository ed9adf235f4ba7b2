/*
 * Holds one nationality value and renders it as a Nationality element, with the sfa prefix from
 * GetXml or the crs prefix from GetXml_CRS. Both return an empty string when the value is null or
 * empty.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class ClsNationality
    {
        private string nationality;

        public string Nationality
        {
            get { return nationality; }
            set { nationality = value; }
        }

        public string GetXml()
        {
            StringBuilder strNationality = new StringBuilder();

            // The value is inserted without SecurityElement.Escape, so it is written exactly as
            // stored.
            if (Nationality != null && Nationality != string.Empty)
                strNationality.Append("\t<sfa:Nationality>" + Nationality + "</sfa:Nationality>\n");

            return strNationality.ToString();
        }
        public string GetXml_CRS()
        {
            StringBuilder strNationality = new StringBuilder();

            if (Nationality != null && Nationality != string.Empty)
                strNationality.Append("\t<crs:Nationality>" + Nationality + "</crs:Nationality>\n");

            return strNationality.ToString();
        }
        /// <summary>
        /// Sets the value on ObjClsNationality rather than this instance. A DBNull column becomes
        /// an empty string, which the render methods skip.
        /// </summary>
        public void Setvalue(DataRow DT_RCC, ClsNationality ObjClsNationality)
        {
            ObjClsNationality.Nationality = DT_RCC["Nationality"].ToString();
        }
    }
}
