/*
 * Loads the reporting entity's identity from the first row of a table and writes it as a form61b
 * ReportingEntity element. Setvalue fills the object passed as ObjReportingEntity, which need not
 * be the instance it is called on, and an empty table throws on Rows[0].
 */
using System;
using System.Data;
using System.Security;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class ReportingEntity
    {
        public String Name { get; set; }
        public String ITDREIN { get; set; }
        public String RegistrationNo { get; set; }
        public String ReportingEntityCategory { get; set; }
        public String GIIN { get; set; }
        public String PartAStatementDetails_Id { get; set; }

        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();

            strXml.Append("<form61b:ReportingEntity>\n");
            // Only Name is escaped, while ITDREIN, GIIN and the category go in as stored and are
            // always written. In the output GIIN comes before RegistrationNo, and RegistrationNo
            // is left out when null or empty.
            strXml.Append("\t<form61b:Name>" + SecurityElement.Escape(Name) + "</form61b:Name>\n");
            strXml.Append("\t<form61b:ITDREIN>" + ITDREIN + "</form61b:ITDREIN>\n");
            strXml.Append("\t<form61b:GIIN>" + GIIN + "</form61b:GIIN>\n");
            if (RegistrationNo != null && RegistrationNo != String.Empty)
                strXml.Append("\t<form61b:RegistrationNo>" + RegistrationNo + "</form61b:RegistrationNo>\n");
            strXml.Append("\t<form61b:ReportingEntityCategory>" + ReportingEntityCategory + "</form61b:ReportingEntityCategory>\n");
            strXml.Append("</form61b:ReportingEntity>\n");
            return strXml.ToString();
        }
        public void Setvalue(DataTable DTCI_RD, ReportingEntity ObjReportingEntity)
        {
            ObjReportingEntity.Name = DTCI_RD.Rows[0]["ReportingEntityName"].ToString();
            ObjReportingEntity.ITDREIN = DTCI_RD.Rows[0]["ITDREIN"].ToString();
            ObjReportingEntity.RegistrationNo = DTCI_RD.Rows[0]["RegistrationNumber"].ToString();
            ObjReportingEntity.ReportingEntityCategory = DTCI_RD.Rows[0]["ReportingEntityCategory"].ToString();
            ObjReportingEntity.GIIN = DTCI_RD.Rows[0]["GIIN"].ToString();
            ObjReportingEntity.PartAStatementDetails_Id = DTCI_RD.Rows[0]["PartAStatementDetails_Id"].ToString();
        }
    }
}
