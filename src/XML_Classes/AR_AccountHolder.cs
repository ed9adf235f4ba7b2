/*
 * Holds the document identification and account number details for one reported account and
 * renders them as XML in two formats. GetXml writes the ftc-prefixed DocSpec, AccountNumber and
 * AccountClosed elements. GetXml_CRS writes a crs:DocSpec with stf-prefixed children, followed by
 * a crs:AccountNumber. Each format has its own loader, Setvalue for FATCA and Setvalue_CRS for
 * CRS, and the two read different column sets, so the loader called should match the renderer used
 * afterwards. The output is a run of sibling elements with no enclosing element, so it must be
 * placed inside one.
 */
using System.Text;
using System.Data;

namespace FATCA_Return.XML_Classes
{
    class AR_AccountHolder
    {
        private string _ARSrNo;
        public string ARSrNo
        {
            get { return _ARSrNo; }
            set { _ARSrNo = value; }
        }
        private string _DocTypeIndic;
        public string DocTypeIndic
        {
            get { return _DocTypeIndic; }
            set { _DocTypeIndic = value; }
        }
        private string _DocRefId;
        public string DocRefId
        {
            get { return _DocRefId; }
            set { _DocRefId = value; }
        }
        private string _CorrMessageRefId;
        public string CorrMessageRefId
        {
            get { return _CorrMessageRefId; }
            set { _CorrMessageRefId = value; }
        }
        private string _CorrDocRefId;
        public string CorrDocRefId
        {
            get { return _CorrDocRefId; }
            set { _CorrDocRefId = value; }
        }
        private string _FIAccNumber;
        public string FIAccNumber
        {
            get { return _FIAccNumber; }
            set { _FIAccNumber = value; }
        }
        private string _FIAccNoType;
        public string FIAccNoType
        {
            get { return _FIAccNoType; }
            set { _FIAccNoType = value; }
        }
        private string _AccountClosed;
        public string AccountClosed
        {
            get { return _AccountClosed; }
            set { _AccountClosed = value; }
        }
        private string _UndocumentedAccount;
        public string UndocumentedAccount
        {
            get { return _UndocumentedAccount; }
            set { _UndocumentedAccount = value; }
        }
        private string _ClosedAccount;
        public string ClosedAccount
        {
            get { return _ClosedAccount; }
            set { _ClosedAccount = value; }
        }
        private string _DormantAccount;
        public string DormantAccount
        {
            get { return _DormantAccount; }
            set { _DormantAccount = value; }
        }
        private string _AcctHolderType;
        public string AcctHolderType
        {
            get { return _AcctHolderType; }
            set { _AcctHolderType = value; }
        }
        private string _CtrlgPersonType;
        public string CtrlgPersonType
        {
            get { return _CtrlgPersonType; }
            set { _CtrlgPersonType = value; }
        }

        /// <summary>
        /// The DocSpec wrapper is always written, even if all four reference fields are empty. Each
        /// child appears only when its value is non-empty, in the order DocTypeIndic, DocRefId,
        /// CorrMessageRefId, CorrDocRefId.
        /// </summary>
        public string GetXml()
        {

            StringBuilder vstrXML = new StringBuilder(); //return value
            vstrXML.Append("\t<ftc:DocSpec>\n");
            if ((DocTypeIndic != null) && (DocTypeIndic != string.Empty))
                vstrXML.Append("\t<ftc:DocTypeIndic>" + DocTypeIndic + "</ftc:DocTypeIndic>\n");
            if ((DocRefId != null) && (DocRefId != string.Empty))
                vstrXML.Append("\t<ftc:DocRefId>" + DocRefId + "</ftc:DocRefId>\n");
            if ((CorrMessageRefId != null) && (CorrMessageRefId != string.Empty))
                vstrXML.Append("\t<ftc:CorrMessageRefId>" + CorrMessageRefId + "</ftc:CorrMessageRefId>\n");
            if ((CorrDocRefId != null) && (CorrDocRefId != string.Empty))
                vstrXML.Append("\t<ftc:CorrDocRefId>" + CorrDocRefId + "</ftc:CorrDocRefId>\n");
            vstrXML.Append("\t</ftc:DocSpec>\n");
            // The account number element is emitted only when a number exists. The number type
            // becomes an AcctNumberType attribute only when it is non-empty, so a number with an
            // empty type is written without attributes.
            if ((FIAccNumber != null) && (FIAccNumber != string.Empty))
            {
                if ((FIAccNoType != null) && (FIAccNoType != string.Empty))
                    vstrXML.Append("\t<ftc:AccountNumber AcctNumberType='" + FIAccNoType + "'>" + FIAccNumber + "</ftc:AccountNumber>\n");
                else
                    vstrXML.Append("\t<ftc:AccountNumber>" + FIAccNumber + "</ftc:AccountNumber>\n");
            }
            // AccountClosed is written as stored and sits outside the account number check, so it
            // can appear even when no account number was emitted.
            if ((AccountClosed != null) && (AccountClosed != string.Empty))
                vstrXML.Append("\t<ftc:AccountClosed>" + AccountClosed + "</ftc:AccountClosed>\n");
            return vstrXML.ToString();
        }

