/*
 * Holds the parts of a person's full name and renders them as a nested Name element under either
 * the sfa or the crs prefix. Setvalue or Setvalue_CRS fills the parts column by column from a
 * DataRow. Each part becomes its own child element only when it is non-null and non-empty, in a
 * fixed order from PrecedingTitle through GeneralSuffix, and all text goes through
 * SecurityElement.Escape. The opening tag is built apart from the children so that the whole
 * element can be dropped when no child was produced.
 */
using System.Data;
using System.Linq;
using System.Security;
using System.Text;


namespace FATCA_Return.XML_Classes
{
    class ClsNameFull
    {
        private string _PrecedingTitle;
        public string PrecedingTitle
        {
            get { return _PrecedingTitle; }
            set { _PrecedingTitle = value; }
        }
        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        /// <summary>
        /// NameType becomes the nameType attribute on the outer Name element in both outputs. On
        /// its own it never causes the element to be written.
        /// </summary>
        private string _NameType;
        public string NameType
        {
            get { return _NameType; }
            set { _NameType = value; }
        }
        /// <summary>
        /// FNameType, MNameType and LNameType are read only by GetXml, which writes them as
        /// xnlNameType attributes on the matching name part.
        /// </summary>
        private string _FNameType;
        public string FNameType
        {
            get { return _FNameType; }
            set { _FNameType = value; }
        }
        private string _FName;
        public string FName
        {
            get { return _FName; }
            set { _FName = value; }
        }
        private string _MNameType;
        public string MNameType
        {
            get { return _MNameType; }
            set { _MNameType = value; }
        }
        private string _MName;
        public string MName
        {
            get { return _MName; }
            set { _MName = value; }
        }
        private string _NamePrefix;
        public string NamePrefix
        {
            get { return _NamePrefix; }
            set { _NamePrefix = value; }
        }
        private string _LNameType;
        public string LNameType
        {
            get { return _LNameType; }
            set { _LNameType = value; }
        }
        private string _LName;
        public string LName
        {
            get { return _LName; }
            set { _LName = value; }
        }
        private string _GenerationIdentifier;
        public string GenerationIdentifier
        {
            get { return _GenerationIdentifier; }
            set { _GenerationIdentifier = value; }
        }
        private string _Suffix;
        public string Suffix
        {
            get { return _Suffix; }
            set { _Suffix = value; }
        }
        private string _GeneralSuffix;
        public string GeneralSuffix
        {
            get { return _GeneralSuffix; }
            set { _GeneralSuffix = value; }
        }
        public string GetXml_CRS()
        {
            // The opening Name tag goes into this builder while the children accumulate in
            // _pXMLData. Keeping them apart lets the method discard the opening tag when no part
            // is present.
            StringBuilder _stForName = new StringBuilder();
            string _pXMLData = string.Empty;
            //Name holder Name
            if (NameType != null && NameType != string.Empty)
                _stForName.Append("\t<crs:Name nameType='" + SecurityElement.Escape(NameType) + "'>\n");
            else
                _stForName.Append("\t<crs:Name>\n");

            // The order of these checks fixes the order of the child elements in the output, so
            // moving one reorders the XML.
            if (PrecedingTitle != null && PrecedingTitle != string.Empty)
                _pXMLData = _pXMLData + "\t<crs:PrecedingTitle>" + SecurityElement.Escape(PrecedingTitle) + "</crs:PrecedingTitle>\n";
            if (Title != null && Title != string.Empty)
                _pXMLData = _pXMLData + "\t<crs:Title>" + SecurityElement.Escape(Title) + "</crs:Title>\n";
            // The part-type fields are not read here, so crs name parts never carry a type
            // attribute, even when Setvalue filled those fields.
            if (FName != null && FName != string.Empty)
            {
                _pXMLData = _pXMLData + "\t<crs:FirstName>" + SecurityElement.Escape(FName) + "</crs:FirstName>\n";
            }
            if (MName != null && MName != string.Empty)
            {
                _pXMLData = _pXMLData + "\t<crs:MiddleName>" + SecurityElement.Escape(MName) + "</crs:MiddleName>\n";
            }
            if (NamePrefix != null && NamePrefix != string.Empty)
                _pXMLData = _pXMLData + "\t<crs:NamePrefix>" + SecurityElement.Escape(NamePrefix) + "</crs:NamePrefix>\n";
            if (LName != null && LName != string.Empty)
            {
                _pXMLData = _pXMLData + "\t<crs:LastName>" + SecurityElement.Escape(LName) + "</crs:LastName>\n";
            }
            if (GenerationIdentifier != null && GenerationIdentifier != string.Empty)
                _pXMLData = _pXMLData + "\t<crs:GenerationIdentifier>" + SecurityElement.Escape(GenerationIdentifier) + "</crs:GenerationIdentifier>\n";
            if (Suffix != null && Suffix != string.Empty)
                _pXMLData = _pXMLData + "\t<crs:Suffix>" + SecurityElement.Escape(Suffix) + "</crs:Suffix>\n";
            if (GeneralSuffix != null && GeneralSuffix != string.Empty)
                _pXMLData = _pXMLData + "\t<crs:GeneralSuffix>" + SecurityElement.Escape(GeneralSuffix) + "</crs:GeneralSuffix>\n";

            // A name with a NameType but no parts counts as empty. The opening tag already built
            // is thrown away and an empty string is returned, so the caller gets no Name element
            // instead of a childless one. For example, a row with NameType set and every part
            // blank yields "".
            if (string.IsNullOrEmpty(_pXMLData)) { return string.Empty; }
            else
            {
                _stForName.Append(_pXMLData);
                _stForName.Append("\t</crs:Name>\n");
                return _stForName.ToString();
            }
        }

