/*
 * Holds a nil report's DocSpec fields and its no-accounts flag, and renders them as a FATCA
 * fragment. Setvalue copies five DataRow columns into a target object before GetXml is called. The
 * output is an ftc:DocSpec block whose children appear only when non-empty. It is followed by a
 * NoAccountToReport element when that value is set. Values are inserted without escaping.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class NillReport
    {
        private string nilReportSrNo;

        public string NilReportSrNo
        {
            get { return nilReportSrNo; }
            set { nilReportSrNo = value; }
        }
        private string docTypeIndic;

        public string DocTypeIndic
        {
            get { return docTypeIndic; }
            set { docTypeIndic = value; }
        }
        private string docRefId;

        public string DocRefId
        {
            get { return docRefId; }
            set { docRefId = value; }
        }
        private string corrMessageRefId;

        public string CorrMessageRefId
        {
            get { return corrMessageRefId; }
            set { corrMessageRefId = value; }
        }
        private string corrDocRefId;

        public string CorrDocRefId
        {
            get { return corrDocRefId; }
            set { corrDocRefId = value; }
        }
        private string noAccToReport;

        public string NoAccToReport
        {
            get { return noAccToReport; }
            set { noAccToReport = value; }
        }

        /// <summary>
        /// The DocSpec wrapper is always written, even when all four of its fields are empty. This
        /// class has no CRS variant.
        /// </summary>
        public string GetXml()
        {
            StringBuilder strNillReport = new StringBuilder();

            strNillReport.Append("<ftc:DocSpec>\n");
            if (DocTypeIndic != null && DocTypeIndic != string.Empty)
                strNillReport.Append("\t<ftc:DocTypeIndic>" + DocTypeIndic + "</ftc:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != string.Empty)
                strNillReport.Append("\t<ftc:DocRefId>" + DocRefId + "</ftc:DocRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty)
                strNillReport.Append("\t<ftc:CorrMessageRefId>" + CorrMessageRefId + "</ftc:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != string.Empty)
                strNillReport.Append("\t<ftc:CorrDocRefId>" + CorrDocRefId + "</ftc:CorrDocRefId>\n");
            strNillReport.Append("</ftc:DocSpec>\n");
            // NoAccountToReport is appended after the DocSpec closing tag, as a sibling rather
            // than a child. With NoAccToReport "true" the fragment ends
            // "</ftc:DocSpec>\n\t<ftc:NoAccountToReport>true</ftc:NoAccountToReport>\n".
            if (NoAccToReport != null && NoAccToReport != string.Empty)
                strNillReport.Append("\t<ftc:NoAccountToReport>" + NoAccToReport + "</ftc:NoAccountToReport>\n");

            return strNillReport.ToString();
        }
        /// <summary>
        /// Fills ObjNilReport rather than this instance. NilReportSrNo is not read from the row,
        /// and GetXml does not use it.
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
