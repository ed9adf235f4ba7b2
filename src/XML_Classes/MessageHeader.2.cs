/*
 * Holds message-level header fields copied from the first row of a DataTable and renders them as a
 * MessageSpec block. GetXml writes an ftc:MessageSpec whose children use the sfa prefix, while
 * GetXml_CRS writes a crs:MessageSpec from a partly different set of fields. Each GetXml form
 * reads the fields filled by its matching Setvalue, so the fields only the other Setvalue fills
 * stay unset and are left out. Each child is written only when non-null and non-empty.
 */
using System.Data;
using System.Linq;
using System.Security;
using System.Text;


namespace FATCA_Return.XML_Classes
{
    class MessageHeader
    {
        /// <summary>
        /// SendingCompany is read from the SendingCompanyIN column and written as the
        /// SendingCompanyIN element, so the property name matches neither.
        /// </summary>
        private string _SendingCompany;
        public string SendingCompany
        {
            get { return _SendingCompany; }
            set { _SendingCompany = value; }   
        }

        /// <summary>
        /// TransmittingCountry, ReceivingCountry, MessageType, Warning, CorrMessageRefId and
        /// ReportingPeriod appear only in the sfa form. Contact, MessageRefId and Timestamp are
        /// shared by both forms.
        /// </summary>
        private string _TransmittingCountry;
        public string TransmittingCountry
        {
            get { return _TransmittingCountry; }
            set { _TransmittingCountry = value; }
        }

        private string _ReceivingCountry;
        public string ReceivingCountry
        {
            get { return _ReceivingCountry; }
            set { _ReceivingCountry = value; }
        }

        private string _MessageType;
        public string MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        private string _Warning;
        public string Warning
        {
            get { return _Warning; }
            set { _Warning = value; }
        }

