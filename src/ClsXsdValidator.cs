/*
 * Checks an XML file against XSD schemas loaded beforehand, keeping every error-severity
 * validation event as a ClsErrorMsg with its description, line and position. AddSchema must run
 * first, since IsValid passes only the schemas already in Schemas to the reader. AddSchema and
 * IsValid each start a fresh Errors list that the shared ValidationEventHandler fills, so Errors
 * reflects only the latest call. When validation finds errors, it writes them as an HTML table and
 * a CSV file under the configured base path, copies both to the output folder held by
 * FrmGenerateInstance, and records each file through ClsAddInstanceInfoInDB with status "Failed".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Configuration;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using CommonClass;
using System.Data.SqlTypes;
namespace FATCA_Return
{
   internal class ClsXsdValidator
    {
        public List<XmlSchema> Schemas { get; set; }
        /// <summary>
        /// Null until AddSchema or IsValid first runs.
        /// </summary>
        public List<ClsErrorMsg> Errors { get; set; }

        public ClsXsdValidator()
        {
            Schemas = new List<XmlSchema>();
        }

        /// <summary>
        /// Returns false for a null, empty or missing path without touching Errors; returns false
        /// also when reading the schema raised errors, and then the schema is not added.
        /// </summary>
        public bool AddSchema(string schemaFileLocation)
        {
            if (string.IsNullOrEmpty(schemaFileLocation))
            {
                return false;
            }
            if (!File.Exists(schemaFileLocation))
            {
                return false;
            }
            // Reset before reading because the handler appends here; an old list would make a good
            // schema look failed.
            Errors = new List<ClsErrorMsg>();

            XmlSchema sch;
            using (var f = File.OpenRead(schemaFileLocation))
            {
                sch = XmlSchema.Read(f, ValidationEventHandler);
            }

            var isSuccess = Errors.Any() == false;
            if (isSuccess)
            {
                Schemas.Add(sch);
            }
            return isSuccess;
        }

        /// <summary>
        /// Unlike AddSchema, a missing file throws FileNotFoundException here instead of returning
        /// false.
        /// </summary>
        public bool IsValid(string xmlLocation)
        {
            if (!File.Exists(xmlLocation))
            {
                throw new FileNotFoundException("The specified XML file does not exist", xmlLocation);
            }
            using (var stream = File.OpenRead(xmlLocation))
            {
                return IsValid(stream);
            }
        }

        private bool IsValid(Stream xmlStream)
        {
            Errors = new List<ClsErrorMsg>();

            var settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += ValidationEventHandler;
            foreach (var schema in Schemas)
            {
                settings.Schemas.Add(schema);
            }
            // With a handler attached, validation errors go to ValidationEventHandler instead of
            // being thrown, so reading continues and every error is collected.
            var reader = XmlReader.Create(xmlStream, settings);
            // Reading every node to the end is what drives validation.
            while (reader.Read())
            {
                //throw away data, we're just validating
            }

            // The error files are written before returning false, and writeErrorFile may itself
            // throw.
            if (Errors.Count > 0)
            {
                writeErrorFile(Errors);
                return false;
            }
            return true;
        }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
                       
            // Only Error severity is recorded; warnings are dropped and never make the document
            // invalid.
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    ClsErrorMsg err = new ClsErrorMsg();
                    err.PropPubIntLineNumber = e.Exception.LineNumber;
                    err.PropPubIntLinePosition = e.Exception.LinePosition;
                    err.PropPubStrDescription = e.Message;
                    Errors.Add(err);
                    break;
            }
        }
        /// <summary>
        /// The HTML and CSV files share one timestamp, so the two files from one run pair up by
        /// name.
        /// </summary>
        void writeErrorFile(List<ClsErrorMsg> ErrorList)
        {
            // HH is the 24-hour clock, so a run at 14:05:09 gives 14-05-09 in the time part.
            string strDateTime = DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");
            // The path takes the form base/ReturnID/SchemaError(s)_<output file
            // name><timestamp>.html, and the CSV below differs only in extension.
            string ErrorOutHtmlPath = ConfigurationSettings.AppSettings["XmlDataBasePath"] + "/" + FrmGenerateInstance.ReturnID + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".html";
            string ErrorOutCSVPath = ConfigurationSettings.AppSettings["XmlDataBasePath"] + "/" + FrmGenerateInstance.ReturnID + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".csv";

            try
            {
                using (var sw = new StreamWriter(ErrorOutHtmlPath))
                {
                    sw.WriteLine("<html><table border=\"1\"><tr><th>Description</th><th>Line number</th><th>Line position</th></tr>");
                    foreach (ClsErrorMsg item in ErrorList)
                    {
                        sw.WriteLine("<tr><td>"+ item.PropPubStrDescription + "</td><td>"+ item.PropPubIntLineNumber + "</td><td>"+ item.PropPubIntLinePosition + "</td></tr>");
                    }
                    sw.WriteLine("</table></html>");
                    sw.Close();
                }

                // File.Copy without the overwrite flag throws if the target exists, so any
                // same-named copy is deleted first.
                if (File.Exists(FrmGenerateInstance.StrOutputPathText + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".html"))
                {
                    File.Delete(FrmGenerateInstance.StrOutputPathText + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".html");
                }
                File.Copy(ErrorOutHtmlPath, FrmGenerateInstance.StrOutputPathText + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".html");

                ConvertToCSV(ErrorList, ErrorOutCSVPath);
                if (File.Exists(FrmGenerateInstance.StrOutputPathText + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".csv"))
                {
                    File.Delete(FrmGenerateInstance.StrOutputPathText + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".csv");
                }
                File.Copy(ErrorOutCSVPath, FrmGenerateInstance.StrOutputPathText + "/SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".csv");

                // For each file, any database record with that name is removed before a new
                // "Failed" record pointing at the base-path copy is added, so repeated names do
                // not pile up duplicates.
                ClsAddInstanceInfoInDB clsAddInstanceInfoInDB = new ClsAddInstanceInfoInDB();
                clsAddInstanceInfoInDB.FunRemoveFileInfo("", "", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".html");

                clsAddInstanceInfoInDB.FunAddFileInfo(FrmLogin.UserId, System.DateTime.Now, FrmGenerateInstance.ReturnName, "Failed", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".html", ErrorOutHtmlPath);

                clsAddInstanceInfoInDB.FunRemoveFileInfo("", "", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".csv");

                clsAddInstanceInfoInDB.FunAddFileInfo(FrmLogin.UserId, System.DateTime.Now, FrmGenerateInstance.ReturnName, "Failed", "SchemaError(s)_" + FrmGenerateInstance.strOuputFileName + strDateTime + ".csv", ErrorOutCSVPath);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites strFilePath, using the ColumnSeparator app setting between columns; a
        /// description containing a comma is wrapped in double quotes, so a, b is written as "a,
        /// b", while line numbers and positions are written as plain integers.
        /// </summary>
        public static void ConvertToCSV(List<ClsErrorMsg> ErrorList, string strFilePath)
        {
            using (var sw = new StreamWriter(strFilePath, false))
            {
                string columnSeparator = System.Configuration.ConfigurationManager.AppSettings["ColumnSeparator"];

                sw.Write("Description" + columnSeparator +"Line number" + columnSeparator +"Line position");
                sw.Write(sw.NewLine);
                foreach (var obj in ErrorList)
                {
                    var value = obj.PropPubStrDescription;
                    if (value.Contains(','))
                        value = string.Format("\"{0}\"", value);
                    
                    sw.Write(value + columnSeparator + obj.PropPubIntLineNumber + columnSeparator + obj.PropPubIntLinePosition);
                    sw.Write(sw.NewLine);
                }
                sw.Close();
            }
        }
    }
   /// <summary>
   /// Holds one validation error: the message with the line and position reported by the validation
   /// exception.
   /// </summary>
   public class ClsErrorMsg
    {
        private string _strDescription;
        private int _intLineNumber;
        private int _intLinePosition;

        public string PropPubStrDescription
        {
            get { return _strDescription; }
            set { _strDescription = value; }
        }
        public int PropPubIntLineNumber
        {
            get { return _intLineNumber; }
            set { _intLineNumber = value; }
        }
        public int PropPubIntLinePosition
        {
            get { return _intLinePosition; }
            set { _intLinePosition = value; }
        }
    }
}
