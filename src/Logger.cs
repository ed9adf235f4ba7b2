using System;
using System.IO;

namespace FATCA_Return
{
    public class Logger
    {
        //Joins the log folder and the log file name; an unset folder gives the file name alone
        public static string GetFilePath(string ParamStrDir, string ParamStrFile)
        {
            return Path.Combine(ParamStrDir ?? "", ParamStrFile);
        }

        //Appends one time-stamped message to the log file, creating its folder when needed
        public static void WriteLogIntoFile(string ParamStrMessage, string ParamStrPath)
        {
            try
            {
                string strDir = Path.GetDirectoryName(ParamStrPath);
                if (strDir != "")
                {
                    Directory.CreateDirectory(strDir);
                }
                File.AppendAllText(ParamStrPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ParamStrMessage + Environment.NewLine);
            }
            catch (Exception)
            {
                //Logging must never stop the program
            }
        }
    }
}
