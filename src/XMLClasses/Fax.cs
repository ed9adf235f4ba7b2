/*
 * Writes a fax number as STDcode and PhoneNo inside a Fax element. Both children are always
 * written, empty when unset, and PricipalOffcrDtls_Id is not part of the output.
 */
using System.Linq;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class Fax
    {
        public string STDcode { get; set; }
        public string PhoneNo { get; set; }
        public string PricipalOffcrDtls_Id { get; set; }

        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<form61b:Fax>\n");
            strXml.Append("	<form61b:STDcode>" + STDcode + "</form61b:STDcode>\n");
            strXml.Append("	<form61b:PhoneNo>" + PhoneNo + "</form61b:PhoneNo>\n");
            strXml.Append("</form61b:Fax>\n");
            return strXml.ToString();
        }
    }
}