        /// <summary>
        /// Same structure as GetXml but with crs and stf prefixes and no AccountClosed element;
        /// here the account status is carried by attributes on AccountNumber.
        /// </summary>
        public string GetXml_CRS()
        {
            StringBuilder vstrXML = new StringBuilder(); //return value
            vstrXML.Append("\t<crs:DocSpec>\n");
            if ((DocTypeIndic != null) && (DocTypeIndic != string.Empty))
                vstrXML.Append("\t<stf:DocTypeIndic>" + DocTypeIndic + "</stf:DocTypeIndic>\n");
            if ((DocRefId != null) && (DocRefId != string.Empty))
                vstrXML.Append("\t<stf:DocRefId>" + DocRefId + "</stf:DocRefId>\n");
            if ((CorrMessageRefId != null) && (CorrMessageRefId != string.Empty))
                vstrXML.Append("\t<stf:CorrMessageRefId>" + CorrMessageRefId + "</stf:CorrMessageRefId>\n");
            if ((CorrDocRefId != null) && (CorrDocRefId != string.Empty))
                vstrXML.Append("\t<stf:CorrDocRefId>" + CorrDocRefId + "</stf:CorrDocRefId>\n");
            vstrXML.Append("\t</crs:DocSpec>\n");
            if ((FIAccNumber != null) && (FIAccNumber != string.Empty))
            {
                // When a number type or a status is present, the type and the three status
                // attributes are always added as stored, so an empty one yields an empty attribute
                // value. When all four are empty, the element carries no attributes at all.
                if (!string.IsNullOrEmpty(FIAccNoType + UndocumentedAccount + ClosedAccount + DormantAccount))
                    vstrXML.Append("\t<crs:AccountNumber AcctNumberType =\"" + FIAccNoType + "\"  UndocumentedAccount =\"" + UndocumentedAccount + "\" ClosedAccount =\"" + ClosedAccount + "\" DormantAccount =\"" + DormantAccount + "\">" + FIAccNumber + "</crs:AccountNumber>\n");
                else
                    vstrXML.Append("\t<crs:AccountNumber>" + FIAccNumber + "</crs:AccountNumber>\n");
            }
            return vstrXML.ToString();
        }

        /// <summary>
        /// Loads the CRS column set into the object passed in, which need not be this one. The row
        /// must contain all eleven named columns or the DataRow indexer throws, and DBNull values
        /// turn into empty strings. AccountClosed is not read here, so it keeps any earlier value.
        /// </summary>
        public void Setvalue_CRS(DataRow DT_RFD, AR_AccountHolder ObjARAccHolder)
        {
            ObjARAccHolder.DocTypeIndic = DT_RFD["DocTypeIndic"].ToString();
            ObjARAccHolder.DocRefId = DT_RFD["DocRefId"].ToString();
            ObjARAccHolder.CorrMessageRefId = DT_RFD["CorrMessageRefId"].ToString();
            ObjARAccHolder.CorrDocRefId = DT_RFD["CorrDocRefId"].ToString();
            ObjARAccHolder.FIAccNumber = DT_RFD["AccountNumber"].ToString();
            ObjARAccHolder.FIAccNoType = DT_RFD["AccountNumberType"].ToString();
            ObjARAccHolder.UndocumentedAccount = DT_RFD["UndocumentedAccount"].ToString();
            ObjARAccHolder.ClosedAccount = DT_RFD["ClosedAccount"].ToString();
            ObjARAccHolder.DormantAccount = DT_RFD["DormantAccount"].ToString();
            ObjARAccHolder.AcctHolderType = DT_RFD["AcctHolderType"].ToString();
            ObjARAccHolder.CtrlgPersonType = DT_RFD["CtrlgPersonType"].ToString();
        }

        /// <summary>
        /// Loads the FATCA column set: the four document reference fields, the account number and
        /// its type, and AccountClosed. The CRS status fields and holder types keep their earlier
        /// values, which does not affect GetXml because it does not read them.
        /// </summary>
        public void Setvalue(DataRow DT_RFD, AR_AccountHolder ObjARAccHolder)
        {
            ObjARAccHolder.DocTypeIndic = DT_RFD["DocTypeIndic"].ToString();
            ObjARAccHolder.DocRefId = DT_RFD["DocRefId"].ToString();
            ObjARAccHolder.CorrMessageRefId = DT_RFD["CorrMessageRefId"].ToString();
            ObjARAccHolder.CorrDocRefId = DT_RFD["CorrDocRefId"].ToString();
            ObjARAccHolder.FIAccNumber = DT_RFD["AccountNumber"].ToString();
            ObjARAccHolder.FIAccNoType = DT_RFD["AccountNumberType"].ToString();
            ObjARAccHolder.AccountClosed = DT_RFD["AccountClosed"].ToString();
        }
    }
}
