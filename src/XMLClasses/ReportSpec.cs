/*
 * Writes a form61b ReportSpec element with the report serial number and the original report serial
 * number. Both are unescaped and written even when empty, and PartBReportDetails_Id is not part of
 * the output.
 */
using System;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class ReportSpec
    {
        public String ReportSlNo { get; set; }
        public String OriginalRptSlNo { get; set; }
        public String PartBReportDetails_Id { get; set; }

        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();

            strXml.Append("<form61b:ReportSpec>\n");
            strXml.Append("\t<form61b:ReportSlNo>" + ReportSlNo + "</form61b:ReportSlNo>\n");
            strXml.Append("\t<form61b:OriginalRptSlNo>" + OriginalRptSlNo + "</form61b:OriginalRptSlNo>\n");
            strXml.Append("</form61b:ReportSpec>\n");
            return strXml.ToString();
        }
    }
}
