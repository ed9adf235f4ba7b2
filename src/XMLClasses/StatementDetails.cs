/*
 * Holds statement header values loaded from the first row of a table and writes them as a form61b
 * StatementDetails element. GetXml takes the statement number and report count from its arguments,
 * not from the StatementNumber and NoOfReports properties that Setvalue loads. The caller
 * therefore decides both values at write time.
 */
using System;
using System.Data;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class StatementDetails
    {
        public String StatementType { get; set; }
        public String StatementNumber { get; set; }
        public String OrgStatementId { get; set; }
        public String CorrectionReason { get; set; }
        public String StatementDate { get; set; }
        public String ReportingPeriod { get; set; }
        public String ReportType { get; set; }
        public String NoOfReports { get; set; }
        public String PartAStatementDetails_Id { get; set; }

        /// <summary>
        /// All elements are written in a fixed order, even when empty, and no value is escaped. For
        /// example, passing recordCount 3 yields
        /// &lt;form61b:NoOfReports&gt;3&lt;/form61b:NoOfReports&gt;. A null statementNo gives an
        /// empty StatementNumber element.
        /// </summary>
        public string GetXml(int recordCount, String statementNo)
        {
            StringBuilder strXml = new StringBuilder();

            strXml.Append("<form61b:StatementDetails>\n");
            strXml.Append("\t<form61b:StatementType>" + StatementType + "</form61b:StatementType>\n");
            strXml.Append("\t<form61b:StatementNumber>" + statementNo + "</form61b:StatementNumber>\n");
            strXml.Append("\t<form61b:OrgStatementId>" + OrgStatementId + "</form61b:OrgStatementId>\n");
            strXml.Append("\t<form61b:CorrectionReason>" + CorrectionReason + "</form61b:CorrectionReason>\n");
            strXml.Append("\t<form61b:StatementDate>" + StatementDate + "</form61b:StatementDate>\n");
            strXml.Append("\t<form61b:ReportingPeriod>" + ReportingPeriod + "</form61b:ReportingPeriod>\n");
            strXml.Append("\t<form61b:ReportType>" + ReportType + "</form61b:ReportType>\n");
            strXml.Append("\t<form61b:NoOfReports>" + recordCount +"</form61b:NoOfReports>\n");
            strXml.Append("</form61b:StatementDetails>\n");
            return strXml.ToString();
        }

        /// <summary>
        /// Like the other Setvalue methods here, this writes into ObjStatementDetails and reads
        /// only Rows[0]. It throws if the table is empty or a column is missing.
        /// </summary>
        public void Setvalue(DataTable DTCI_RD, StatementDetails ObjStatementDetails)
        {
            ObjStatementDetails.StatementType = DTCI_RD.Rows[0]["StatementType"].ToString();
            ObjStatementDetails.StatementNumber = DTCI_RD.Rows[0]["StatementNumber"].ToString();
            ObjStatementDetails.OrgStatementId = DTCI_RD.Rows[0]["OriginalStatementId"].ToString();
            ObjStatementDetails.CorrectionReason = DTCI_RD.Rows[0]["ReasonForCorrection"].ToString();
            ObjStatementDetails.StatementDate = DTCI_RD.Rows[0]["StatementDate"].ToString();
            ObjStatementDetails.ReportingPeriod = DTCI_RD.Rows[0]["ReportingPeriod"].ToString();
            ObjStatementDetails.ReportType = DTCI_RD.Rows[0]["ReportType"].ToString();
            ObjStatementDetails.NoOfReports = DTCI_RD.Rows[0]["NumberOfReports"].ToString();
            ObjStatementDetails.PartAStatementDetails_Id = DTCI_RD.Rows[0]["PartAStatementDetails_Id"].ToString();
        }
    }
}
