/*
 * Holds one country-of-residence value, fills it from an individual, entity or controlling-person
 * row by column prefix, and writes it as a single element.
 */
using System;
using System.Data;

namespace FATCA_Return.XMLClasses
{
    class CountryOfResDtls
    {
        public string CountryOfRes { get; set; }

        public string GetXml()
        {
            // Null or empty yields "", so blank rows add nothing to the parent's output.
            if (CountryOfRes != String.Empty && CountryOfRes!=null)
                return "	<form61b:CountryOfRes>" + CountryOfRes + "</form61b:CountryOfRes>\n";
            else
                return String.Empty;
        }
        public void SetvalueID(DataRow DT)
        {
            CountryOfRes = DT["IDCountryOfResidence"].ToString();
        }
        public void SetvalueLE(DataRow DT)
        {
            CountryOfRes = DT["LEDCountryOfResidence"].ToString();
        }
        public void SetvalueCP(DataRow DT)
        {
            CountryOfRes = DT["CPDCountryOfResidence"].ToString();
        }
    }
}
