/*
 * Holds Part B report and form identifiers as strings, which the constructor presets to "1" and
 * "45".
 */
namespace FATCA_Return.XMLClasses
{
    public class PartBReportDetails
    {
        public string PartBReportDetails_Id { get; set;}
        public string FORM61B_Id { get; set;}
        
        public PartBReportDetails()
        {
            PartBReportDetails_Id = "1";
            FORM61B_Id = "45";
        }
       
    }
}
