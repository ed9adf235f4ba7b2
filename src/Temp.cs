/*
 * Checks one fixed XML file against XSD schemas kept in a return-specific folder under the
 * application directory. checkvalidation builds the schema paths, registers them with a
 * ClsXsdValidator, then asks it whether the file is valid. Any exception raised while validating
 * is written to the database log, so nothing propagates to the caller.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using Excel_to_XML;
using System.Security.Cryptography;
using System.IO;
using CommonClass;
using System.Data.Odbc;
using Newtonsoft.Json;
using OfficeOpenXml;
using static CommonClass.ClsCommon;
using Newtonsoft.Json.Linq;
using static fatca_xml_generate.fatca_gen;
using Ionic.Zlib;
using System.IO.Compression;
using System.Runtime.CompilerServices;
namespace FATCA_Return
{
    class Temp
    {
        public void checkvalidation()
        {

            // The return id picks the subfolder that holds this return's schema files.
            string strReturnId = "1002";

            bool blnCheckXSD;
            // Each path joins the base directory, the "Path" setting and the return id with no
            // separator, so the setting must end with a backslash. A missing setting adds nothing.
            string strXSD1 = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + strReturnId + @"\Form61B_Modified.xsd";
            string strXSD2 = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + strReturnId + @"\Form61B.xsd";
            string strXSD_Others3 = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + strReturnId + @"\IsoTypes_v2.1.xsd";
            string strXSD_Others4 = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + strReturnId + @"\EnumTypes.xsd";
            string strXSD_Others5 = AppDomain.CurrentDomain.BaseDirectory.ToString() + ConfigurationManager.AppSettings["Path"] + strReturnId + @"\Common.xsd";

            // The validator must hold the schemas before IsValid is called, so every AddSchema
            // call comes first.
            ClsXsdValidator validator = new ClsXsdValidator();

            validator.AddSchema(strXSD_Others3);
            validator.AddSchema(strXSD2);
            validator.AddSchema(strXSD_Others4);
            validator.AddSchema(strXSD_Others5);

            try
            {
                // The result is stored only when IsValid returns; if it throws, control jumps to
                // the catch and the method ends without a result.
                blnCheckXSD = validator.IsValid(@"D:\FACTA\Client\CRS_2022-12-31_Temp (2).xml");
            }
            catch (Exception ex)
            {
                // The log entry carries the message, a fixed location label and the exception
                // itself.
                ClsLogger objLog = new ClsLogger();
                objLog.fnLogErrorInDB(ex.Message.ToString(), "DoWork()-FunPubGenerateXml()-IsValid()", ex);
             
            }





        }
    }
}
