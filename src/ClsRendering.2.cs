namespace FATCA_Return
{
    class ClsRendering
    {
    }
}
