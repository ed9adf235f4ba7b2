namespace FATCA_Return
{
    public class ConfigKey
    {
        //Define Configration key and Value of the configuration key
        //KEY
        public static string Log_Dir = "Log_Dir";
        public static string Main_Root = "Main_root";
        public static string Path = "Path";
    }
}
