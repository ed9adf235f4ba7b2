using System;

namespace FATCA_Return
{
    public class LogMessages
    {
        //Builds the text of a log entry from the place, the exception and any extra detail
        public static string ExceptionMessage(Exception ex, string ParamStrMessage, string ParamStrExtra)
        {
            return ParamStrMessage + " | " + ex.GetType().Name + ": " + ex.Message + (ex.InnerException != null ? " | " + ex.InnerException.Message : "") + (ParamStrExtra != "" ? " | " + ParamStrExtra : "");
        }
    }
}
