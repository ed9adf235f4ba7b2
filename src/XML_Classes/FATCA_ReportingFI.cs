/*
 * Pairs a reporting institution's document specification with an Address object as two settable
 * references. It renders no XML, and both references start null.
 */
namespace FATCA_Return.XML_Classes
{
    class FATCA_ReportingFI
    {
        private FIDocSpecs objFIDocSpecs;

        public FIDocSpecs PropFIDocSpecs
        {
            get { return objFIDocSpecs; }
            set { objFIDocSpecs = value; }
        }
        private Address reportingFIDetails;

        public Address PropReportingFIDetails
        {
            get { return reportingFIDetails; }
            set { reportingFIDetails = value; }
        }
    }
}
