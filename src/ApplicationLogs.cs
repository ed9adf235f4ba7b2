namespace FATCA_Return
{
    public class ApplicationLogs
    {
        //Define the files for diferrent files note Dir sre the folder for Destination Folder
        public static string Log_Dir = System.Configuration.ConfigurationSettings.AppSettings[ConfigKey.Log_Dir];
        public static string AppLogFile = "FATCA RETURN.txt";
    }
}
