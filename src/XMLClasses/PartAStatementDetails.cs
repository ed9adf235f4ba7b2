/*
 * Groups the reporting entity, statement details and principal officer objects that make up Part
 * A.
 */
namespace FATCA_Return.XMLClasses
{
    public class PartAStatementDetails
    {
        public ReportingEntity PropReportingEntity { get; set; }
        public StatementDetails PropStatementDetails { get; set; }
        public PricipalOffcrDtls PropPricipalOffcrDtls { get; set; }
        PricipalOffcrDtls objPrinOff = new PricipalOffcrDtls();
    }
}
