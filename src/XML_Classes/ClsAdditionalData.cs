/*
 * Holds one name/content pair from a database row and renders it as an ftc:AdditionalData block
 * containing a single AdditionalItem. Setvalue fills the pair, and GetXml reads it.
 */
using System.Security;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class ClsAdditionalData
    {
        private string _ItemName;
        public string ItemName
        {
            get { return _ItemName; }
            set { _ItemName = value; }
        }
        private string _ItemContent;
        public string ItemContent
        {
            get { return _ItemContent; }
            set { _ItemContent = value; }
        }
        public string GetXml()
        {
            StringBuilder vstrXML = new StringBuilder();
            // Concatenation treats null as empty, so the whole block is skipped only when both
            // values are null or empty. For example, a null ItemName with a set ItemContent still
            // produces the block, with only the ItemContent element inside.
            if (!string.IsNullOrEmpty(ItemName + ItemContent))
            {
                vstrXML.Append("\t<ftc:AdditionalData>\n");
                vstrXML.Append("\t<ftc:AdditionalItem>\n");
                if ((ItemName != null) && (ItemName != string.Empty))
                    vstrXML.Append("\t<ftc:ItemName>" + SecurityElement.Escape(ItemName) + "</ftc:ItemName>\n");
                if ((ItemContent != null) && (ItemContent != string.Empty))
                    vstrXML.Append("\t<ftc:ItemContent>" + SecurityElement.Escape(ItemContent) + "</ftc:ItemContent>\n");
                vstrXML.Append("\t</ftc:AdditionalItem>\n");
                vstrXML.Append("\t</ftc:AdditionalData>\n");
            }
            return vstrXML.ToString();
        }
        public void Setvalue(DataRow DT_AHAB, ClsAdditionalData ObjAdditionalData)
        {
            ObjAdditionalData.ItemName = DT_AHAB["ItemName"].ToString();
            ObjAdditionalData.ItemContent = DT_AHAB["ItemContent"].ToString();
        }
    }
}
