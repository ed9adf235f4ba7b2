/*
 * Holds one filer category read from a DataRow's FilerCategory column and renders it as a single
 * escaped ftc:FilerCategory element, or as an empty string when the value is null or empty.
 */
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    internal class ClsFilerCategory
    {
        private string _FilerCategory;
        public string FilerCategory
        {
            get
            {
                return _FilerCategory;
            }

            set
            {
                _FilerCategory = value;
            }
        }

        public string GetXml()
        {
            StringBuilder sbFiller = new StringBuilder();
            if (FilerCategory != null && FilerCategory != string.Empty)
                sbFiller.Append("\t<ftc:FilerCategory>" + SecurityElement.Escape(FilerCategory) + "</ftc:FilerCategory>\n");
            return sbFiller.ToString();
        }
        /// <summary>
        /// Writes into the passed object rather than this instance. A DBNull value becomes an empty
        /// string, so GetXml then returns nothing.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_FC, ClsFilerCategory ObjFilerCategory)
        {
            ObjFilerCategory.FilerCategory = DT_FC["FilerCategory"].ToString();
        }
    }
}
