/*
 * Holds one TIN and its issuing country, read from ID-, LED- or CPD-prefixed columns by the three
 * setters, and writes them as a form61b TIN element.
 */
using System;
using System.Data;

namespace FATCA_Return.XMLClasses
{
    class TINDtls
    {
        public String TIN { get; set; }
        public String TinIssuingCountry { get; set; }

        public string GetXml()
        {
            // A blank TIN yields an empty string whatever the country. A country adds a
            // TinIssueCountry attribute in single quotes, and neither value is escaped.
            if (TIN != null && TIN != String.Empty)
            {
                if (TinIssuingCountry != null && TinIssuingCountry != String.Empty)
                {
                    return "\t<form61b:TIN TinIssueCountry='" + TinIssuingCountry + "'>" + TIN + "</form61b:TIN>\n";
                }
                else
                {
                    return "\t<form61b:TIN>" + TIN + "</form61b:TIN>\n";
                }
            }
            else
                return String.Empty;
        }

        public void SetvalueID(DataRow DT)
        {
            TIN = DT["IDTIN"].ToString();
            TinIssuingCountry = DT["IDTinIssuingCountry"].ToString();
        }
        public void SetvalueLE(DataRow DT)
        {
            TIN = DT["LEDTIN"].ToString();
            TinIssuingCountry = DT["LEDTINIssuingCountry"].ToString();
        }
        public void SetvalueCP(DataRow DT)
        {
            TIN = DT["CPDTin"].ToString();
            TinIssuingCountry = DT["CPDTINIssuingCountry"].ToString();
        }
    }
}
