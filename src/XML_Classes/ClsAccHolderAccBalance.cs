/*
 * Holds reference data about a pooled report and one additional name/content item, and renders
 * them with ftc prefixes. The output is a CARRef block followed by an AdditionalData block.
 * Setvalue copies five DataRow columns into the pool-reference and item properties, and GetXml
 * reads those same five. Unlike the other renderers shown here, GetXml writes every element
 * without checking for empty values, so its output shape is fixed.
 */
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    internal class ClsAccHolderAccBalance
    {
        private string _PaymentAmount;
        private string _PaymentCurrCode;
        private string _PaymentType;
        private string _PaymentTypeDesc;
        private string _PoolReportingFIGIIN;
        private string _PoolReportMsgRefId;
        private string _PoolRptDocRefId;
        private string _ItemName;
        private string _ItemContent;
        public string PaymentAmount
        {
            get { return _PaymentAmount; }
            set { _PaymentAmount = value; }
        }
        public string PaymentCurrCode {
            get
            {
                return _PaymentCurrCode;
            }

            set
            {
                _PaymentCurrCode = value;
            }
        }

        public string PaymentType
        {
            get
            {
                return _PaymentType;
            }

            set
            {
                _PaymentType = value;
            }
        }

        public string PaymentTypeDesc
        {
            get
            {
                return _PaymentTypeDesc;
            }

            set
            {
                _PaymentTypeDesc = value;
            }
        }

        public string PoolReportingFIGIIN
        {
            get
            {
                return _PoolReportingFIGIIN;
            }

            set
            {
                _PoolReportingFIGIIN = value;
            }
        }

        public string PoolReportMsgRefId
        {
            get
            {
                return _PoolReportMsgRefId;
            }

            set
            {
                _PoolReportMsgRefId = value;
            }
        }

        public string PoolRptDocRefId
        {
            get
            {
                return _PoolRptDocRefId;
            }

            set
            {
                _PoolRptDocRefId = value;
            }
        }

        public string ItemName
        {
            get
            {
                return _ItemName;
            }

            set
            {
                _ItemName = value;
            }
        }

        public string ItemContent
        {
            get
            {
                return _ItemContent;
            }

            set
            {
                _ItemContent = value;
            }
        }

        public string GetXml()
        {
            StringBuilder sbAccHolderBalance = new StringBuilder();
            // Every element is written unconditionally. With an empty PoolReportingFIGIIN the
            // output still contains
            // <ftc:PoolReportReportingFIGIIN></ftc:PoolReportReportingFIGIIN>, so a caller that
            // wants the block left out must decide that before calling.
            sbAccHolderBalance.Append("\t<ftc:CARRef>\n");
            // The element names here are longer than the property names. PoolReportingFIGIIN is
            // written as PoolReportReportingFIGIIN, and the two ref ids are written as
            // PoolReportMessageRefId and PoolReportDocRefId.
            sbAccHolderBalance.Append("\t<ftc:PoolReportReportingFIGIIN>" + SecurityElement.Escape(this.PoolReportingFIGIIN) + "</ftc:PoolReportReportingFIGIIN>\n");
            sbAccHolderBalance.Append("\t<ftc:PoolReportMessageRefId>" + SecurityElement.Escape(this.PoolReportMsgRefId) + "</ftc:PoolReportMessageRefId>\n");
            sbAccHolderBalance.Append("\t<ftc:PoolReportDocRefId>" + SecurityElement.Escape(this.PoolRptDocRefId) + "</ftc:PoolReportDocRefId>\n");
            sbAccHolderBalance.Append("\t</ftc:CARRef>\n");
            // AdditionalData always holds exactly one AdditionalItem, built from ItemName and
            // ItemContent. Nothing here emits more than one item.
            sbAccHolderBalance.Append("\t<ftc:AdditionalData>\n");
            sbAccHolderBalance.Append("\t<ftc:AdditionalItem>\n");
            sbAccHolderBalance.Append("\t<ftc:ItemName>" + SecurityElement.Escape(this.ItemName) + "</ftc:ItemName>\n");
            sbAccHolderBalance.Append("\t<ftc:ItemContent>" + SecurityElement.Escape(this.ItemContent) + "</ftc:ItemContent>\n");
            sbAccHolderBalance.Append("\t</ftc:AdditionalItem>\n");
            sbAccHolderBalance.Append("\t</ftc:AdditionalData>\n");
            return sbAccHolderBalance.ToString();
        }
        /// <summary>
        /// Column names differ from property names: PoolReportMessageRef fills PoolReportMsgRefId
        /// and PoolReportDocRef fills PoolRptDocRefId, so renaming a column needs a change here.
        /// Writes into the passed object rather than this instance. DBNull becomes an empty string,
        /// which GetXml still writes as an empty element.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHAB, ClsAccHolderAccBalance ObjAccHolderAccBalance)
        {
            ObjAccHolderAccBalance.PoolReportingFIGIIN = DT_AHAB["PoolReportReportingFIGIIN"].ToString();
            ObjAccHolderAccBalance.PoolReportMsgRefId = DT_AHAB["PoolReportMessageRef"].ToString();
            ObjAccHolderAccBalance.PoolRptDocRefId = DT_AHAB["PoolReportDocRef"].ToString();
            ObjAccHolderAccBalance.ItemName = DT_AHAB["ItemName"].ToString();
            ObjAccHolderAccBalance.ItemContent = DT_AHAB["ItemContent"].ToString();
        }
    }
}
