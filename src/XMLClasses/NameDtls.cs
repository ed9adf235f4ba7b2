/*
 * Builds the form61b Name block for a person, loaded from ID-prefixed columns by SetvalueID or
 * from CPD-prefixed columns by SetvalueCP. The two setters fill the same eleven fields and differ
 * only in column names. GetXml produces output only when Name, FirstName and LastName are all
 * non-empty, and otherwise returns an empty string so callers can append the result
 * unconditionally. Every text value passes through SecurityElement.Escape.
 */
using System;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    class NameDtls
    {
        public String Name { get; set; }
        public String PrecedingTitle { get; set; }
        public String Title { get; set; }
        public String FirstName { get; set; }
        public String MiddleName { get; set; }
        public String NamePrefix { get; set; }
        public String LastName { get; set; }
        public String GenerationIdentifier { get; set; }
        public String Suffix { get; set; }
        public String NameType { get; set; }
        public String GeneralSuffix { get; set; }
        public string GetXml()
        {
            StringBuilder strXml = new StringBuilder();
            // Missing any one of the three required names drops the whole block. For example,
            // FirstName "Ann" with an empty LastName returns String.Empty.
            if ((Name != null && Name != String.Empty && FirstName != null && FirstName != String.Empty && LastName != null && LastName != String.Empty))
            {
                // The outer element and its first child are both named form61b:Name. NameType
                // becomes a single-quoted attribute, and Escape converts apostrophes to &apos; so
                // the value cannot end the quotes.
                if (NameType != null && NameType != String.Empty)
                    strXml.Append("\t<form61b:Name nameType='" + SecurityElement.Escape(NameType) + "'>\n");
                else
                    strXml.Append("\t<form61b:Name>\n");

                // Because of the outer guard, Name, FirstName and LastName always pass their
                // checks here. The other parts appear only when non-empty, in this fixed order.
                if (Name != null && Name != String.Empty)
                    strXml.Append("\t<form61b:Name>" + SecurityElement.Escape(Name) + "</form61b:Name>\n");
                if (PrecedingTitle != null && PrecedingTitle != String.Empty)
                    strXml.Append("\t<form61b:PrecedingTitle>" + SecurityElement.Escape(PrecedingTitle) + "</form61b:PrecedingTitle>\n");
                if (Title != null && Title != String.Empty)
                    strXml.Append("\t<form61b:Title>" + SecurityElement.Escape(Title) + "</form61b:Title>\n");
                if (FirstName != null && FirstName != String.Empty)
                    strXml.Append("\t<form61b:FirstName>" + SecurityElement.Escape(FirstName) + "</form61b:FirstName>\n");
                if (MiddleName != null && MiddleName != String.Empty)
                    strXml.Append("\t<form61b:MiddleName>" + SecurityElement.Escape(MiddleName) + "</form61b:MiddleName>\n");
                if (NamePrefix != null && NamePrefix != String.Empty)
                    strXml.Append("\t<form61b:NamePrefix>" + SecurityElement.Escape(NamePrefix) + "</form61b:NamePrefix>\n");
                if (LastName != null && LastName != String.Empty)
                    strXml.Append("\t<form61b:LastName>" + SecurityElement.Escape(LastName) + "</form61b:LastName>\n");
                if (GenerationIdentifier != null && GenerationIdentifier != String.Empty)
                    strXml.Append("\t<form61b:GenerationIdentifier>" + SecurityElement.Escape(GenerationIdentifier) + "</form61b:GenerationIdentifier>\n");
                if (Suffix != null && Suffix != String.Empty)
                    strXml.Append("\t<form61b:Suffix>" + SecurityElement.Escape(Suffix) + "</form61b:Suffix>\n");
                if (GeneralSuffix != null && GeneralSuffix != String.Empty)
                    strXml.Append("\t<form61b:GeneralSuffix>" + SecurityElement.Escape(GeneralSuffix) + "</form61b:GeneralSuffix>\n");
                return strXml.Append("\t</form61b:Name>\n").ToString();
            }
            else
                return String.Empty;
        }
        /// <summary>
        /// Every column read must exist in DT or the indexer throws, and DBNull values become empty
        /// strings.
        /// </summary>
        public void SetvalueID(DataRow DT)
        {
            Name = DT["IDName"].ToString();
            PrecedingTitle = DT["IDPrecedingTitle"].ToString();
            Title = DT["IDTitle"].ToString();
            FirstName = DT["IDFirstName"].ToString();
            MiddleName = DT["IDMiddleName"].ToString();
            NamePrefix = DT["IDNamePrefix"].ToString();
            LastName = DT["IDLastName"].ToString();
            GenerationIdentifier = DT["IDGenerationIdentifier"].ToString();
            Suffix = DT["IDSuffix"].ToString();
            GeneralSuffix = DT["IDGeneralSuffix"].ToString();
            NameType = DT["IDNameType"].ToString();
        }
        /// <summary>
        /// Fills the same fields as SetvalueID, read from the CPD-prefixed columns instead.
        /// </summary>
        public void SetvalueCP(DataRow DT)
        {
            Name = DT["CPDName"].ToString();
            NameType = DT["CPDNameType"].ToString();
            PrecedingTitle = DT["CPDPrecedingTitle"].ToString();
            Title = DT["CPDTitle"].ToString();
            FirstName = DT["CPDFirstName"].ToString();
            MiddleName = DT["CPDMiddleName"].ToString();
            LastName = DT["CPDLastName"].ToString();
            NamePrefix = DT["CPDNamePrefix"].ToString();
            GenerationIdentifier = DT["CPDGenerationIdentifier"].ToString();
            Suffix = DT["CPDSuffix"].ToString();
            GeneralSuffix = DT["CPDGeneralSuffix"].ToString();
        }
    }
}
