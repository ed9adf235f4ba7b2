/*
 * Holds one pair of strings, a child tag name and a mapped column name, as a plain settable data
 * holder with no validation or defaults beyond null.
 */
namespace FATCA_Return
{
    public class ClsChildMapping
    {
        private string strChildTag;
        private string strMapClmn;

        public string PropPubStrChildTag
        {
            get
            {
                return strChildTag;
            }

            set
            {
                strChildTag = value;
            }
        }

        public string PropPubStrMapClmn
        {
            get
            {
                return strMapClmn;
            }
            set
            {
                strMapClmn = value;
            }
        }
    }
}
