/*
 * Collects the formula text of every c:f element under c:multiLvlStrRef, c:strRef and c:numRef in
 * a chart part, in that order. Each text becomes a CSheetNameReference on the chart's
 * AbsoluteReferenceList, and edited entries are later written back. The write-back walks the same
 * three XPaths in the same order and matches nodes to list entries by position. The document must
 * therefore keep the node layout it had when the list was built. Prefixes resolve through the
 * namespaces in scope where GetNameSpace leaves the navigator.
 */
using System.Collections;
using System.Collections.Generic;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using System.Xml;
using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.Factory;

namespace Office12.Excel.Parser
{
    public class CChartObjectIterator
    {
        /// <summary>
        /// New items are appended to any list the chart already has, so building twice on one chart
        /// repeats every reference.
        /// </summary>
        public void BuildAbsoluteReferences(XPathNavigator nav, AResource chartObject)
        {
            CChartObject chartObj = chartObject as CChartObject;

            if (chartObj == null)
                return;           

            ArrayList arrObj = chartObj.AbsoluteReferenceList;    
               
            XmlNamespaceManager ns = GetNameSpace(nav);

            // Getting AR inside function reference 'multiLvlStrRef' tag
            GetAbsoluteReferenceList(nav, "//c:multiLvlStrRef/c:f", ns, ref arrObj);
            
            // Getting AR inside function reference 'strRef' tag
            GetAbsoluteReferenceList(nav, "//c:strRef/c:f", ns, ref arrObj);            
            
            // Getting AR inside function reference 'numRef' tag
            GetAbsoluteReferenceList(nav, "//c:numRef/c:f", ns, ref arrObj);

            // If nothing was found and the chart had no list, the chart is left without one.
            if (arrObj == null)
                return;
            chartObj.AbsoluteReferenceList = arrObj;
        }

        /// <summary>
        /// Writes changed references back in the order they were built, trimming each group's
        /// entries from the front of a copy of the list, so the chart keeps its list.
        /// </summary>
        public void UpdateAbsoluteReferences(XPathNavigator nav, AResource chartObject)
        {
            CChartObject chartObj = chartObject as CChartObject;

            if (chartObj == null || chartObj.AbsoluteReferenceList == null)
                return;

            int noOfItemsToBeRemoved = 0;

            // This is a copy because RemoveLeadingItems cuts entries from it; the chart's own list
            // keeps every item.
            ArrayList arrObj = new ArrayList(chartObj.AbsoluteReferenceList);
            XmlNamespaceManager ns = GetNameSpace(nav);

            // Updating AR inside function reference 'multiLvlStrRef' tag
            noOfItemsToBeRemoved = UpdateAbsoluteReferences(nav, "//c:multiLvlStrRef/c:f", ns, arrObj);

            // Updating AR inside function reference 'strRef' tag
            noOfItemsToBeRemoved = UpdateAbsoluteReferences(nav, "//c:strRef/c:f", ns, RemoveLeadingItems(arrObj, noOfItemsToBeRemoved));            

            // Updating AR inside function reference 'numRef' tag
           UpdateAbsoluteReferences(nav, "//c:numRef/c:f", ns, RemoveLeadingItems(arrObj, noOfItemsToBeRemoved));
        }

        private ArrayList RemoveLeadingItems(ArrayList oldList, int noOfItemsToRemove)
        {
            if (noOfItemsToRemove == 0)
                return oldList;
            
            oldList.RemoveRange(0, noOfItemsToRemove);            
 
            return oldList;            
        }

        //Method to get the Namespace
        private XmlNamespaceManager GetNameSpace(XPathNavigator nav)
        {
            XmlNamespaceManager nsManager = new XmlNamespaceManager(nav.NameTable);
            // This moves the caller's navigator onto the first child; the later '//' selections
            // still search the whole document.
            nav.MoveToFirstChild();
            Dictionary<string, string> namespaces = (Dictionary<string, string>)nav.GetNamespacesInScope(XmlNamespaceScope.All);
            foreach (KeyValuePair<string, string> keyValuePair in namespaces)
            {
                nsManager.AddNamespace(keyValuePair.Key, keyValuePair.Value);
            }

            return nsManager;
        }

        // Method to extract all the Absolute reference including the whole the worksheet            
        private void GetAbsoluteReferenceList(XPathNavigator nav, string xpathExp, XmlNamespaceManager NsManager, ref ArrayList absoluteReferenceList)
        {
            XPathNodeIterator nodeItr = nav.Select(xpathExp, NsManager);

            if (nodeItr.Count == 0)
                return;

            while (nodeItr.MoveNext())
            {
                if (absoluteReferenceList == null)
                    absoluteReferenceList = new ArrayList(); 

                CSheetNameReference sheetNameReference = new CSheetNameReference();
                // Value is the node's text with entities already resolved.
                sheetNameReference.Content = nodeItr.Current.Value;
                absoluteReferenceList.Add(sheetNameReference);
            }
        }

        private int UpdateAbsoluteReferences(XPathNavigator nav, string xpathExp, XmlNamespaceManager NsManager, ArrayList absoluteReferenceList)
        {
            XPathNodeIterator nodeItr = nav.Select(xpathExp, NsManager);

            if ((nodeItr.Count == 0) || (absoluteReferenceList.Count == 0))
                return 0;

            int count = 0;            
            while (nodeItr.MoveNext())
            {
                if (absoluteReferenceList.Count <= count)
                    break;

                CSheetNameReference sheetNameReference = absoluteReferenceList[count] as CSheetNameReference;
                // The position advances before the IsChanged test, so unchanged entries still use
                // up their node.
                count++;
                
                if ((sheetNameReference == null) || (!sheetNameReference.IsChanged))
                    continue;

                // Entities in Content are turned back into plain characters before the text
                // becomes the node value.
                nodeItr.Current.SetValue(Utility.ConvertXMLEntityToHTMLEntity(sheetNameReference.Content));
            }
            return nodeItr.Count;
        }
    }
}
