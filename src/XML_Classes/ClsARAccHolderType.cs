/*
 * Holds an account holder type and a controlling person type read from a DataRow, and renders each
 * as a single escaped XML element. Setvalue or Setvalue_CRS fills the value first. GetXml writes
 * AccountHolderType with the ftc prefix, GetXml_CRS_Organisational writes the same value with the
 * crs prefix, and GetXml_CRS writes CtrlPersonType. Each renderer returns an empty string when its
 * value is null or empty, so callers can append the result without checking.
 */
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    internal class ClsARAccHolderType
    {
        private string _AccountHolderType;
        private string _CtrlPersonType;
        public string AccountHolderType
        {
            get
            {
                return _AccountHolderType;
            }

            set
            {
                _AccountHolderType = value;
            }
        }

        public string CtrlPersonType
        {
            get
            {
                return _CtrlPersonType;
            }

            set
            {
                _CtrlPersonType = value;
            }
        }

        public string GetXml()
        {
            StringBuilder sbAccHolderType = new StringBuilder();
            // A null or empty value skips the element instead of writing an empty tag.
            // SecurityElement.Escape turns characters such as & and < into entities so the text
            // cannot break the markup.
            if (AccountHolderType != null && AccountHolderType != string.Empty)
                sbAccHolderType.Append("<ftc:AcctHolderType>" + SecurityElement.Escape(AccountHolderType) + "</ftc:AcctHolderType>\n");
            return sbAccHolderType.ToString();
        }
        public string GetXml_CRS()
        {
            StringBuilder sbAccHolderType = new StringBuilder();
            if (CtrlPersonType != null && CtrlPersonType != string.Empty)
                sbAccHolderType.Append("<crs:CtrlgPersonType>" + SecurityElement.Escape(CtrlPersonType) + "</crs:CtrlgPersonType>\n");
            return sbAccHolderType.ToString();
        }
        public string GetXml_CRS_Organisational()
        {
            StringBuilder sbAccHolderType = new StringBuilder();
            if (AccountHolderType != null && AccountHolderType != string.Empty)
                sbAccHolderType.Append("<crs:AcctHolderType>" + SecurityElement.Escape(AccountHolderType) + "</crs:AcctHolderType>\n");
            return sbAccHolderType.ToString();
        }
        /// <summary>
        /// Fills the object passed as ObjAccHolderType, not this instance, unless the caller passes
        /// the same object. If the AcctHolderType column is missing, the DataRow indexer throws. A
        /// DBNull value becomes an empty string, which the renderers then skip.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHOT, ClsARAccHolderType ObjAccHolderType)
        {
            ObjAccHolderType.AccountHolderType = DT_AHOT["AcctHolderType"].ToString();
        }
        public void Setvalue_CRS(System.Data.DataRow DT_AHOT, ClsARAccHolderType ObjAccHolderType)
        {
            ObjAccHolderType.CtrlPersonType = DT_AHOT["CtrlgPersonType"].ToString();
        }
    }
}
