/*
 * Holds the form name, description, assessment year and version fields, loads them from a table's
 * first row, and writes them as one Form_Details element with all five children always present.
 */
using System.Data;
using System.Linq;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class Form_Details
    {
        public string FormName { get; set; }
        public string Description { get; set; }
        public string AssessmentYear { get; set; }
        public string SchemaVer { get; set; }
        public string FormVer { get; set; }

        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<form61b:Form_Details>\n");
            // Values go in without escaping. A null property produces an empty element rather than
            // an omitted one.
            strXml.Append("	<form61b:FormName>" + FormName + "</form61b:FormName>\n");
            strXml.Append("	<form61b:Description>" + Description + "</form61b:Description>\n");
            strXml.Append("	<form61b:AssessmentYear>" + AssessmentYear + "</form61b:AssessmentYear>\n");
            strXml.Append("	<form61b:SchemaVer>" + SchemaVer + "</form61b:SchemaVer>\n");
            strXml.Append("	<form61b:FormVer>" + FormVer + "</form61b:FormVer>\n");
            strXml.Append("</form61b:Form_Details>\n");
            return strXml.ToString();
        }

        /// <summary>
        /// Writes into ObjForm_Details rather than this instance and reads only the first row. An
        /// empty table throws IndexOutOfRangeException, and DBNull cells become "".
        /// </summary>
        public void Setvalue(DataTable DT_FD, Form_Details ObjForm_Details)
        {
            ObjForm_Details.AssessmentYear = DT_FD.Rows[0]["AssessmentYear"].ToString();
            ObjForm_Details.Description = DT_FD.Rows[0]["Description"].ToString();
            ObjForm_Details.FormName = DT_FD.Rows[0]["FormName"].ToString();
            ObjForm_Details.FormVer = DT_FD.Rows[0]["FormVer"].ToString();
            ObjForm_Details.SchemaVer = DT_FD.Rows[0]["SchemaVer"].ToString();
        }
    }
}
