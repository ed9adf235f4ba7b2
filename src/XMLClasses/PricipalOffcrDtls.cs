/*
 * Builds the principal officer section of the form61b output, with separate Phone and Fax objects.
 * The caller creates the three objects, calls Setvalue to fill them from the first row of one
 * table, then calls GetXml with the same Phone and Fax. Setvalue writes to the objects passed in,
 * not to the instance it is called on. GetXml reads the Phone and Fax arguments rather than the
 * PropPhone and PropFax properties.
 */
using System;
using System.Data;
using System.Security;
using System.Text;

namespace FATCA_Return.XMLClasses
{
    public class PricipalOffcrDtls
    {


        public String Name { get; set; }
        public String Designation { get; set; }
        public String Address { get; set; }
        public String CityOrTown { get; set; }
        public String State { get; set; }
        public String PostalCode { get; set; }
        public String CountryCode { get; set; }
        public Phone PropPhone { get; set; }
        public String PricipalOffcrDtls_Id { get; set; }
        public String MobileNo { get; set; }
        public Fax PropFax { get; set; }
        public String Email { get; set; }
        public String PartAStatementDetails_Id { get; set; }

        /// <summary>
        /// Every element is written even when empty. Only Name, Designation, Address, CityOrTown
        /// and State are escaped; the other values go in as stored. ObjPhn and ObjFax must be
        /// non-null. Their fragments sit between CountryCode and MobileNo, and between MobileNo and
        /// Email.
        /// </summary>
        public string GetXml(Phone ObjPhn, Fax ObjFax)
        {
            StringBuilder strXml = new StringBuilder();

            strXml.Append("<form61b:PricipalOffcrDtls>\n");
            strXml.Append("\t<form61b:Name>" + SecurityElement.Escape(Name) + "</form61b:Name>\n");
            strXml.Append("\t<form61b:Designation>" + SecurityElement.Escape(Designation) + "</form61b:Designation>\n");
            strXml.Append("\t<form61b:Address>" + SecurityElement.Escape(Address) + "</form61b:Address>\n");
            strXml.Append("\t<form61b:CityOrTown>" + SecurityElement.Escape(CityOrTown) + "</form61b:CityOrTown>\n");
            strXml.Append("\t<form61b:State>" + SecurityElement.Escape(State) + "</form61b:State>\n");
            strXml.Append("\t<form61b:PostalCode>" + PostalCode + "</form61b:PostalCode>\n");
            strXml.Append("\t<form61b:CountryCode>" + CountryCode + "</form61b:CountryCode>\n");
            strXml.Append(ObjPhn.GetXml());
            strXml.Append("\t<form61b:MobileNo>" + MobileNo + "</form61b:MobileNo>\n");
            strXml.Append(ObjFax.GetXml());
            strXml.Append("\t<form61b:Email>" + Email + "</form61b:Email>\n");
            strXml.Append("</form61b:PricipalOffcrDtls>\n");

            return strXml.ToString();
        }
        /// <summary>
        /// Only Rows[0] is read, so an empty table throws IndexOutOfRangeException and extra rows
        /// are ignored. Every named column must exist.
        /// </summary>
        public void Setvalue(DataTable DTCI_RD, PricipalOffcrDtls ObjPricipalOffcrDtls, Phone ObjPhn, Fax ObjFax)
        {
            ObjPricipalOffcrDtls.Name = DTCI_RD.Rows[0]["NodalOfficerName"].ToString();
            ObjPricipalOffcrDtls.Designation = DTCI_RD.Rows[0]["NodalOfficerDesignation"].ToString();
            ObjPricipalOffcrDtls.Address = DTCI_RD.Rows[0]["NodalOfficerAddress"].ToString();
            ObjPricipalOffcrDtls.CityOrTown = DTCI_RD.Rows[0]["CityTown"].ToString();
            ObjPricipalOffcrDtls.State = DTCI_RD.Rows[0]["StateCode"].ToString();
            ObjPricipalOffcrDtls.PostalCode = DTCI_RD.Rows[0]["PostalCode"].ToString();
            ObjPricipalOffcrDtls.CountryCode = DTCI_RD.Rows[0]["CountryCode"].ToString();
            
            ObjPricipalOffcrDtls.MobileNo = DTCI_RD.Rows[0]["Mobile"].ToString();
            ObjPricipalOffcrDtls.Email = DTCI_RD.Rows[0]["Email"].ToString();
            ObjPricipalOffcrDtls.PartAStatementDetails_Id = DTCI_RD.Rows[0]["PartAStatementDetails_Id"].ToString();

            ObjPhn.STDcode = DTCI_RD.Rows[0]["Telephone_StdCode"].ToString();
            ObjPhn.PhoneNo = DTCI_RD.Rows[0]["Telephone_PhoneNo"].ToString();
            ObjFax.STDcode = DTCI_RD.Rows[0]["Fax_StdCode"].ToString();
            ObjFax.PhoneNo = DTCI_RD.Rows[0]["Fax_PhoneNo"].ToString();
        }
    }
}
