/*
 * Holds an account balance and its currency code, filled from a row by Setvalue, and renders them
 * as a single AccountBalance element, in ftc form through GetXml or in crs form through
 * GetXml_CRS.
 */
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class ClsAccBal
    {
        private string _AccountBalance;
        public string AccountBalance
        {
            get { return _AccountBalance; }
            set { _AccountBalance = value; }
        }
        private string _AccountBalanceCurrCode;
        public string AccountBalanceCurrCode
        {
            get { return _AccountBalanceCurrCode; }
            set { _AccountBalanceCurrCode = value; }
        }
        /// <summary>
        /// Returns an empty string when the balance is null or empty, even if a currency code is
        /// set. Otherwise it writes the balance, with a single-quoted currCode attribute only when
        /// the currency code is non-empty.
        /// </summary>
        public string GetXml()
        {
            StringBuilder vstrXML = new StringBuilder();
            if ((AccountBalance != null) && (AccountBalance != string.Empty))
            {
                if ((AccountBalanceCurrCode != null) && (AccountBalanceCurrCode != string.Empty))
                    vstrXML.Append("\t<ftc:AccountBalance currCode='" + AccountBalanceCurrCode + "'>" + AccountBalance + "</ftc:AccountBalance>\n");
                else
                    vstrXML.Append("\t<ftc:AccountBalance>" + AccountBalance + "</ftc:AccountBalance>\n");
            }
            return vstrXML.ToString();
        }

        public string GetXml_CRS()
        {
            StringBuilder vstrXML = new StringBuilder();
            if ((AccountBalance != null) && (AccountBalance != string.Empty))
            {
                if ((AccountBalanceCurrCode != null) && (AccountBalanceCurrCode != string.Empty))
                    vstrXML.Append("\t<crs:AccountBalance currCode='" + AccountBalanceCurrCode + "'>" + AccountBalance + "</crs:AccountBalance>\n");
                else
                    vstrXML.Append("\t<crs:AccountBalance>" + AccountBalance + "</crs:AccountBalance>\n");
            }
            return vstrXML.ToString();
        }

        /// <summary>
        /// Both columns must exist in the row. A DBNull balance becomes an empty string, so that
        /// account renders no balance element.
        /// </summary>
        public void Setvalue(DataRow DT_AHAB, ClsAccBal ObjAccBal)
        {
            ObjAccBal.AccountBalance = DT_AHAB["AccountBalance"].ToString();
            ObjAccBal.AccountBalanceCurrCode = DT_AHAB["AccountBalanceCurrCode"].ToString();
        }
    }
}