        private string _Contact;
        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; }
        }

        private string _MessageRefId;
        public string MessageRefId
        {
            get { return _MessageRefId; }
            set { _MessageRefId = value; }
        }

        private string _CorrMessageRefId;
        public string CorrMessageRefId
        {
            get { return _CorrMessageRefId; }
            set { _CorrMessageRefId = value; }
        }

        private string _ReportingPeriod;
        public string ReportingPeriod
        {
            get { return _ReportingPeriod; }
            set { _ReportingPeriod = value; }
        }

        private string _Timestamp;
        public string Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }

        /// <summary>
        /// msgTypeIndic maps to the MessageTypeIndic column and element, and only in the crs form.
        /// </summary>
        private string _msgTypeIndic;
        public string msgTypeIndic
        {
            get { return _msgTypeIndic; }
            set { _msgTypeIndic = value; }
        }

        /// <summary>
        /// AeoiId, FIName, AttentionNote and ReturnYear are filled only by Setvalue_CRS and written
        /// only by GetXml_CRS.
        /// </summary>
        private string _AeoiId;
        public string AeoiId
        {
            get { return _AeoiId; }
            set { _AeoiId = value; }
        }

        private string _FIName;
        public string FIName
        {
            get { return _FIName; }
            set { _FIName = value; }
        }

        private string _AttentionNote;
        public string AttentionNote
        {
            get { return _AttentionNote; }
            set { _AttentionNote = value; }
        }

        private string _ReturnYear;
        public string ReturnYear
        {
            get { return _ReturnYear; }
            set { _ReturnYear = value; }
        }

        public string GetXml_CRS()
        {
            StringBuilder _stForMH = new StringBuilder();
            // The crs children appear in the order AeoiId, FIName, AttentionNote, Contact,
            // MessageRefId, MessageTypeIndic, ReturnYear, Timestamp. Only FIName, AttentionNote
            // and Contact are escaped; the rest go in as stored.
            _stForMH.Append("<crs:MessageSpec>\n");

            if (AeoiId != null && AeoiId != string.Empty) _stForMH.Append("\t<crs:AeoiId>" + AeoiId + "</crs:AeoiId>\n");
            if (FIName != null && FIName != string.Empty) _stForMH.Append("\t<crs:FIName>" + SecurityElement.Escape(FIName) + "</crs:FIName>\n");
            if (AttentionNote != null && AttentionNote != string.Empty) _stForMH.Append("\t<crs:AttentionNote>" + SecurityElement.Escape(AttentionNote) + "</crs:AttentionNote>\n");
            if (Contact != null && Contact != string.Empty) _stForMH.Append("\t<crs:Contact>" + SecurityElement.Escape(Contact) + "</crs:Contact>\n");
            if (MessageRefId != null && MessageRefId != string.Empty) _stForMH.Append("\t<crs:MessageRefId>" + MessageRefId + "</crs:MessageRefId>\n");
            if (msgTypeIndic != null && msgTypeIndic != string.Empty) _stForMH.Append("\t<crs:MessageTypeIndic>" + msgTypeIndic + "</crs:MessageTypeIndic>\n");
            if (ReturnYear != null && ReturnYear != string.Empty) _stForMH.Append("\t<crs:ReturnYear>" + ReturnYear + "</crs:ReturnYear>\n");
            if (Timestamp != null && Timestamp != string.Empty) _stForMH.Append("\t<crs:Timestamp>" + Timestamp + "</crs:Timestamp>\n");
 
            _stForMH.Append("</crs:MessageSpec>\n");

            return _stForMH.ToString();
        }

        public string GetXml()
        {
            StringBuilder _stForMH = new StringBuilder();
            // The wrapper uses the ftc prefix while every child uses sfa. The opening and closing
            // tags are written even when every field is empty. Only Warning and Contact are
            // escaped here.
            _stForMH.Append("<ftc:MessageSpec>\n");

            if (SendingCompany != null && SendingCompany != string.Empty) _stForMH.Append("\t<sfa:SendingCompanyIN>" + SendingCompany + "</sfa:SendingCompanyIN>\n");
            if (TransmittingCountry != null && TransmittingCountry != string.Empty) _stForMH.Append("\t<sfa:TransmittingCountry>" + TransmittingCountry + "</sfa:TransmittingCountry>\n");
            if (ReceivingCountry != null && ReceivingCountry != string.Empty) _stForMH.Append("\t<sfa:ReceivingCountry>" + ReceivingCountry + "</sfa:ReceivingCountry>\n");
            if (MessageType != null && MessageType != string.Empty) _stForMH.Append("\t<sfa:MessageType>" + MessageType + "</sfa:MessageType>\n");
            if (Warning != null && Warning != string.Empty) _stForMH.Append("\t<sfa:Warning>" + SecurityElement.Escape(Warning) + "</sfa:Warning>\n");
            if (Contact != null && Contact != string.Empty) _stForMH.Append("\t<sfa:Contact>" + SecurityElement.Escape(Contact) + "</sfa:Contact>\n");
            if (MessageRefId != null && MessageRefId != string.Empty) _stForMH.Append("\t<sfa:MessageRefId>" + MessageRefId + "</sfa:MessageRefId>\n");
            if (CorrMessageRefId != null && CorrMessageRefId != string.Empty) _stForMH.Append("\t<sfa:CorrMessageRefId>" + CorrMessageRefId + "</sfa:CorrMessageRefId>\n");
            if (ReportingPeriod != null && ReportingPeriod != string.Empty) _stForMH.Append("\t<sfa:ReportingPeriod>" + ReportingPeriod + "</sfa:ReportingPeriod>\n");
            if (Timestamp != null && Timestamp != string.Empty) _stForMH.Append("\t<sfa:Timestamp>" + Timestamp + "</sfa:Timestamp>\n");

            
            _stForMH.Append("</ftc:MessageSpec>\n");

            return _stForMH.ToString();
        }

        public void Setvalue(DataTable DT_MH, MessageHeader ObjMessageHeader)
        {
            // Reads only Rows[0], so an empty table throws on the Rows indexer and any further
            // rows are ignored. A missing column also throws. DBNull becomes an empty string,
            // which GetXml omits.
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
        public void Setvalue_CRS(DataTable DT_MH, MessageHeader ObjMessageHeader)
        {
            // Follows the same first-row rule as Setvalue, reading the crs columns and storing the
            // MessageTypeIndic column in msgTypeIndic.
            ObjMessageHeader.AeoiId = DT_MH.Rows[0]["AeoiId"].ToString();
            ObjMessageHeader.FIName = DT_MH.Rows[0]["FIName"].ToString();
            ObjMessageHeader.AttentionNote = DT_MH.Rows[0]["AttentionNote"].ToString();
            ObjMessageHeader.Contact = DT_MH.Rows[0]["Contact"].ToString();
            ObjMessageHeader.MessageRefId = DT_MH.Rows[0]["MessageRefId"].ToString();
            ObjMessageHeader.msgTypeIndic = DT_MH.Rows[0]["MessageTypeIndic"].ToString();
            ObjMessageHeader.ReturnYear = DT_MH.Rows[0]["ReturnYear"].ToString();
            ObjMessageHeader.Timestamp = DT_MH.Rows[0]["Timestamp"].ToString();
        }
    }
}
