/*
 * Holds a nil report's document-specification identifiers and its no-account value, filled from a
 * DataRow by Setvalue. GetXml renders them as an ftc:DocSpec block followed by an optional
 * ftc:NoAccountToReport line. Each identifier becomes a child only when it is non-null and
 * non-empty.
 */
using System.Data;
using System.Linq;
using System.Text;


namespace FATCA_Return.XML_Classes
{
    class NillReport
    {
        private string _NilReportSrNo;
        public string NilReportSrNo
        {
            set { _NilReportSrNo = value; }
            get { return _NilReportSrNo; }
        }

        private string _DocTypeIndic;
        public string DocTypeIndic
        {
            set { _DocTypeIndic = value; }
            get { return _DocTypeIndic; }
        }
        private string _DocRefId;
        public string DocRefId
        {
            set { _DocRefId = value; }
            get { return _DocRefId; }
        }
        private string _CorrMessageRefId;
        public string CorrMessageRefId
        {
            set { _CorrMessageRefId = value; }
            get { return _CorrMessageRefId; }
        }
        private string _CorrDocRefId;
        public string CorrDocRefId
        {
            set { _CorrDocRefId = value; }
            get { return _CorrDocRefId; }
        }

        private string _NoAccToReport;
        public string NoAccToReport
        {
            set { _NoAccToReport = value; }
            get { return _NoAccToReport; }
        }

        public string GetXml()
        {
            StringBuilder _pXMLData = new StringBuilder();
            // The DocSpec children follow the same order and empty-value rule as
            // FIDocSpecs.GetXml. The tags are written even when all four fields are empty.
            _pXMLData.Append("<ftc:DocSpec>\n");
            if (DocTypeIndic != null && DocTypeIndic != string.Empty) _pXMLData.Append("\t<ftc:DocTypeIndic>" + DocTypeIndic + "</ftc:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != string.Empty) _pXMLData.Append("\t<ftc:DocRefId>" + DocRefId + "</ftc:DocRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty) _pXMLData.Append("\t<ftc:CorrMessageRefId>" + CorrMessageRefId + "</ftc:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != string.Empty) _pXMLData.Append("\t<ftc:CorrDocRefId>" + CorrDocRefId + "</ftc:CorrDocRefId>\n");
            _pXMLData.Append("</ftc:DocSpec>\n");
            // This line is appended after the closing DocSpec tag, so it sits beside DocSpec
            // rather than inside it. The value goes in as stored: a row holding "true" gives
            // <ftc:NoAccountToReport>true</ftc:NoAccountToReport>.
            if (NoAccToReport != null && NoAccToReport != string.Empty) _pXMLData.Append("\t<ftc:NoAccountToReport>" + NoAccToReport + "</ftc:NoAccountToReport>\n");
            
            return _pXMLData.ToString();
        }

        /// <summary>
        /// Copies five columns, including NoAccToReport. A missing column throws, and DBNull
        /// becomes an empty string, which GetXml omits.
        /// </summary>
        public void Setvalue(DataRow DT_NR, NillReport ObjNilReport)
        {
            ObjNilReport.DocTypeIndic = DT_NR["DocTypeIndic"].ToString();
            ObjNilReport.DocRefId = DT_NR["DocRefId"].ToString();
            ObjNilReport.CorrMessageRefId = DT_NR["CorrMessageRefId"].ToString();
            ObjNilReport.CorrDocRefId = DT_NR["CorrDocRefId"].ToString();
            ObjNilReport.NoAccToReport = DT_NR["NoAccToReport"].ToString();
        }
    }
}
