/*
 * Loads named SQL query texts for one report type from an XML_Query.xml file whose path is fixed
 * when the object is built. Each Row element anywhere in the file becomes a ClsQuery holding its
 * id, name and query text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Configuration;

namespace FATCA_Return
{
    public class ClsQuery
    {
        public int PropPubIntQueryId { get; set; }

        public string PropPubStrQueryName { get; set; }

        public string PropPubStrQuery { get; set; }
    }

    public class ClsQuerries
    {
        readonly string ROStrQueryFilePath;

        #region Instance Constructors
        public ClsQuerries(string ParamStrReportType)
        {
            // Built like the mapping file path: the Path setting and the report type are
            // concatenated with no separator added between them.
            ROStrQueryFilePath = AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\" + ConfigurationManager.AppSettings["Path"] + ParamStrReportType + "\\XML_Query.xml"; 
        }

        #endregion

        /// <summary>
        /// Reads the file afresh on every call; the projection is lazy, so a missing attribute or a
        /// non-numeric QueryId throws only while the result is enumerated.
        /// </summary>
        public IEnumerable<ClsQuery> FunPubSelectAll()
        {
            XDocument xML = XDocument.Load(ROStrQueryFilePath);

            return from xForm in xML.Descendants("Row")
                   select new ClsQuery()
                   {
                       PropPubIntQueryId = int.Parse(xForm.Attribute("QueryId").Value),
                       PropPubStrQueryName = xForm.Attribute("QueryName").Value,
                       PropPubStrQuery = xForm.Attribute("Query").Value
                   };
        }
    }
}
