/*
 * Groups a document specification and a reporting-institution Address behind two read-write
 * properties that have no behaviour of their own.
 */
namespace FATCA_Return.XML_Classes
{
    class FATCA_ReportingFI
    {
        private FIDocSpecs _FIDocSpecs;
        public FIDocSpecs PropFIDocSpecs
        {
            set { _FIDocSpecs = value; }
            get { return _FIDocSpecs; }
        }
        private Address _ReportingFIDetails;
        public Address PropReportingFIDetails
        {
            set { _ReportingFIDetails = value; }
            get { return _ReportingFIDetails; }
        }
        Address objReportingFIDetails = new Address();
    }
}
