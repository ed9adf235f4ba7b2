/*
 * Builds a structured person Name element from up to twelve optional parts, with the sfa prefix
 * from GetXml or the crs prefix from GetXml_CRS. Setvalue first copies thirteen DataRow columns,
 * including NameType, into a target object; either render method can then be called. Each renderer
 * collects the child elements separately from the opening tag. If no part has a value it returns
 * an empty string instead of an empty Name wrapper. Every value and attribute goes through
 * SecurityElement.Escape before it is concatenated.
 */
using System.Linq;
using System.Security;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class ClsNameFull
    {
        private string precedingTitle;

        public string PrecedingTitle
        {
            get { return precedingTitle; }
            set { precedingTitle = value; }
        }
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string nameType;

        public string NameType
        {
            get { return nameType; }
            set { nameType = value; }
        }
        private string fNameType;

        public string FNameType
        {
            get { return fNameType; }
            set { fNameType = value; }
        }
        private string fName;

        public string FName
        {
            get { return fName; }
            set { fName = value; }
        }
        private string mNameType;

        public string MNameType
        {
            get { return mNameType; }
            set { mNameType = value; }
        }
        private string mName;

        public string MName
        {
            get { return mName; }
            set { mName = value; }
        }
        private string namePrefix;

        public string NamePrefix
        {
            get { return namePrefix; }
            set { namePrefix = value; }
        }
        private string lNameType;

        public string LNameType
        {
            get { return lNameType; }
            set { lNameType = value; }
        }
        private string lName;

        public string LName
        {
            get { return lName; }
            set { lName = value; }
        }
        private string generationIdentifier;

        public string GenerationIdentifier
        {
            get { return generationIdentifier; }
            set { generationIdentifier = value; }
        }
        private string suffix;

        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }
        private string generalSuffix;

        public string GeneralSuffix
        {
            get { return generalSuffix; }
            set { generalSuffix = value; }
        }

        /// <summary>
        /// Emits child elements in a fixed order: PrecedingTitle, Title, FirstName, MiddleName,
        /// NamePrefix, LastName, GenerationIdentifier, Suffix, GeneralSuffix. A null or empty
        /// property produces no element. With NameType empty, FName "Ann" and LName "Lee", the
        /// result is
        /// "\t&lt;crs:Name&gt;\n\t&lt;crs:FirstName&gt;Ann&lt;/crs:FirstName&gt;\n\t&lt;crs:LastName&gt;Lee&lt;/crs:LastName&gt;\n\t&lt;/crs:Name&gt;\n".
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder strNameFull = new StringBuilder();
            // Child elements collect here, apart from the opening tag, so the final step can tell
            // whether any part was present.
            string strNameParts=string.Empty;
            // The opening tag is built before any part is checked, but it is discarded if
            // strNameParts stays empty.
            if (NameType != null && NameType != string.Empty)
                strNameFull.Append("\t<crs:Name nameType='" + SecurityElement.Escape(NameType) + "'>\n");
            else
                strNameFull.Append("\t<crs:Name>\n");
            if (PrecedingTitle != null && PrecedingTitle != string.Empty)
                strNameParts += "\t<crs:PrecedingTitle>" + SecurityElement.Escape(PrecedingTitle) + "</crs:PrecedingTitle>\n";
            if (Title != null && Title != string.Empty)
                strNameParts += "\t<crs:Title>" + SecurityElement.Escape(Title) + "</crs:Title>\n";
            // The type attribute is written only when the name itself has a value; FNameType
            // alone, with FName empty, produces nothing.
            if (FName != null && FName != string.Empty)
            {
                // The attribute is spelled xnlNameType and has a space before the closing bracket,
                // so the output reads <crs:FirstName xnlNameType='x' >.
                if (FNameType != null && FNameType != string.Empty)
                    strNameParts += "\t<crs:FirstName xnlNameType='" + SecurityElement.Escape(FNameType) + "' >" + SecurityElement.Escape(FName) + "</crs:FirstName>\n";
                else
                    strNameParts += "\t<crs:FirstName>" + SecurityElement.Escape(FName) + "</crs:FirstName>\n";
            }
            if (MName != null && MName != string.Empty)
            {
                if (MNameType != null && MNameType != string.Empty)
                    strNameParts += "\t<crs:MiddleName xnlNameType='" + SecurityElement.Escape(MNameType) + "' >" + SecurityElement.Escape(MName) + "</crs:MiddleName>\n";
                else
                    strNameParts += "\t<crs:MiddleName>" + SecurityElement.Escape(MName) + "</crs:MiddleName>\n";
            }
            // NamePrefix is placed after MiddleName and before LastName, not with the titles at
            // the start.
            if (NamePrefix != null && NamePrefix != string.Empty)
                strNameParts += "\t<crs:NamePrefix>" + SecurityElement.Escape(NamePrefix) + "</crs:NamePrefix>\n";
            if (LName != null && LName != string.Empty)
            {
                if (LNameType != null && LNameType != string.Empty)
                    strNameParts += "\t<crs:LastName xnlNameType='" + SecurityElement.Escape(LNameType) + "' >" + SecurityElement.Escape(LName) + "</crs:LastName>\n";
                else
                    strNameParts += "\t<crs:LastName>" + SecurityElement.Escape(LName) + "</crs:LastName>\n";
            }
            if (GenerationIdentifier != null && GenerationIdentifier != string.Empty)
                strNameParts += "\t<crs:GenerationIdentifier>" + SecurityElement.Escape(GenerationIdentifier) + "</crs:GenerationIdentifier>\n";
            if (Suffix != null && Suffix != string.Empty)
                strNameParts += "\t<crs:Suffix>" + SecurityElement.Escape(Suffix) + "</crs:Suffix>\n";
            if (GeneralSuffix != null && GeneralSuffix != string.Empty)
                strNameParts += "\t<crs:GeneralSuffix>" + SecurityElement.Escape(GeneralSuffix) + "</crs:GeneralSuffix>\n";

            // Setting NameType alone is not enough: with every part empty the caller gets an empty
            // string, not an empty <crs:Name> element.
            if (string.IsNullOrEmpty(strNameParts))
                return string.Empty;
            else
            {
                // The closing tag is appended only on this branch, so the wrapper is always
                // balanced when anything is returned.
                strNameFull.Append(strNameParts);
                strNameFull.Append("\t</crs:Name>\n");
                return strNameFull.ToString();
            }
        }
        /// <summary>
        /// Mirrors GetXml_CRS step for step: same part order, same skipping of empty values and
        /// same empty-string result. The only difference is the sfa prefix, so a change to one
        /// method's order or rules must be made in the other as well.
        /// </summary>
        public string GetXml()
        {
            StringBuilder strNameFull = new StringBuilder();
            string strNameParts = string.Empty;
            if (NameType != null && NameType != string.Empty)
                strNameFull.Append("\t<sfa:Name nameType='" + SecurityElement.Escape(NameType) + "'>\n");
            else
                strNameFull.Append("\t<sfa:Name>\n");
            if (PrecedingTitle != null && PrecedingTitle != string.Empty)
                strNameParts += "\t<sfa:PrecedingTitle>" + SecurityElement.Escape(PrecedingTitle) + "</sfa:PrecedingTitle>\n";
            if (Title != null && Title != string.Empty)
                strNameParts += "\t<sfa:Title>" + SecurityElement.Escape(Title) + "</sfa:Title>\n";
            if (FName != null && FName != string.Empty)
            {
                // The attribute is written only when FName is also non-empty, as in the CRS
                // version.
                if (FNameType != null && FNameType != string.Empty)
                    strNameParts += "\t<sfa:FirstName xnlNameType='" + SecurityElement.Escape(FNameType) + "' >" + SecurityElement.Escape(FName) + "</sfa:FirstName>\n";
                else
                    strNameParts += "\t<sfa:FirstName>" + SecurityElement.Escape(FName) + "</sfa:FirstName>\n";
            }
            if (MName != null && MName != string.Empty)
            {
                if (MNameType != null && MNameType != string.Empty)
                    strNameParts += "\t<sfa:MiddleName xnlNameType='" + SecurityElement.Escape(MNameType) + "' >" + SecurityElement.Escape(MName) + "</sfa:MiddleName>\n";
                else
                    strNameParts += "\t<sfa:MiddleName>" + SecurityElement.Escape(MName) + "</sfa:MiddleName>\n";
            }
            if (NamePrefix != null && NamePrefix != string.Empty)
                strNameParts += "\t<sfa:NamePrefix>" + SecurityElement.Escape(NamePrefix) + "</sfa:NamePrefix>\n";
            if (LName != null && LName != string.Empty)
            {
                if (LNameType != null && LNameType != string.Empty)
                    strNameParts += "\t<sfa:LastName xnlNameType='" + SecurityElement.Escape(LNameType) + "' >" + SecurityElement.Escape(LName) + "</sfa:LastName>\n";
                else
                    strNameParts += "\t<sfa:LastName>" + SecurityElement.Escape(LName) + "</sfa:LastName>\n";
            }
            if (GenerationIdentifier != null && GenerationIdentifier != string.Empty)
                strNameParts += "\t<sfa:GenerationIdentifier>" + SecurityElement.Escape(GenerationIdentifier) + "</sfa:GenerationIdentifier>\n";
            if (Suffix != null && Suffix != string.Empty)
                strNameParts += "\t<sfa:Suffix>" + SecurityElement.Escape(Suffix) + "</sfa:Suffix>\n";
            if (GeneralSuffix != null && GeneralSuffix != string.Empty)
                strNameParts += "\t<sfa:GeneralSuffix>" + SecurityElement.Escape(GeneralSuffix) + "</sfa:GeneralSuffix>\n";

            // With no parts present the sfa:Name opening tag built above is dropped and an empty
            // string is returned.
            if (string.IsNullOrEmpty(strNameParts))
                return string.Empty;
            else
            {
                strNameFull.Append(strNameParts);
                strNameFull.Append("\t</sfa:Name>\n");
                return strNameFull.ToString();
            }
        }
        /// <summary>
        /// Fills ObjARAccHolderName rather than this instance. The row must contain all thirteen
        /// columns; a missing column name makes the DataRow indexer throw. DBNull values become
        /// empty strings through ToString, so those parts are skipped when rendered.
        /// </summary>
        public void Setvalue(DataRow DT_AHI, ClsNameFull ObjARAccHolderName)
        {
            ObjARAccHolderName.PrecedingTitle = DT_AHI["PrecedingTitle"].ToString();
            ObjARAccHolderName.Title = DT_AHI["Title"].ToString();
            ObjARAccHolderName.NameType = DT_AHI["NameType"].ToString();
            // Column names differ from property names here: FirstNameType feeds FNameType, and
            // likewise MiddleNameType and LastNameType below.
            ObjARAccHolderName.FNameType = DT_AHI["FirstNameType"].ToString();
            ObjARAccHolderName.FName = DT_AHI["FirstName"].ToString();
            ObjARAccHolderName.MNameType = DT_AHI["MiddleNameType"].ToString();
            ObjARAccHolderName.MName = DT_AHI["MiddleName"].ToString();
            ObjARAccHolderName.NamePrefix = DT_AHI["NamePrefix"].ToString();
            ObjARAccHolderName.LNameType = DT_AHI["LastNameType"].ToString();
            ObjARAccHolderName.LName = DT_AHI["LastName"].ToString();
            ObjARAccHolderName.GenerationIdentifier = DT_AHI["GenerationIdentifier"].ToString();
            ObjARAccHolderName.Suffix = DT_AHI["Suffix"].ToString();
            ObjARAccHolderName.GeneralSuffix = DT_AHI["GeneralSuffix"].ToString();
        }
    }
}
