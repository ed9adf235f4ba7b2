/*
 * Holds the parts of a fixed-format postal address and renders them as one sfa:AddressFix element.
 * Setvalue copies nine same-named DataRow columns into the properties. GetXml then writes a child
 * element for each non-empty property, in a fixed order from Street through CountrySubentity. The
 * AddressFix wrapper is written even when every part is empty.
 */
using System.Security;
using System.Text;

namespace FATCA_Return.XML_Classes
{
    internal class ClsAddressFix
    {
        private string _Street;

        private string _BuildingIdentifier;

        private string _SuiteIdentifier;

        private string _FloorIdentifier;

        private string _DistrictName;

        private string _POB;

        private string _PostCode;

        private string _City;

        private string _CountrySubentity;

        public string Street
        {
            get
            {
                return _Street;
            }

            set
            {
                _Street = value;
            }
        }

        public string BuildingIdentifier
        {
            get
            {
                return _BuildingIdentifier;
            }

            set
            {
                _BuildingIdentifier = value;
            }
        }

        public string SuiteIdentifier
        {
            get
            {
                return _SuiteIdentifier;
            }

            set
            {
                _SuiteIdentifier = value;
            }
        }

        public string FloorIdentifier
        {
            get
            {
                return _FloorIdentifier;
            }

            set
            {
                _FloorIdentifier = value;
            }
        }

        public string DistrictName
        {
            get
            {
                return _DistrictName;
            }

            set
            {
                _DistrictName = value;
            }
        }

        public string POB
        {
            get
            {
                return _POB;
            }

            set
            {
                _POB = value;
            }
        }

        public string PostCode
        {
            get
            {
                return _PostCode;
            }

            set
            {
                _PostCode = value;
            }
        }

        public string City
        {
            get
            {
                return _City;
            }

            set
            {
                _City = value;
            }
        }

        public string CountrySubentity
        {
            get
            {
                return _CountrySubentity;
            }

            set
            {
                _CountrySubentity = value;
            }
        }

        public string GetXml()
        {
            StringBuilder sbAddress = new StringBuilder();
            // The wrapper opens before any check, so the result is always a complete element. If
            // every property is empty, the output is just the opening and closing tags.
            sbAddress.Append("\t<sfa:AddressFix>\n");
            // Each part follows the same rule: null or empty is skipped, and anything else is
            // escaped and wrapped. The order of these blocks is the order of the output children,
            // so City always comes after PostCode and before CountrySubentity.
            if (Street != null && Street != string.Empty)
                sbAddress.Append("\t<sfa:Street>" + SecurityElement.Escape(Street) + "</sfa:Street>\n");
            if (BuildingIdentifier != null && BuildingIdentifier != string.Empty)
                sbAddress.Append("\t<sfa:BuildingIdentifier>" + SecurityElement.Escape(BuildingIdentifier) + "</sfa:BuildingIdentifier>\n");
            if (SuiteIdentifier != null && SuiteIdentifier != string.Empty)
                sbAddress.Append("\t<sfa:SuiteIdentifier>" + SecurityElement.Escape(SuiteIdentifier) + "</sfa:SuiteIdentifier>\n");
            if (FloorIdentifier != null && FloorIdentifier != string.Empty)
                sbAddress.Append("\t<sfa:FloorIdentifier>" + SecurityElement.Escape(FloorIdentifier) + "</sfa:FloorIdentifier>\n");

            // DistrictName is placed after the building, suite and floor parts and before POB.
            // Moving this block moves the element in the output.
            if (DistrictName != null && DistrictName != string.Empty)
                sbAddress.Append("\t<sfa:DistrictName>" + SecurityElement.Escape(DistrictName) + "</sfa:DistrictName>\n");
            // POB is written as its own element alongside any street data. Nothing here makes them
            // exclusive, so a row with both Street and POB yields both elements.
            if (POB != null && POB != string.Empty)
                sbAddress.Append("\t<sfa:POB>" + SecurityElement.Escape(POB) + "</sfa:POB>\n");
            if (PostCode != null && PostCode != string.Empty)
                sbAddress.Append("\t<sfa:PostCode>" + SecurityElement.Escape(PostCode) + "</sfa:PostCode>\n");
            if (City != null && City != string.Empty)
                sbAddress.Append("\t<sfa:City>" + SecurityElement.Escape(City) + "</sfa:City>\n");
            // CountrySubentity is the last child, right before the closing tag.
            if (CountrySubentity != null && CountrySubentity != string.Empty)
                sbAddress.Append("\t<sfa:CountrySubentity>" + SecurityElement.Escape(CountrySubentity) + "</sfa:CountrySubentity>\n");
            sbAddress.Append("\t</sfa:AddressFix>\n");
            return sbAddress.ToString();
        }
        /// <summary>
        /// Column names match property names one to one. The target is the passed object rather
        /// than this instance. DBNull values arrive as empty strings and are then left out by
        /// GetXml. A missing column makes the DataRow indexer throw.
        /// </summary>
        public void Setvalue(System.Data.DataRow DT_AHO, ClsAddressFix ObjAddFix)
        {
            ObjAddFix.Street = DT_AHO["Street"].ToString();
            ObjAddFix.BuildingIdentifier = DT_AHO["BuildingIdentifier"].ToString();
            ObjAddFix.SuiteIdentifier = DT_AHO["SuiteIdentifier"].ToString();
            ObjAddFix.FloorIdentifier = DT_AHO["FloorIdentifier"].ToString();
            ObjAddFix.DistrictName = DT_AHO["DistrictName"].ToString();
            ObjAddFix.POB = DT_AHO["POB"].ToString();
            ObjAddFix.PostCode = DT_AHO["PostCode"].ToString();
            ObjAddFix.City = DT_AHO["City"].ToString();
            ObjAddFix.CountrySubentity = DT_AHO["CountrySubentity"].ToString();
        }
    }
}
