/*
 * Reads report definitions from an XML file and exposes them as plain data objects. ClsReport only
 * holds values. ClsReports fills it by loading "XML_Report.xml", found under the application base
 * directory and the "Path" app setting, and turning each "Row" element's attributes into one
 * ClsReport. Lookup by id goes through the same loading method, so every call rereads the file and
 * nothing is kept between calls. Only the id, the name and the five XSD file-name properties come
 * from the file; the others stay null unless a caller sets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FATCA_Return
{
    /// <summary>
    /// Each property is a plain get/set over its backing field with no checks, so values may be
    /// null or empty.
    /// </summary>
    class ClsReport
    {
        private int _ReportId;
        public int PropPubIntReportId
        {
            get { return _ReportId; }
            set { _ReportId = value; }
        }

        private string _ReportType;
        public string PropPubStrReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }

        private string _ReportName;
        public string PropPubStrReportName
        {
            get { return _ReportName; }
            set { _ReportName = value; }
        }

        private string _ReportFormat;
        public string PropPubStrReportFormat
        {
            get { return _ReportFormat; }
            set { _ReportFormat = value; }
        }

        private string _SheetName;
        public string PropPubStrSheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }

        private string _RptTypeQuery;
        public string PropPubStrRptTypeQuery
        {
            get { return _RptTypeQuery; }
            set { _RptTypeQuery = value; }
        }

        private string _RptMonthQuery;
        public string PropPubStrRptMonthQuery
        {
            get { return _RptMonthQuery; }
            set { _RptMonthQuery = value; }
        }

        private string _XSLTFileName;
        public string PropPubStrXSLTFile
        {
            get { return _XSLTFileName; }
            set { _XSLTFileName = value; }
        }

        private string _XSDFileName;
        public string PropPubStrXSDFile
        {
            get { return _XSDFileName; }
            set { _XSDFileName = value; }
        }

        private string _XSDFileSecondaryName;
        public string PropPubStrXSDFileSecondary
        {
            get { return _XSDFileSecondaryName; }
            set { _XSDFileSecondaryName = value; }
        }

        private string _XSDFileSecondaryNameOne;
        public string PropPubStrXSDFileSecondaryOne
        {
            get { return _XSDFileSecondaryNameOne; }
            set { _XSDFileSecondaryNameOne = value; }
        }

        private string _XSDFileSecondaryNameTwo;
        public string PropPubStrXSDFileSecondaryTwo
        {
            get { return _XSDFileSecondaryNameTwo; }
            set { _XSDFileSecondaryNameTwo = value; }
        }

        private string _XSDFileSecondaryNameThree;
        public string PropPubStrXSDFileSecondaryThree
        {
            get { return _XSDFileSecondaryNameThree; }
            set { _XSDFileSecondaryNameThree = value; }
        }


        private string _FIURefIdQuery;
        public string PropPubStrFIUREIDQuery
        {
            get { return _FIURefIdQuery; }
            set { _FIURefIdQuery = value; }
        }

    }


    /// <summary>
    /// Keeps no cache, so a change to the file shows up on the next call.
    /// </summary>
    class ClsReports
    {

        #region Select ALL

        public IEnumerable<ClsReport> FunPubSelectAll()
        {
            // The path joins the base directory, a backslash, the "Path" setting and the file
            // name; without a trailing separator in "Path" the file name is glued straight onto
            // it. Load throws if the file is missing or not well-formed XML.
            XDocument docXmlReport = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\" + System.Configuration.ConfigurationManager.AppSettings["Path"] + "XML_Report.xml");
            // The query is deferred: the file is loaded here, but attributes are read only on
            // enumeration, so a missing attribute surfaces then as a NullReferenceException from
            // Value, and each enumeration builds fresh objects.
            IEnumerable<ClsReport> Returns = from xForm in docXmlReport.Descendants("Row")
                                               select new ClsReport
                                               {
                                                   // int.Parse throws FormatException for a non-numeric
                                                   // id such as "R1", also at enumeration time.
                                                   PropPubIntReportId = int.Parse(xForm.Attribute("ReportId").Value),
                                                   PropPubStrReportName = xForm.Attribute("ReportName").Value,
                                                   PropPubStrXSDFile = xForm.Attribute("XSDFileName").Value,
                                                   PropPubStrXSDFileSecondary = xForm.Attribute("XSDFileNameSecondary").Value,
                                                   PropPubStrXSDFileSecondaryOne = xForm.Attribute("XSDFileNameSecondaryOne").Value,
                                                   PropPubStrXSDFileSecondaryTwo = xForm.Attribute("XSDFileNameSecondaryTwo").Value,
                                                   PropPubStrXSDFileSecondaryThree = xForm.Attribute("XSDFileNameSecondaryThree").Value,
                                               };
            return Returns;
        }

        #endregion


        #region Select By Return Id


        public ClsReport FunPubSelectByReportId(int ParamIntReportId)
        {
            // With duplicate ids the earlier row in the file wins; First throws
            // InvalidOperationException when nothing matches, so this never returns null.
            return FunPubSelectAll().First(a => a.PropPubIntReportId == ParamIntReportId);
        }

        #endregion
    }
}
