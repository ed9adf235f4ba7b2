/*
 * Groups the creation info, form details and Part A statement parts as settable properties.
 */
namespace FATCA_Return.XMLClasses
{
    public class Form61b
    {
        public CreationInfo PropCreationInfo { get; set; }
        public Form_Details PropForm_Details { get; set; }
        public PartAStatementDetails PropPartAStatementDetails { get; set; }

        private PartAStatementDetails objPartA = new PartAStatementDetails();
    }
}
