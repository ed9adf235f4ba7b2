/*
 * Reads the parent-to-child tag mapping for one report type from an XML_MappingNew.xml file under
 * the application folder. Each Parent element becomes a ClsParentMapping carrying its tag, a query
 * id and the tag-to-column pairs of its Child elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Configuration;

namespace FATCA_Return
{
    public class ClsParentMapping
    {
        public string PropPubStrParentTag { get; set; }
        public int PropPubIntQueryId { get; set; }

        public IEnumerable<ClsChildMapping> PropPubLstChildMap { get; set; }
    }

    public class ClsParentMappings
    {
        /// <summary>
        /// The file is loaded when this is called, but the returned sequence is lazy: attributes
        /// are read and objects built on each enumeration, so a missing Tag attribute or a
        /// non-numeric QueryId fails only then. The Path setting is joined straight to the report
        /// type, so Path "X\" with type "Y" gives BaseDirectory\X\Y\XML_MappingNew.xml.
        /// </summary>
        public IEnumerable<ClsParentMapping> FunPubGetParentMappings(string ParamStrReportType)
        {
            XDocument xML = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\" + ConfigurationManager.AppSettings["Path"] + ParamStrReportType + "\\XML_MappingNew.xml");
            return from xml2 in xML.Descendants("Parent")
                   select new ClsParentMapping()
                   {
                       // A blank or whitespace QueryId becomes 0; otherwise int.Parse accepts
                       // surrounding spaces, so " 12 " gives 12.
                       PropPubStrParentTag = xml2.Attribute("Tag").Value,
                       PropPubIntQueryId = int.Parse(xml2.Attribute("QueryId").Value.Trim() == string.Empty ? "0" : xml2.Attribute("QueryId").Value),
                       PropPubLstChildMap = FunPriGetChildMappingsFromXElement(xml2)
                   };
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the Parent has no child elements at all; when
        /// it has elements but none named Child, the result is empty.
        /// </summary>
        IEnumerable<ClsChildMapping> FunPriGetChildMappingsFromXElement(XElement ParamXEleParent)
        {
            return ParamXEleParent.HasElements ? from a in ParamXEleParent.Elements("Child")
                                                 select new ClsChildMapping()
                                                 {
                                                     PropPubStrChildTag = a.Attribute("Tag").Value,
                                                     PropPubStrMapClmn = a.Attribute("ColumnName").Value
                                                 } : null;
        }
    }

}
