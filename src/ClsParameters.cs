/*
 * Holds a code, a key and a value as three plain string properties.
 */
namespace FATCA_Return
{
    class ClsParameters
    {
        public string PropPubStrCode { get; set; }
        public string PropPubStrKey { get; set; }
        public string PropPubStrValue { get; set; }
    }
}
