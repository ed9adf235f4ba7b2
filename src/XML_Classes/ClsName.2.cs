/*
 * Holds a single name and its optional name type and renders it as one tab-indented XML Name line,
 * under either the sfa or the crs prefix. Setvalue copies the NameType and Name columns from a
 * DataRow into the object. Both GetXml methods pass the text through SecurityElement.Escape, so
 * characters such as & and < become entities.
 */
using System.Data;
using System.Linq;
using System.Security;
using System.Text;


namespace FATCA_Return.XML_Classes
{
    class ClsName
    {
        private string _NameType;
        public string NameType
        {
            get { return _NameType; }
            set { _NameType = value; }
        }
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string GetXml()
        {
            StringBuilder _pXMLData = new StringBuilder();
            // When NameType is null or empty the attribute is dropped and a bare sfa:Name is
            // written, so this method always returns one line.
            if (NameType != null && NameType != string.Empty)
                _pXMLData.Append("\t<sfa:Name nameType='" + SecurityElement.Escape(NameType) + "'>" + SecurityElement.Escape(Name) + "</sfa:Name>\n");
            else
                _pXMLData.Append("\t<sfa:Name>" + SecurityElement.Escape(Name) + "</sfa:Name>\n");

            return _pXMLData.ToString();
        }

        public string GetXml_CRS()
        {
            StringBuilder _pXMLData = new StringBuilder();
            // Unlike GetXml, a null or empty NameType yields an empty string, so no crs:Name
            // element is written at all.
            if (NameType != null && NameType != string.Empty)
                _pXMLData.Append("\t<crs:Name nameType='" + SecurityElement.Escape(NameType) + "'>" + SecurityElement.Escape(Name) + "</crs:Name>\n");

            return _pXMLData.ToString();
        }

        /// <summary>
        /// Sets only NameType and leaves Name as it was. DBNull in the column becomes an empty
        /// string through ToString.
        /// </summary>
        public void Setvalue_CRS(DataRow DT_MH, ClsName ObjName)
        {
            ObjName.NameType = DT_MH["NameType"].ToString();
        }

        public void Setvalue(DataRow DT_MH, ClsName ObjName)
        {
            ObjName.NameType = DT_MH["NameType"].ToString();
            ObjName.Name = DT_MH["Name"].ToString();
        }
    }

}
