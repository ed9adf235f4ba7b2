/*
 * Holds one tax or identification number with its issuer details and renders it as a one-line,
 * tab-indented XML fragment. The variants differ by prefix, by element (TIN or IN) and by which
 * field supplies the issuedBy attribute. Each Setvalue variant copies a different set of columns
 * from a data row, so it must be paired with a matching renderer. Setvalue feeds GetXml,
 * GetXml_Individual_CRS and GetXml_ControllingPerson, Setvalue_CRS feeds GetXml_CRS, and
 * Setvalue_Organisation_CRS feeds GetXml_Organisation_CRS. On a fresh object, other pairings leave
 * the read fields null, which drops the element or its attribute.
 */
using System;
using System.Linq;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    class ClsTINIssuingCountry
    {
        private String reportingFISrNo;
        private string tin;
        private string idNo;
        private string inIssuedBy;
        private string tinIssuingCountry;
        private string inIssuingCountry;
        private string inType;
        #region Da
        public String ReportingFISrNo { get => reportingFISrNo; set => reportingFISrNo = value; }
        public String TIN { get => tin; set => tin = value; }
        public String ID_NO { get => idNo; set => idNo = value; }
        public String IN_issuedBy { get => inIssuedBy; set => inIssuedBy = value; }
        public String TINIssuingCountry { get => tinIssuingCountry; set => tinIssuingCountry = value; }
        public string INIssuingCountry { get => inIssuingCountry; set => inIssuingCountry = value; }
        public String INType { get => inType; set => inType = value; }

        #endregion
        public string GetXml_CRS()
        {
            StringBuilder sb = new StringBuilder();
            // Nothing is written without an ID_NO. When the issuer is present, INType is written
            // as an attribute even if null or empty, so issuedBy="X" INType="" can appear.
            if (ID_NO != null && ID_NO != String.Empty)
            {
                if (IN_issuedBy != null && IN_issuedBy != String.Empty)
                    sb.Append("\t<crs:IN issuedBy=\"" + IN_issuedBy + "\"  INType =\"" + INType + "\">" + ID_NO + "</crs:IN>\n");
                else
                    sb.Append("\t<crs:IN>" + ID_NO + "</crs:IN>\n");
            }
            return sb.ToString();
        }
        public string GetXml_Organisation_CRS()
        {
            StringBuilder sb = new StringBuilder();
            if (ID_NO != null && ID_NO != String.Empty)
            {
                // Same shape as GetXml_CRS, but the issuedBy attribute comes from
                // INIssuingCountry, the field that Setvalue_Organisation_CRS fills.
                if (INIssuingCountry != null && INIssuingCountry != String.Empty)
                    sb.Append("\t<crs:IN issuedBy=\"" + INIssuingCountry + "\"  INType =\"" + INType + "\">" + ID_NO + "</crs:IN>\n");
                else
                    sb.Append("\t<crs:IN>" + ID_NO + "</crs:IN>\n");
            }
            return sb.ToString();
        }
        public string GetXml_Individual_CRS()
        {
            StringBuilder sb = new StringBuilder();
            // The TIN variants quote issuedBy with single quotes, while the IN variants use double
            // quotes. With TIN "123" and country "US" this writes <crs:TIN
            // issuedBy='US'>123</crs:TIN>.
            if (TIN != null && TIN != String.Empty)
            {
                if (TINIssuingCountry != null && TINIssuingCountry != String.Empty)
                    sb.Append("\t<crs:TIN issuedBy='" + TINIssuingCountry + "'>" + TIN + "</crs:TIN>\n");
                else
                    sb.Append("\t<crs:TIN>" + TIN + "</crs:TIN>\n");
            }
            return sb.ToString();
        }
        public String GetXml()
        {
            StringBuilder sb = new StringBuilder();
            if (TIN != null && TIN != String.Empty)
            {
                if (TINIssuingCountry != null && TINIssuingCountry != String.Empty)
                    sb.Append("\t<sfa:TIN issuedBy='" + TINIssuingCountry + "'>" + TIN + "</sfa:TIN>\n");
                else
                    sb.Append("\t<sfa:TIN>" + TIN + "</sfa:TIN>\n");
            }
            return sb.ToString();
        }
        public String GetXml_ControllingPerson()
        {
            StringBuilder sb = new StringBuilder();
            // Produces the same text as GetXml_Individual_CRS for the same field values.
            if (TIN != null && TIN != String.Empty)
            {
                if (TINIssuingCountry != null && TINIssuingCountry != String.Empty)
                    sb.Append("\t<crs:TIN issuedBy='" + TINIssuingCountry + "'>" + TIN + "</crs:TIN>\n");
                else
                    sb.Append("\t<crs:TIN>" + TIN + "</crs:TIN>\n");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Writes into the passed object rather than this instance. DBNull values become empty
        /// strings, and a missing column makes the DataRow indexer throw.
        /// </summary>
        public void Setvalue_Organisation_CRS(System.Data.DataRow DT_MH, XML_Classes.ClsTINIssuingCountry ObjTIN)
        {
            ObjTIN.ID_NO = DT_MH["ID_NO"].ToString();
            ObjTIN.INIssuingCountry = DT_MH["INIssuingCountry"].ToString();
            ObjTIN.INType = DT_MH["INTYPE"].ToString();
        }
        public void Setvalue_CRS(System.Data.DataRow DT_MH, XML_Classes.ClsTINIssuingCountry ObjTIN)
        {
            ObjTIN.ID_NO = DT_MH["ID_NO"].ToString();
            ObjTIN.IN_issuedBy = DT_MH["IN_issuedBy"].ToString();
            ObjTIN.INType = DT_MH["INTYPE"].ToString();
        }
        /// <summary>
        /// Fills only TIN and TINIssuingCountry, the two fields read by the sfa and TIN-based crs
        /// renderers.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_MH, XML_Classes.ClsTINIssuingCountry ObjTIN)
        {
            ObjTIN.TIN = DT_MH["TIN"].ToString();
            ObjTIN.TINIssuingCountry = DT_MH["TINIssuingCountry"].ToString();
        }

    }
}
