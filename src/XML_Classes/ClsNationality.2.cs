/*
 * Holds one nationality value read from the Nationality column of a DataRow and writes it as a
 * single sfa:Nationality line when it is non-empty.
 */
using System.Data;
using System.Linq;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    class ClsNationality
    {
        private string _Nationality;
        public string Nationality
        {
            get { return _Nationality; }
            set { _Nationality = value; }
        }

        public string GetXml()
        {
            StringBuilder _pXMLData = new StringBuilder();

            if (Nationality != null && Nationality != string.Empty)
                _pXMLData.Append("\t<sfa:Nationality>" + Nationality + "</sfa:Nationality>\n");

            return _pXMLData.ToString();
        }

        /// <summary>
        /// Always returns an empty string, so Nationality never appears in the crs output.
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder _pXMLData = new StringBuilder();

            return _pXMLData.ToString();
        }

        public void Setvalue(DataRow DT_RCC, ClsNationality ObjClsNationality)
        {
            ObjClsNationality.Nationality = DT_RCC["Nationality"].ToString();
        }
    }
}
