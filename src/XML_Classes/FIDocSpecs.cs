/*
 * Holds the DocSpec fields for one reporting institution and renders them as a DocSpec block:
 * ftc-prefixed from GetXml, or crs-wrapped from GetXml_CRS. Setvalue copies four DataRow columns
 * into a target object before rendering. Each child element is written only when its value is
 * non-empty. The wrapper is always written, so with all four fields empty the output is an empty
 * DocSpec element. Values are concatenated without escaping.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class FIDocSpecs
    {
        private string reportingFISrNo;

        public string ReportingFISrNo
        {
            get { return reportingFISrNo; }
            set { reportingFISrNo = value; }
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
        private string filerCategory;

        public string FilerCategory
        {
            get { return filerCategory; }
            set { filerCategory = value; }
        }

        /// <summary>
        /// Output order is DocTypeIndic, DocRefId, CorrMessageRefId, CorrDocRefId. For example,
        /// DocTypeIndic "X" and DocRefId "R1" give
        /// "&lt;ftc:DocSpec&gt;\n\t&lt;ftc:DocTypeIndic&gt;X&lt;/ftc:DocTypeIndic&gt;\n\t&lt;ftc:DocRefId&gt;R1&lt;/ftc:DocRefId&gt;\n&lt;/ftc:DocSpec&gt;\n".
        /// </summary>
        public string GetXml()
        {
            StringBuilder strDocSpec = new StringBuilder();
            // The wrapper has no leading tab, but its children do.
            strDocSpec.Append("<ftc:DocSpec>\n");
            if (DocTypeIndic != null && DocTypeIndic != string.Empty)
                strDocSpec.Append("\t<ftc:DocTypeIndic>" + DocTypeIndic + "</ftc:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != string.Empty)
                strDocSpec.Append("\t<ftc:DocRefId>" + DocRefId + "</ftc:DocRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty)
                strDocSpec.Append("\t<ftc:CorrMessageRefId>" + CorrMessageRefId + "</ftc:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != string.Empty)
                strDocSpec.Append("\t<ftc:CorrDocRefId>" + CorrDocRefId + "</ftc:CorrDocRefId>\n");
            strDocSpec.Append("</ftc:DocSpec>\n");

            return strDocSpec.ToString();
        }
        public string GetXml_CRS()
        {
            StringBuilder strDocSpec = new StringBuilder();
            // The wrapper uses the crs prefix while its children use stf, so both namespaces must
            // be declared by the enclosing document.
            strDocSpec.Append("<crs:DocSpec>\n");
            if (DocTypeIndic != null && DocTypeIndic != string.Empty)
                strDocSpec.Append("\t<stf:DocTypeIndic>" + DocTypeIndic + "</stf:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != string.Empty)
                strDocSpec.Append("\t<stf:DocRefId>" + DocRefId + "</stf:DocRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty)
                strDocSpec.Append("\t<stf:CorrMessageRefId>" + CorrMessageRefId + "</stf:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != string.Empty)
                strDocSpec.Append("\t<stf:CorrDocRefId>" + CorrDocRefId + "</stf:CorrDocRefId>\n");
            strDocSpec.Append("</crs:DocSpec>\n");

            return strDocSpec.ToString();
        }
        /// <summary>
        /// Fills ObjFIDocSpec and reads only the four DocSpec columns. ReportingFISrNo and
        /// FilerCategory are not set here, and neither render method reads them.
        /// </summary>
        public void Setvalue(DataRow DT_RFD, FIDocSpecs ObjFIDocSpec)
        {
            ObjFIDocSpec.DocTypeIndic = DT_RFD["DocTypeIndic"].ToString();
            ObjFIDocSpec.DocRefId = DT_RFD["DocRefId"].ToString();
            ObjFIDocSpec.CorrMessageRefId = DT_RFD["CorrMessageRefId"].ToString();
            ObjFIDocSpec.CorrDocRefId = DT_RFD["CorrDocRefId"].ToString();
        }
    }
}
