/*
 * Holds one payment's type, description, amount and currency and renders it as a Payment element
 * in FATCA (ftc) or CRS (crs) form, after Setvalue or Setvalue_CRS has copied the values from a
 * row. Unlike the optional blocks of the other fragments, the Payment wrapper is always written,
 * so a payment with no data still produces an empty Payment element.
 */
using System;
using System.Security;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class AR_Payment
    {
        private string _PaymentAmount;
        public string PaymentAmount
        {
            get { return _PaymentAmount; }
            set { _PaymentAmount = value; }
        }
        private string _PaymentCurrCode;
        public string PaymentCurrCode
        {
            get { return _PaymentCurrCode; }
            set { _PaymentCurrCode = value; }
        }
        private string _PaymentType;
        public string PaymentType
        {
            get { return _PaymentType; }
            set { _PaymentType = value; }
        }
        private string _PaymentTypeDesc;
        public string PaymentTypeDesc
        {
            get { return _PaymentTypeDesc; }
            set { _PaymentTypeDesc = value; }
        }
        /// <summary>
        /// Children appear in the order Type, PaymentTypeDesc, PaymentAmnt, each only when
        /// non-empty. The currency code becomes a single-quoted currCode attribute only when both
        /// it and the amount are present. Example: an amount with an empty currency gives a
        /// PaymentAmnt with no attribute, while a currency with an empty amount gives no
        /// PaymentAmnt at all.
        /// </summary>
        public string GetXml()
        {
            StringBuilder vstrXML = new StringBuilder();
            vstrXML.Append("\t<ftc:Payment>\n");
            if ((PaymentType != null) && (PaymentType != string.Empty))
                vstrXML.Append("\t<ftc:Type>" + PaymentType + "</ftc:Type>\n");
            if ((PaymentTypeDesc != null) && (PaymentTypeDesc != string.Empty))
                vstrXML.Append("\t<ftc:PaymentTypeDesc>" + SecurityElement.Escape(PaymentTypeDesc) + "</ftc:PaymentTypeDesc>\n");
            if ((PaymentAmount != null) && (PaymentAmount != string.Empty))
            {
                if ((PaymentCurrCode != null) && (PaymentCurrCode != string.Empty))
                    vstrXML.Append("\t<ftc:PaymentAmnt currCode='" + PaymentCurrCode + "'>" + PaymentAmount + "</ftc:PaymentAmnt>\n");
                else
                    vstrXML.Append("\t<ftc:PaymentAmnt>" + PaymentAmount + "</ftc:PaymentAmnt>\n");
            }
            vstrXML.Append("\t</ftc:Payment>\n");
            return vstrXML.ToString();
        }

        /// <summary>
        /// Mirrors GetXml with crs prefixes, and it still writes PaymentTypeDesc whenever that
        /// property is non-empty.
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder vstrXML = new StringBuilder();
            vstrXML.Append("\t<crs:Payment>\n");
            if ((PaymentType != null) && (PaymentType != string.Empty))
                vstrXML.Append("\t<crs:Type>" + PaymentType + "</crs:Type>\n");
            if ((PaymentTypeDesc != null) && (PaymentTypeDesc != string.Empty))
                vstrXML.Append("\t<crs:PaymentTypeDesc>" + SecurityElement.Escape(PaymentTypeDesc) + "</crs:PaymentTypeDesc>\n");
            if ((PaymentAmount != null) && (PaymentAmount != string.Empty))
            {
                if ((PaymentCurrCode != null) && (PaymentCurrCode != string.Empty))
                    vstrXML.Append("\t<crs:PaymentAmnt currCode='" + PaymentCurrCode + "'>" + PaymentAmount + "</crs:PaymentAmnt>\n");
                else
                    vstrXML.Append("\t<crs:PaymentAmnt>" + PaymentAmount + "</crs:PaymentAmnt>\n");
            }
            vstrXML.Append("\t</crs:Payment>\n");
            return vstrXML.ToString();
        }
        /// <summary>
        /// Reads only the amount, currency and type. PaymentTypeDesc is left untouched, so on a
        /// freshly created object it stays null and GetXml_CRS leaves out the PaymentTypeDesc
        /// element.
        /// </summary>
        public void Setvalue_CRS(DataRow DT_AHAB, AR_Payment ObjAccHolderPayment)
        {
            ObjAccHolderPayment.PaymentAmount = DT_AHAB["PaymentAmount"].ToString();
            ObjAccHolderPayment.PaymentCurrCode = DT_AHAB["PaymentCurrCode"].ToString();
            ObjAccHolderPayment.PaymentType = DT_AHAB["PaymentType"].ToString();
        }

        /// <summary>
        /// Reads all four payment columns into the object passed in. The row must also contain a
        /// PaymentTypeDesc column or the DataRow indexer throws, and DBNull values become empty
        /// strings.
        /// </summary>
        public void Setvalue(DataRow DT_AHAB, AR_Payment ObjAccHolderPayment)
        {
            ObjAccHolderPayment.PaymentAmount = DT_AHAB["PaymentAmount"].ToString();
            ObjAccHolderPayment.PaymentCurrCode = DT_AHAB["PaymentCurrCode"].ToString();
            ObjAccHolderPayment.PaymentType = DT_AHAB["PaymentType"].ToString();
            ObjAccHolderPayment.PaymentTypeDesc = DT_AHAB["PaymentTypeDesc"].ToString();
        }

    }
}
