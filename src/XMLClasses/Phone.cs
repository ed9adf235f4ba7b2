/*
 * Writes a form61b Phone element holding STDcode and PhoneNo. The values are neither checked nor
 * escaped, so unset properties give empty elements. PricipalOffcrDtls.Setvalue fills both values.
 */
using System;
using System.Linq;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class Phone
    {
        public String STDcode { get; set; }
        public String PhoneNo { get; set; }
        public String PricipalOffcrDtls_Id { get; set; }
        
        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<form61b:Phone>\n");
            strXml.Append("\t<form61b:STDcode>" + STDcode + "</form61b:STDcode>\n");
            strXml.Append("\t<form61b:PhoneNo>" + PhoneNo + "</form61b:PhoneNo>\n");
            strXml.Append("</form61b:Phone>\n");
            return strXml.ToString();
        }
    }
}
