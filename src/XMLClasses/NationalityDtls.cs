/*
 * Holds one nationality, read from an ID- or CPD-prefixed column, and writes it as a form61b
 * Nationality element or as nothing when it is empty.
 */
using System;
using System.Data;

namespace FATCA_Return.XMLClasses
{
    class NationalityDtls
    {
        public String Nationality { get; set; }

        public string GetXml()
        {
            // The value is inserted without escaping.
            if (Nationality != null && Nationality != String.Empty)
                return "\t<form61b:Nationality>" + Nationality + "</form61b:Nationality>\n";
            else
                return String.Empty;
        }
        public void SetvalueID(DataRow DT)
        {
            Nationality = DT["IDNationality"].ToString();
        }
        public void SetvalueCP(DataRow DT)
        {
            Nationality = DT["CPDNationality"].ToString();
        }
    }
}
