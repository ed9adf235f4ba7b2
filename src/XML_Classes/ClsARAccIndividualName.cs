/*
 * Holds the parts of an individual's name and renders them as an sfa-prefixed or crs-prefixed Name
 * element. Setvalue copies eleven DataRow columns into the properties. GetXml and GetXml_CRS then
 * walk the same fields in the same order and differ only in prefix. Each optional child is written
 * only when its value is non-empty. First, middle and last names carry an xnlNameType attribute
 * only when their matching type field is also set. The outer Name element is written in every
 * case, so an object with no values still yields an empty Name wrapper.
 */
using System.Data;
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    internal class ClsARAccIndividualName
    {
        private string _NameType;
        private string _FNameType;
        private string _FName;
        private string _MNameType;
        private string _MName;
        private string _NamePrefix;
        private string _LNameType;
        private string _LName;
        private string _GenerationIdentifier;
        private string _Suffix;
        private string _GeneralSuffix;
        public string NameType
        {
            get
            {
                return _NameType;
            }

            set
            {
                _NameType = value;
            }
        }

        public string FNameType
        {
            get
            {
                return _FNameType;
            }

            set
            {
                _FNameType = value;
            }
        }

        public string FName
        {
            get
            {
                return _FName;
            }

            set
            {
                _FName = value;
            }
        }

        public string MNameType
        {
            get
            {
                return _MNameType;
            }

            set
            {
                _MNameType = value;
            }
        }

        public string MName
        {
            get
            {
                return _MName;
            }

            set
            {
                _MName = value;
            }
        }

        public string NamePrefix
        {
            get
            {
                return _NamePrefix;
            }

            set
            {
                _NamePrefix = value;
            }
        }

        public string LNameType
        {
            get
            {
                return _LNameType;
            }

            set
            {
                _LNameType = value;
            }
        }

        public string LName
        {
            get
            {
                return _LName;
            }

            set
            {
                _LName = value;
            }
        }

        public string GenerationIdentifier
        {
            get
            {
                return _GenerationIdentifier;
            }

            set
            {
                _GenerationIdentifier = value;
            }
        }

        public string Suffix
        {
            get
            {
                return _Suffix;
            }

            set
            {
                _Suffix = value;
            }
        }

        public string GeneralSuffix
        {
            get
            {
                return _GeneralSuffix;
            }

            set
            {
                _GeneralSuffix = value;
            }
        }

        public string GetXml()
        {
            StringBuilder sbNAME = new StringBuilder();
            // The nameType attribute is optional. With NameType "X" the opening tag is <sfa:Name
            // nameType='X'>, otherwise it is a bare <sfa:Name>. Single quotes delimit the
            // attribute, and Escape also converts ' into an entity, so a quote in the value cannot
            // close the attribute early.
            if (this.NameType != null && this.NameType != string.Empty)
                sbNAME.Append("\t<sfa:Name nameType='" + SecurityElement.Escape(this.NameType) + "'>\n");
            else
                sbNAME.Append("\t<sfa:Name>\n");
            // A name type without its name writes nothing, because FNameType is checked only
            // inside this block. For example, FNameType "A" with an empty FName emits no FirstName
            // element at all.
            if (this.FName != null && this.FName != string.Empty)
            {
                // With FName "Ann" and FNameType "A" this produces <sfa:FirstName xnlNameType='A'
                // >Ann</sfa:FirstName>. Note the space before the closing bracket of the start
                // tag, which the plain branch below does not have.
                if (this.FNameType != null && this.FNameType != string.Empty)
                {
                    sbNAME.Append("\t<sfa:FirstName xnlNameType='" + SecurityElement.Escape(this.FNameType) + "' >" + SecurityElement.Escape(this.FName) + "</sfa:FirstName>\n");
                }
                else
                {
                    sbNAME.Append("\t<sfa:FirstName>" + SecurityElement.Escape(this.FName) + "</sfa:FirstName>\n");
                }
            }
            // The middle name follows the same rule as the first name: MNameType matters only when
            // MName is non-empty.
            if (this.MName != null && this.MName != string.Empty)
            {
                if (this.MNameType != null && this.MNameType != string.Empty)
                {
                    sbNAME.Append("\t<sfa:MiddleName xnlNameType='" + SecurityElement.Escape(this.MNameType) + "' >" + SecurityElement.Escape(this.MName) + "</sfa:MiddleName>\n");
                }
                else
                {
                    sbNAME.Append("\t<sfa:MiddleName>" + SecurityElement.Escape(this.MName) + "</sfa:MiddleName>\n");
                }
            }
            // Children come out in a fixed order: first, middle, prefix, last, generation
            // identifier, suffix, general suffix. The order in which the properties were set makes
            // no difference. Reordering these blocks changes the element order in the output, and
            // both methods would need the same change.
            if (this.NamePrefix != null && this.NamePrefix != string.Empty)
                sbNAME.Append("\t<sfa:NamePrefix>" + SecurityElement.Escape(this.NamePrefix) + "</sfa:NamePrefix>\n");
            // The last name uses the same name-and-type pairing as the first and middle names.
            // LNameType alone writes nothing.
            if (this.LName != null && this.LName != string.Empty)
            {
                if (this.LNameType != null && this.LNameType != string.Empty)
                {
                    sbNAME.Append("\t<sfa:LastName xnlNameType='" + SecurityElement.Escape(this.LNameType) + "' >" + SecurityElement.Escape(this.LName) + "</sfa:LastName>\n");
                }
                else
                {
                    sbNAME.Append("\t<sfa:LastName>" + SecurityElement.Escape(this.LName) + "</sfa:LastName>\n");
                }
            }
            // The remaining three parts take no attribute. Each is a plain escaped element written
            // only when non-empty.
            if (this.GenerationIdentifier != null && this.GenerationIdentifier != string.Empty)
                sbNAME.Append("\t<sfa:GenerationIdentifier>" + SecurityElement.Escape(this.GenerationIdentifier) + "</sfa:GenerationIdentifier>\n");
            if (this.Suffix != null && this.Suffix != string.Empty)
                sbNAME.Append("\t<sfa:Suffix>" + SecurityElement.Escape(this.Suffix) + "</sfa:Suffix>\n");
            if (this.GeneralSuffix != null && this.GeneralSuffix != string.Empty)
                sbNAME.Append("\t<sfa:GeneralSuffix>" + SecurityElement.Escape(this.GeneralSuffix) + "</sfa:GeneralSuffix>\n");
            // The closing tag is appended unconditionally, matching the opening tag written on
            // either branch above.
            sbNAME.Append("\t</sfa:Name>\n");
            return sbNAME.ToString();
        }
        /// <summary>
        /// Mirrors GetXml field for field with the crs prefix, including the xnlNameType attribute
        /// and the fixed child order. Any change to one method's checks or order needs the same
        /// change here to keep the two outputs alike.
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder sbNAME = new StringBuilder();
            // Same optional nameType handling as GetXml, so an empty NameType gives a bare
            // <crs:Name>.
            if (this.NameType != null && this.NameType != string.Empty)
                sbNAME.Append("\t<crs:Name nameType='" + SecurityElement.Escape(this.NameType) + "'>\n");
            else
                sbNAME.Append("\t<crs:Name>\n");
            if (this.FName != null && this.FName != string.Empty)
            {
                if (this.FNameType != null && this.FNameType != string.Empty)
                {
                    sbNAME.Append("\t<crs:FirstName xnlNameType='" + SecurityElement.Escape(this.FNameType) + "' >" + SecurityElement.Escape(this.FName) + "</crs:FirstName>\n");
                }
                else
                {
                    sbNAME.Append("\t<crs:FirstName>" + SecurityElement.Escape(this.FName) + "</crs:FirstName>\n");
                }
            }
            if (this.MName != null && this.MName != string.Empty)
            {
                if (this.MNameType != null && this.MNameType != string.Empty)
                {
                    sbNAME.Append("\t<crs:MiddleName xnlNameType='" + SecurityElement.Escape(this.MNameType) + "' >" + SecurityElement.Escape(this.MName) + "</crs:MiddleName>\n");
                }
                else
                {
                    sbNAME.Append("\t<crs:MiddleName>" + SecurityElement.Escape(this.MName) + "</crs:MiddleName>\n");
                }
            }
            if (this.NamePrefix != null && this.NamePrefix != string.Empty)
                sbNAME.Append("\t<crs:NamePrefix>" + SecurityElement.Escape(this.NamePrefix) + "</crs:NamePrefix>\n");
            // As in GetXml, the last name comes after NamePrefix, not directly after the middle
            // name.
            if (this.LName != null && this.LName != string.Empty)
            {
                if (this.LNameType != null && this.LNameType != string.Empty)
                {
                    sbNAME.Append("\t<crs:LastName xnlNameType='" + SecurityElement.Escape(this.LNameType) + "' >" + SecurityElement.Escape(this.LName) + "</crs:LastName>\n");
                }
                else
                {
                    sbNAME.Append("\t<crs:LastName>" + SecurityElement.Escape(this.LName) + "</crs:LastName>\n");
                }
            }
            if (this.GenerationIdentifier != null && this.GenerationIdentifier != string.Empty)
                sbNAME.Append("\t<crs:GenerationIdentifier>" + SecurityElement.Escape(this.GenerationIdentifier) + "</crs:GenerationIdentifier>\n");
            if (this.Suffix != null && this.Suffix != string.Empty)
                sbNAME.Append("\t<crs:Suffix>" + SecurityElement.Escape(this.Suffix) + "</crs:Suffix>\n");
            if (this.GeneralSuffix != null && this.GeneralSuffix != string.Empty)
                sbNAME.Append("\t<crs:GeneralSuffix>" + SecurityElement.Escape(this.GeneralSuffix) + "</crs:GeneralSuffix>\n");
            sbNAME.Append("\t</crs:Name>\n");
            return sbNAME.ToString();
        }
        /// <summary>
        /// Fills the passed object, not this instance. Every column read here must exist in the row
        /// or the indexer throws. DBNull values become empty strings through ToString, so they are
        /// later treated as absent. Values are stored without trimming, so a single space counts as
        /// non-empty and is emitted.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHI, ClsARAccIndividualName ObjARAccHolderName)
        {
            // Column names differ from property names for the name parts: FirstNameType fills
            // FNameType, MiddleName fills MName, and so on. Renaming a column means changing the
            // matching line here.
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
    }
}
