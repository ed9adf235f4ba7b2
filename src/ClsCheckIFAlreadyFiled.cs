using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FATCA_Return
{
    //This class is use for to chek for a durration is there any file existing
    internal class ClsCheckIFAlreadyFiled
    {

        //This Method is check for wheather file is there in the Physical or not
        public bool IsFileExist(string strOuputFileName, string ReportId)
        {
            DirectoryInfo dirinfo = null;
            try
            {
                if (ReportId == "1001")
                {
                    dirinfo = new DirectoryInfo(System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"] + "\\" + ReportId);
                }
                else if (ReportId == "1002")
                {
                    dirinfo = new DirectoryInfo(System.Configuration.ConfigurationSettings.AppSettings["XmlDataBasePath"] + "\\" + ReportId);
                }
                FileInfo[] Files = dirinfo.GetFiles("*.xml");
                var fileQ = from fil in Files
                            where fil.Name == strOuputFileName
                            select fil;
                if (fileQ.Any())
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