        public string GetXml()
        {
            // This uses the same split as GetXml_CRS: the opening tag goes here and the children
            // go in _pXMLData, so an empty name can be dropped whole.
            StringBuilder _stForName = new StringBuilder();
            string _pXMLData = string.Empty;
            //Name holder Name
            if (NameType != null && NameType != string.Empty)
                _stForName.Append("\t<sfa:Name nameType='" + SecurityElement.Escape(NameType) + "'>\n");
            else
                _stForName.Append("\t<sfa:Name>\n");

            if (PrecedingTitle != null && PrecedingTitle != string.Empty)
                _pXMLData = _pXMLData + "\t<sfa:PrecedingTitle>" + SecurityElement.Escape(PrecedingTitle) + "</sfa:PrecedingTitle>\n";
            if (Title != null && Title != string.Empty)
                _pXMLData = _pXMLData + "\t<sfa:Title>" + SecurityElement.Escape(Title) + "</sfa:Title>\n";
            // First, middle and last names each take a type attribute when their matching type
            // field is set. A type with no name is ignored, because the outer check skips the
            // whole block. For example, FName "Ann" with FNameType "X" gives <sfa:FirstName
            // xnlNameType='X' >Ann</sfa:FirstName>.
            if (FName != null && FName != string.Empty)
            {
                if (FNameType != null && FNameType != string.Empty)
                    _pXMLData = _pXMLData + "\t<sfa:FirstName xnlNameType='" + SecurityElement.Escape(FNameType) + "' >" + SecurityElement.Escape(FName) + "</sfa:FirstName>\n";
                else
                    _pXMLData = _pXMLData + "\t<sfa:FirstName>" + SecurityElement.Escape(FName) + "</sfa:FirstName>\n";
            }
            if (MName != null && MName != string.Empty)
            {
                if (MNameType != null && MNameType != string.Empty)
                    _pXMLData = _pXMLData + "\t<sfa:MiddleName xnlNameType='" + SecurityElement.Escape(MNameType) + "' >" + SecurityElement.Escape(MName) + "</sfa:MiddleName>\n";
                else
                    _pXMLData = _pXMLData + "\t<sfa:MiddleName>" + SecurityElement.Escape(MName) + "</sfa:MiddleName>\n";
            }
            if (NamePrefix != null && NamePrefix != string.Empty)
                _pXMLData = _pXMLData + "\t<sfa:NamePrefix>" + SecurityElement.Escape(NamePrefix) + "</sfa:NamePrefix>\n";
            if (LName != null && LName != string.Empty)
            {
                if (LNameType != null && LNameType != string.Empty)
                    _pXMLData = _pXMLData + "\t<sfa:LastName xnlNameType='" + SecurityElement.Escape(LNameType) + "' >" + SecurityElement.Escape(LName) + "</sfa:LastName>\n";
                else
                    _pXMLData = _pXMLData + "\t<sfa:LastName>" + SecurityElement.Escape(LName) + "</sfa:LastName>\n";
            }
            if (GenerationIdentifier != null && GenerationIdentifier != string.Empty)
                _pXMLData = _pXMLData + "\t<sfa:GenerationIdentifier>" + SecurityElement.Escape(GenerationIdentifier) + "</sfa:GenerationIdentifier>\n";
            if (Suffix != null && Suffix != string.Empty)
                _pXMLData = _pXMLData + "\t<sfa:Suffix>" + SecurityElement.Escape(Suffix) + "</sfa:Suffix>\n";
            if (GeneralSuffix != null && GeneralSuffix != string.Empty)
                _pXMLData = _pXMLData + "\t<sfa:GeneralSuffix>" + SecurityElement.Escape(GeneralSuffix) + "</sfa:GeneralSuffix>\n";

            // As in GetXml_CRS, having no parts returns an empty string even when NameType is set.
            if (string.IsNullOrEmpty(_pXMLData)) { return string.Empty; }
            else
            {
                _stForName.Append(_pXMLData);
                _stForName.Append("\t</sfa:Name>\n");
                return _stForName.ToString();
            }
        }

