/*
 * Holds one pool report read from a data row and renders it as an XML fragment in either the ftc
 * or the crs prefix. The fragment is a DocSpec block followed by the account count, pool report
 * type and pool balance elements. Setvalue copies the row's columns into the passed object, after
 * which GetXml or GetXml_CRS can be called on that object. Null or empty values drop their
 * element, except for the DocSpec wrapper and the pool balance element, which are always written.
 */
using System;
using System.Linq;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    class PoolReport
    {
        private String poolReportSrNo;
        private String docTypeIndic;
        private String docRefId;
        private String corrMessageRefId;
        private String corrDocRefId;
        private String accountCount;
        private String accountPoolReportType;
        private String poolBal;
        private String currCode;
        #region Da
        public String PoolReportSrNo { get => poolReportSrNo; set => poolReportSrNo = value; }
        public String DocTypeIndic { get => docTypeIndic; set => docTypeIndic = value; }
        public String DocRefId { get => docRefId; set => docRefId = value; }
        public String CorrMessageRefId { get => corrMessageRefId; set => corrMessageRefId = value; }
        public String CorrDocRefId { get => corrDocRefId; set => corrDocRefId = value; }
        public String AccountCount { get => accountCount; set => accountCount = value; }
        public String AccountPoolReportType { get => accountPoolReportType; set => accountPoolReportType = value; }
        public String PoolBal { get => poolBal; set => poolBal = value; }
        public String CurrCode { get => currCode; set => currCode = value; }
        #endregion

        /// <summary>
        /// The fragment has no enclosing element of its own: DocSpec and the three elements after
        /// it are returned as siblings.
        /// </summary>
        public String GetXml()
        {
            StringBuilder sb = new StringBuilder();
            // The DocSpec open and close tags are written unconditionally, so a row with no
            // DocSpec values still yields an empty ftc:DocSpec block.
            sb.Append("<ftc:DocSpec>\n");
            if (DocTypeIndic != null && DocTypeIndic != String.Empty)
                sb.Append("\t<ftc:DocTypeIndic>" + DocTypeIndic + "</ftc:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != String.Empty)
                sb.Append("\t<ftc:DocRefId>" + DocRefId + "</ftc:DocRefId>\n");
            // Each correction reference is written only when non-empty, so a row with empty
            // correction columns carries just the type indicator and reference id.
            if (CorrMessageRefId != null && CorrMessageRefId != String.Empty)
                sb.Append("\t<ftc:CorrMessageRefId>" + CorrMessageRefId + "</ftc:CorrMessageRefId>\n");
            if (CorrDocRefId != null && CorrDocRefId != String.Empty)
                sb.Append("\t<ftc:CorrDocRefId>" + CorrDocRefId + "</ftc:CorrDocRefId>\n");
            sb.Append("</ftc:DocSpec>\n");
            if (AccountCount != null && AccountCount != String.Empty)
                sb.Append("\t<ftc:AccountCount>" + AccountCount + "</ftc:AccountCount>\n");
            if (AccountPoolReportType != null && AccountPoolReportType != String.Empty)
                sb.Append("\t<ftc:AccountPoolReportType>" + AccountPoolReportType + "</ftc:AccountPoolReportType>\n");
            // The balance element is always written, and CurrCode only controls its attribute.
            // With CurrCode "USD" and PoolBal "1500.00" this yields <ftc:PoolBalance
            // currCode='USD'>1500.00</ftc:PoolBalance>. With no currency it yields just
            // <ftc:PoolBalance>1500.00</ftc:PoolBalance>, and an empty PoolBal gives an empty
            // element.
            if (CurrCode != null && CurrCode != String.Empty)
                sb.Append("\t<ftc:PoolBalance currCode='" + CurrCode + "'>" + PoolBal + "</ftc:PoolBalance>\n");
            else
                sb.Append("\t<ftc:PoolBalance>" + PoolBal + "</ftc:PoolBalance>\n");

            return sb.ToString();
        }

        /// <summary>
        /// Same as GetXml, except that it uses the crs prefix and the two correction references
        /// are never written, even when set.
        /// </summary>
        public String GetXml_CRS()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<crs:DocSpec>\n");
            if (DocTypeIndic != null && DocTypeIndic != String.Empty)
                sb.Append("\t<crs:DocTypeIndic>" + DocTypeIndic + "</crs:DocTypeIndic>\n");
            if (DocRefId != null && DocRefId != String.Empty)
                sb.Append("\t<crs:DocRefId>" + DocRefId + "</crs:DocRefId>\n");
            sb.Append("</crs:DocSpec>\n");
            if (AccountCount != null && AccountCount != String.Empty)
                sb.Append("\t<crs:AccountCount>" + AccountCount + "</crs:AccountCount>\n");
            if (AccountPoolReportType != null && AccountPoolReportType != String.Empty)
                sb.Append("\t<crs:AccountPoolReportType>" + AccountPoolReportType + "</crs:AccountPoolReportType>\n");
            if (CurrCode != null && CurrCode != String.Empty)
                sb.Append("\t<crs:PoolBalance currCode='" + CurrCode + "'>" + PoolBal + "</crs:PoolBalance>\n");
            else
                sb.Append("\t<crs:PoolBalance>" + PoolBal + "</crs:PoolBalance>\n");

            return sb.ToString();
        }
        /// <summary>
        /// Copies into ObjPoolReport, not this instance, so it can be called on any PoolReport.
        /// DBNull columns turn into empty strings through ToString and are then skipped by the
        /// renderers. PoolReportSrNo is left unchanged.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_PR, XML_Classes.PoolReport ObjPoolReport)
        {
            ObjPoolReport.DocTypeIndic = DT_PR["DocTypeIndic"].ToString();
            ObjPoolReport.DocRefId = DT_PR["DocRefId"].ToString();
            ObjPoolReport.CorrMessageRefId = DT_PR["CorrMessageRefId"].ToString();
            ObjPoolReport.CorrDocRefId = DT_PR["CorrDocRefId"].ToString();

            ObjPoolReport.AccountCount = DT_PR["AccountCount"].ToString();
            ObjPoolReport.AccountPoolReportType = DT_PR["AccountPoolReportType"].ToString();
            // The PoolBalance column feeds PoolBal and the lower-case currCode column feeds
            // CurrCode. These names must match the source table's columns, or the indexer throws.
            ObjPoolReport.PoolBal = DT_PR["PoolBalance"].ToString();
            ObjPoolReport.CurrCode = DT_PR["currCode"].ToString();            
        }
    }
}
