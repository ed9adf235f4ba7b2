/*
 * Holds the document-specification identifiers of one record and renders them as a DocSpec block,
 * under the ftc prefix in GetXml or the crs prefix in GetXml_CRS. Setvalue fills the identifiers
 * from a DataRow. The opening and closing DocSpec tags are always written. Each of the four
 * identifiers appears as a child only when non-null and non-empty, in the order DocTypeIndic,
 * DocRefId, CorrMessageRefId, CorrDocRefId.
 */
using System.Data;
using System.Linq;
using System.Text;


namespace FATCA_Return.XML_Classes
{
    class FIDocSpecs
    {
        private string _ReportingFISrNo;
        public string ReportingFISrNo
        {
            set { _ReportingFISrNo = value; }
            get { return _ReportingFISrNo; }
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
        private string _FilerCategory;
        public string FilerCategory
		{
            set { _FilerCategory = value; }
            get { return _FilerCategory; }
        }

        public string GetXml()
        {
            StringBuilder _pXMLData = new StringBuilder();
            _pXMLData.Append("<ftc:DocSpec>\n");
            // The values go in as stored, without escaping. With all four fields empty, the result
            // is still a DocSpec element with no children, unlike the name classes, which drop
            // empty elements.
            if (DocTypeIndic != null && DocTypeIndic != string.Empty) _pXMLData.Append("\t<ftc:DocTypeIndic>" + DocTypeIndic + "</ftc:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != string.Empty) _pXMLData.Append("\t<ftc:DocRefId>" + DocRefId + "</ftc:DocRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty) _pXMLData.Append("\t<ftc:CorrMessageRefId>" + CorrMessageRefId + "</ftc:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != string.Empty) _pXMLData.Append("\t<ftc:CorrDocRefId>" + CorrDocRefId + "</ftc:CorrDocRefId>\n");
            _pXMLData.Append("</ftc:DocSpec>\n");

            return _pXMLData.ToString();
        }

        public string GetXml_CRS()
        {
            StringBuilder _pXMLData = new StringBuilder();
            _pXMLData.Append("<crs:DocSpec>\n");
            // Uses the same fields, order and empty-value rule as GetXml; only the prefix differs.
            if (DocTypeIndic != null && DocTypeIndic != string.Empty) _pXMLData.Append("\t<crs:DocTypeIndic>" + DocTypeIndic + "</crs:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != string.Empty) _pXMLData.Append("\t<crs:DocRefId>" + DocRefId + "</crs:DocRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty) _pXMLData.Append("\t<crs:CorrMessageRefId>" + CorrMessageRefId + "</crs:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != string.Empty) _pXMLData.Append("\t<crs:CorrDocRefId>" + CorrDocRefId + "</crs:CorrDocRefId>\n");
            _pXMLData.Append("</crs:DocSpec>\n");
            return _pXMLData.ToString();
        }

        /// <summary>
        /// Copies four columns into ObjFIDocSpec. The row must contain all four or the indexer
        /// throws. DBNull values become empty strings, which the GetXml methods then omit.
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
