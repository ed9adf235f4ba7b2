/*
 * Holds one name value with an optional nameType and renders it as a single Name element, with the
 * sfa prefix from GetXml or the crs prefix from GetXml_CRS. The Setvalue methods copy columns from
 * a DataRow into a target object before rendering. Text and attribute are passed through
 * SecurityElement.Escape, so "O'Neil & Co" is written as "O&apos;Neil &amp; Co".
 */
using System.Linq;
using System.Security;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class ClsName
    {
        private string nameType;

        public string NameType
        {
            get { return nameType; }
            set { nameType = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string GetXml()
        {
            StringBuilder strName = new StringBuilder();

            // A null or empty NameType drops the attribute, giving <sfa:Name>text</sfa:Name>
            // instead.
            if (NameType != null && NameType != string.Empty)
                strName.Append("\t<sfa:Name nameType='" + SecurityElement.Escape(NameType) + "'>" + SecurityElement.Escape(Name) + "</sfa:Name>\n");
            else
                strName.Append("\t<sfa:Name>" + SecurityElement.Escape(Name) + "</sfa:Name>\n");

            return strName.ToString();
        }
        public string GetXml_CRS()
        {
            StringBuilder strName = new StringBuilder();

            // When NameType is null or empty this returns an empty string, so no crs:Name element
            // is written at all.
            if (NameType != null && NameType != string.Empty)
                strName.Append("\t<crs:Name nameType='" + SecurityElement.Escape(NameType) + "'>" + SecurityElement.Escape(Name) + "</crs:Name>\n");

            return strName.ToString();
        }
        /// <summary>
        /// Writes into ObjName rather than this instance and sets only NameType, so Name keeps its
        /// previous value. A DBNull column becomes an empty string through ToString.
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