        /// <summary>
        /// Writes into ObjARAccHolderName rather than into this instance, copying every column
        /// including the three part-type columns. A missing column makes the indexer throw. DBNull
        /// becomes an empty string, which the GetXml checks then treat as absent.
        /// </summary>
        public void Setvalue(DataRow DT_AHI, ClsNameFull ObjARAccHolderName)
        {
            ObjARAccHolderName.PrecedingTitle = DT_AHI["PrecedingTitle"].ToString();
            ObjARAccHolderName.Title = DT_AHI["Title"].ToString();
            ObjARAccHolderName.NameType = DT_AHI["NameType"].ToString();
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
        /// <summary>
        /// Reads the same columns as Setvalue except FirstNameType, MiddleNameType and
        /// LastNameType, so the row need not contain them. The target's type fields keep whatever
        /// they already held.
        /// </summary>
        public void Setvalue_CRS(DataRow DT_AHI, ClsNameFull ObjARAccHolderName)
        {
            ObjARAccHolderName.PrecedingTitle = DT_AHI["PrecedingTitle"].ToString();
            ObjARAccHolderName.Title = DT_AHI["Title"].ToString();
            ObjARAccHolderName.NameType = DT_AHI["NameType"].ToString();
            ObjARAccHolderName.FName = DT_AHI["FirstName"].ToString();
            ObjARAccHolderName.MName = DT_AHI["MiddleName"].ToString();
            ObjARAccHolderName.NamePrefix = DT_AHI["NamePrefix"].ToString();
            ObjARAccHolderName.LName = DT_AHI["LastName"].ToString();
            ObjARAccHolderName.GenerationIdentifier = DT_AHI["GenerationIdentifier"].ToString();
            ObjARAccHolderName.Suffix = DT_AHI["Suffix"].ToString();
            ObjARAccHolderName.GeneralSuffix = DT_AHI["GeneralSuffix"].ToString();
        }
    }
}
