/*
 * Holds the message-level header fields and renders them as a MessageSpec block, in FATCA form
 * from GetXml or CRS form from GetXml_CRS. The matching Setvalue or Setvalue_CRS should be called
 * first. It copies columns from the first row of a DataTable into a target object. Each render
 * method writes a child element only for a non-empty property. Only Warning and Contact are
 * escaped; every other value is inserted as stored. The CRS pair also handles the message type
 * indicator, which the FATCA pair neither sets nor writes.
 */
using System.Linq;
using System.Security;
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class MessageHeader
    {
        private string sendingCompany;

        public string SendingCompany
        {
            get { return sendingCompany; }
            set { sendingCompany = value; }
        }
        private string transmittingCountry;

        public string TransmittingCountry
        {
            get { return transmittingCountry; }
            set { transmittingCountry = value; }
        }
        private string receivingCountry;

        public string ReceivingCountry
        {
            get { return receivingCountry; }
            set { receivingCountry = value; }
        }
        private string messageType;

        public string MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }
        private string warning;

        public string Warning
        {
            get { return warning; }
            set { warning = value; }
        }
        private string contact;

        public string Contact
        {
            get { return contact; }
            set { contact = value; }
        }
        private string messageRefId;

        public string MessageRefId
        {
            get { return messageRefId; }
            set { messageRefId = value; }
        }
        private string corrMessageRefId;

        public string CorrMessageRefId
        {
            get { return corrMessageRefId; }
            set { corrMessageRefId = value; }
        }
        private string reportingPeriod;

        public string ReportingPeriod
        {
            get { return reportingPeriod; }
            set { reportingPeriod = value; }
        }
        private string timestamp;

        public string Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
        /// <summary>
        /// Backing field for the property msgTypeIndic. Only Setvalue_CRS assigns it and only
        /// GetXml_CRS reads it.
        /// </summary>
        private string messageTypeIndic;

        public string msgTypeIndic
        {
            get { return messageTypeIndic; }
            set { messageTypeIndic = value; }
        }

        /// <summary>
        /// Writes up to eleven child elements in a fixed order inside an always-present
        /// crs:MessageSpec wrapper. If every property is empty the result is just the opening and
        /// closing tags.
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder strMessageHeader = new StringBuilder();

            strMessageHeader.Append("<crs:MessageSpec>\n");

            // SendingCompany is written under the element name SendingCompanyIN, matching the
            // column name that Setvalue_CRS reads.
            if (SendingCompany != null && SendingCompany != string.Empty)
                    strMessageHeader.Append("\t<crs:SendingCompanyIN>" + SendingCompany + "</crs:SendingCompanyIN>\n");
                if (TransmittingCountry != null && TransmittingCountry != string.Empty)
                    strMessageHeader.Append("\t<crs:TransmittingCountry>" + TransmittingCountry + "</crs:TransmittingCountry>\n");
                if (ReceivingCountry != null && ReceivingCountry != string.Empty)
                    strMessageHeader.Append("\t<crs:ReceivingCountry>" + ReceivingCountry + "</crs:ReceivingCountry>\n");
                if (MessageType != null && MessageType != string.Empty)
                    strMessageHeader.Append("\t<crs:MessageType>" + MessageType + "</crs:MessageType>\n");
                // Warning and Contact are free text, so they pass through SecurityElement.Escape;
                // an ampersand in a contact becomes &amp; and the XML stays well formed.
                if (Warning != null && Warning != string.Empty)
                    strMessageHeader.Append("\t<crs:Warning>" + SecurityElement.Escape(Warning) + "</crs:Warning>\n");
                if (Contact != null && Contact != string.Empty)
                    strMessageHeader.Append("\t<crs:Contact>" + SecurityElement.Escape(Contact) + "</crs:Contact>\n");
                if (MessageRefId != null && MessageRefId != string.Empty)
                    strMessageHeader.Append("\t<crs:MessageRefId>" + MessageRefId + "</crs:MessageRefId>\n");
                // MessageTypeIndic is placed after MessageRefId and before CorrMessageRefId;
                // moving this block changes the element order in the output.
                if (msgTypeIndic != null && msgTypeIndic != string.Empty)
                    strMessageHeader.Append("\t<crs:MessageTypeIndic>" + msgTypeIndic + "</crs:MessageTypeIndic>\n");
                if (CorrMessageRefId != null && CorrMessageRefId != string.Empty)
                    strMessageHeader.Append("\t<crs:CorrMessageRefId>" + CorrMessageRefId + "</crs:CorrMessageRefId>\n");
                if (ReportingPeriod != null && ReportingPeriod != string.Empty)
                    strMessageHeader.Append("\t<crs:ReportingPeriod>" + ReportingPeriod + "</crs:ReportingPeriod>\n");
                if (Timestamp != null && Timestamp != string.Empty)
                    strMessageHeader.Append("\t<crs:Timestamp>" + Timestamp + "</crs:Timestamp>\n");
                                                
            strMessageHeader.Append("</crs:MessageSpec>\n");
            return strMessageHeader.ToString();
        }
        /// <summary>
        /// The wrapper uses the ftc prefix while the children use sfa. The sequence matches
        /// GetXml_CRS without MessageTypeIndic.
        /// </summary>
        public string GetXml()
        {
            StringBuilder strMessageHeader = new StringBuilder();

            strMessageHeader.Append("<ftc:MessageSpec>\n");

            if (SendingCompany != null && SendingCompany != string.Empty)
                strMessageHeader.Append("\t<sfa:SendingCompanyIN>" + SendingCompany + "</sfa:SendingCompanyIN>\n");
            if (TransmittingCountry != null && TransmittingCountry != string.Empty)
                strMessageHeader.Append("\t<sfa:TransmittingCountry>" + TransmittingCountry + "</sfa:TransmittingCountry>\n");
            if (ReceivingCountry != null && ReceivingCountry != string.Empty)
                strMessageHeader.Append("\t<sfa:ReceivingCountry>" + ReceivingCountry + "</sfa:ReceivingCountry>\n");
            if (MessageType != null && MessageType != string.Empty)
                strMessageHeader.Append("\t<sfa:MessageType>" + MessageType + "</sfa:MessageType>\n");
            if (Warning != null && Warning != string.Empty)
                strMessageHeader.Append("\t<sfa:Warning>" + SecurityElement.Escape(Warning) + "</sfa:Warning>\n");
            if (Contact != null && Contact != string.Empty)
                strMessageHeader.Append("\t<sfa:Contact>" + SecurityElement.Escape(Contact) + "</sfa:Contact>\n");
            // MessageRefId is followed directly by CorrMessageRefId, since this format has no
            // MessageTypeIndic element.
            if (MessageRefId != null && MessageRefId != string.Empty)
                strMessageHeader.Append("\t<sfa:MessageRefId>" + MessageRefId + "</sfa:MessageRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty)
                strMessageHeader.Append("\t<sfa:CorrMessageRefId>" + CorrMessageRefId + "</sfa:CorrMessageRefId>\n");
            if (ReportingPeriod != null && ReportingPeriod != string.Empty)
                strMessageHeader.Append("\t<sfa:ReportingPeriod>" + ReportingPeriod + "</sfa:ReportingPeriod>\n");
            if (Timestamp != null && Timestamp != string.Empty)
                strMessageHeader.Append("\t<sfa:Timestamp>" + Timestamp + "</sfa:Timestamp>\n");

            strMessageHeader.Append("</ftc:MessageSpec>\n");
            return strMessageHeader.ToString();
        }
        /// <summary>
        /// Reads only Rows[0], so any further rows are ignored. A table with no rows or without one
        /// of these ten columns makes the indexer throw. DBNull values become empty strings, so the
        /// matching elements are left out of GetXml.
        /// </summary>
        public void Setvalue(DataTable DT_MH, MessageHeader ObjMessageHeader)
        {
            ObjMessageHeader.SendingCompany = DT_MH.Rows[0]["SendingCompanyIN"].ToString();
            ObjMessageHeader.TransmittingCountry = DT_MH.Rows[0]["TransmittingCountry"].ToString();
            ObjMessageHeader.ReceivingCountry = DT_MH.Rows[0]["ReceivingCountry"].ToString();
            ObjMessageHeader.MessageType = DT_MH.Rows[0]["MessageType"].ToString();
            ObjMessageHeader.Warning = DT_MH.Rows[0]["Warning"].ToString();
            ObjMessageHeader.Contact = DT_MH.Rows[0]["Contact"].ToString();
            ObjMessageHeader.MessageRefId = DT_MH.Rows[0]["MessageRefId"].ToString();
            ObjMessageHeader.CorrMessageRefId = DT_MH.Rows[0]["CorrMessageRefId"].ToString();
            ObjMessageHeader.ReportingPeriod = DT_MH.Rows[0]["ReportingPeriod"].ToString();
            ObjMessageHeader.Timestamp = DT_MH.Rows[0]["Timestamp"].ToString();
        }
        /// <summary>
        /// Same as Setvalue, plus the MessageTypeIndic column. Use this before GetXml_CRS;
        /// otherwise msgTypeIndic stays unset and its element is omitted.
        /// </summary>
        public void Setvalue_CRS(DataTable DT_MH, MessageHeader ObjMessageHeader)
        {
            ObjMessageHeader.SendingCompany = DT_MH.Rows[0]["SendingCompanyIN"].ToString();
            ObjMessageHeader.TransmittingCountry = DT_MH.Rows[0]["TransmittingCountry"].ToString();
            ObjMessageHeader.ReceivingCountry = DT_MH.Rows[0]["ReceivingCountry"].ToString();
            ObjMessageHeader.MessageType = DT_MH.Rows[0]["MessageType"].ToString();
            ObjMessageHeader.Warning = DT_MH.Rows[0]["Warning"].ToString();
            ObjMessageHeader.Contact = DT_MH.Rows[0]["Contact"].ToString();
            ObjMessageHeader.MessageRefId = DT_MH.Rows[0]["MessageRefId"].ToString();
            ObjMessageHeader.CorrMessageRefId = DT_MH.Rows[0]["CorrMessageRefId"].ToString();
            ObjMessageHeader.ReportingPeriod = DT_MH.Rows[0]["ReportingPeriod"].ToString();
            ObjMessageHeader.Timestamp = DT_MH.Rows[0]["Timestamp"].ToString();
            // The column is named MessageTypeIndic, but the property it fills is msgTypeIndic.
            ObjMessageHeader.msgTypeIndic = DT_MH.Rows[0]["MessageTypeIndic"].ToString();
        }
    }
}
