/*
 * Holds the three pool-report references from a row and renders them as an optional ftc:CARRef
 * block with one child per non-empty reference. The class has no CRS-form renderer.
 */
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class ClsAccCARRef
    {
        private string _PoolReportingFIGIIN;
        public string PoolReportingFIGIIN
        {
            get { return _PoolReportingFIGIIN; }
            set { _PoolReportingFIGIIN = value; }
        }
        private string _PoolReportMsgRefId;
        public string PoolReportMsgRefId
        {
            get { return _PoolReportMsgRefId; }
            set { _PoolReportMsgRefId = value; }
        }
        private string _PoolRptDocRefId;
        public string PoolRptDocRefId
        {
            get { return _PoolRptDocRefId; }
            set { _PoolRptDocRefId = value; }
        }
        public string GetXml()
        {
            StringBuilder vstrXML = new StringBuilder();
            // The three values are concatenated, with null counting as empty, so the block is
            // written whenever any one of them is non-empty. For example, a row with only the
            // document reference set yields a CARRef holding just PoolReportDocRefId.
            if (!string.IsNullOrEmpty(PoolReportingFIGIIN + PoolReportMsgRefId + PoolRptDocRefId))
            {
                vstrXML.Append("\t<ftc:CARRef>\n");
                if ((PoolReportingFIGIIN != null) && (PoolReportingFIGIIN != string.Empty))
                    vstrXML.Append("\t<ftc:PoolReportReportingFIGIIN>" + PoolReportingFIGIIN + "</ftc:PoolReportReportingFIGIIN>\n");
                if ((PoolReportMsgRefId != null) && (PoolReportMsgRefId != string.Empty))
                    vstrXML.Append("\t<ftc:PoolReportMessageRefId>" + PoolReportMsgRefId + "</ftc:PoolReportMessageRefId>\n");
                if ((PoolRptDocRefId != null) && (PoolRptDocRefId != string.Empty))
                    vstrXML.Append("\t<ftc:PoolReportDocRefId>" + PoolRptDocRefId + "</ftc:PoolReportDocRefId>\n");
                vstrXML.Append("\t</ftc:CARRef>\n");

            }
            return vstrXML.ToString();
        }
        /// <summary>
        /// The column names differ from the property and element names: the message and document
        /// references come from PoolReportMessageRef and PoolReportDocRef. Renaming either column
        /// means changing these lookups.
        /// </summary>
        public void Setvalue(DataRow DT_AHAB, ClsAccCARRef ObjClsAccCARRef)
        {
            ObjClsAccCARRef.PoolReportingFIGIIN = DT_AHAB["PoolReportReportingFIGIIN"].ToString();
            ObjClsAccCARRef.PoolReportMsgRefId = DT_AHAB["PoolReportMessageRef"].ToString();
            ObjClsAccCARRef.PoolRptDocRefId = DT_AHAB["PoolReportDocRef"].ToString();
        }
    }
}
