/*
 * Carries the software and XML creation header values, loads them from the first row of a table,
 * and writes them as one CreationInfo element with every child always present.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace FATCA_Return.XMLClasses
{
    public class CreationInfo
    {
        public string SWVersionNo { get; set; }
        public string SWCreatedBy { get; set; }
        public string XMLCreatedBy { get; set; }
        public string XMLCreationDate { get; set; }
        public string IntermediaryCity { get; set; }

        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<form61b:CreationInfo>\n");
            // Values are concatenated without escaping. A null property yields an empty element.
            strXml.Append("	<form61b:SWVersionNo>" + SWVersionNo + "</form61b:SWVersionNo>\n");
            strXml.Append("	<form61b:SWCreatedBy>" + SWCreatedBy + "</form61b:SWCreatedBy>\n");
            strXml.Append("	<form61b:XMLCreatedBy>" + XMLCreatedBy + "</form61b:XMLCreatedBy>\n");
            strXml.Append("	<form61b:XMLCreationDate>" + XMLCreationDate + "</form61b:XMLCreationDate>\n");
            strXml.Append("	<form61b:IntermediaryCity>" + IntermediaryCity + "</form61b:IntermediaryCity>\n");
            strXml.Append("</form61b:CreationInfo>\n");
            return strXml.ToString();
        }

        /// <summary>
        /// Fills the object passed in, not the instance it is called on, so the two can differ.
        /// Only Rows[0] is read, an empty table throws IndexOutOfRangeException, and DBNull cells
        /// become "".
        /// </summary>
        public void Setvalue(DataTable DT_FD, CreationInfo ObjCreationInfo)
        {
            ObjCreationInfo.IntermediaryCity = DT_FD.Rows[0]["IntermediaryCity"].ToString();
            ObjCreationInfo.SWCreatedBy = DT_FD.Rows[0]["SWCreatedBy"].ToString();
            ObjCreationInfo.SWVersionNo = DT_FD.Rows[0]["SWVersionNo"].ToString();
            ObjCreationInfo.XMLCreatedBy = DT_FD.Rows[0]["XMLCreatedBy"].ToString();
            ObjCreationInfo.XMLCreationDate = DT_FD.Rows[0]["XMLCreationDate"].ToString();
        }
    }
}
