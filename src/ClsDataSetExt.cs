/*
 * Reorders the child elements of an XML tree to follow the column order of the DataSet table named
 * after each element, with optional overrides from a per-return ordinal file. InitXDoc must run
 * first for the overrides to apply, because XDoc stays null otherwise. ReorderXDocByDSOrdinal
 * walks the tree and hands each element to ReorderXmlByDSOrdinal, which builds the tag order with
 * GetTagNameByClmnNTbl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace FATCA_Return
{
    class ClsDataSetExt
    {
        XDocument XDoc;

        /// <summary>
        /// Loads CustOrdinal.xml from the ReturnId folder under the configured Path setting,
        /// beneath the application base directory, and returns this so a reorder call can be
        /// chained.
        /// </summary>
        public ClsDataSetExt InitXDoc(string ReturnId)
        {
            XDoc = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\" + System.Configuration.ConfigurationManager.AppSettings["Path"] + ReturnId + "\\CustOrdinal.xml");
            return this;
        }
        public XElement ReorderXDocByDSOrdinal(DataSet Ds, XElement XEle)
        {
            for (int i = 0; i < XEle.Elements().Count(); i++)
            {
                XElement XEleChild = XEle.Elements().ElementAt(i);
                XEleChild = ReorderXmlByDSOrdinal(Ds, XEleChild);
                if (XEleChild.HasElements)
                {
                    XEleChild = ReorderXDocByDSOrdinal(Ds, XEleChild);
                }
                // The result is placed right after slot i and the element at slot i is then
                // removed, so the reordered element keeps position i.
                XEle.Elements().ElementAt(i).AddAfterSelf(XEleChild);
                XEle.Elements().ElementAt(i).Remove();
            }
            return XEle;
        }
        private XElement ReorderXmlByDSOrdinal(DataSet Ds, XElement XEle)
        {
            List<XElement> NewXLstEle = new List<XElement>();
            NewXLstEle = XEle.Elements().ToList();
            // Children are detached first and re-added in the new order below; when no table has
            // this element's name, the element comes back with none.
            XEle.Elements().Remove();
            DataTable Dt = Ds.Tables[XEle.Name.LocalName];
            if (Dt != null)
            {
                List<string> LstStr = new List<string>();
                foreach (DataColumn s in Dt.Columns.OfType<DataColumn>().OrderBy(a => a.Ordinal))
                {
                    LstStr.AddRange(GetTagNameByClmnNTbl(s, Dt));
                }

                if (XDoc != null)
                {
                    foreach (XElement s in XDoc.Descendants("Row").Where(b => b.Attribute("TblName").Value == Dt.TableName).OrderBy(c => int.Parse(c.Attribute("Order").Value)))
                    {
                        LstStr.Remove(s.Attribute("Clmn").Value);
                        // Each override moves its column to the given index, e.g. [A,B,C] with
                        // Clmn C and Order 0 becomes [C,A,B]; an Order past the list's end throws.
                        LstStr.Insert(int.Parse(s.Attribute("Order").Value), s.Attribute("Clmn").Value);
                    }
                }

                // The join yields children in LstStr order, so only children whose name is in the
                // list are re-added.
                var Child = LstStr.Join(NewXLstEle, DTClmn => DTClmn, XEleChild => XEleChild.Name.LocalName,
                    (DTClmn, XEleChild) => XEleChild);
                if (Child != null)
                {
                    foreach (XElement XEleChild in Child)
                    {
                        XEle.Add(XEleChild);
                    }
                }

            }

            return XEle;
        }
        /// <summary>
        /// Gives the names of child tables whose relation has a child column named like Clmn, so a
        /// nested table's element takes that column's slot; otherwise it gives the column name.
        /// </summary>
        private IEnumerable<string> GetTagNameByClmnNTbl(DataColumn Clmn, DataTable Dt)
        {
            List<string> ClmnLst = new List<string>();
            foreach (DataRelation DR in Dt.ChildRelations)
            {
                foreach (DataColumn DC in DR.ChildColumns)
                {
                    if (DC.ColumnName == Clmn.ColumnName)
                    {
                        ClmnLst.Add(DR.ChildTable.TableName);
                    }
                }
            }
            if (ClmnLst.Count == 0)
            {
                ClmnLst.Add(Clmn.ColumnName);
            }
            return ClmnLst;
        }
    }
}
