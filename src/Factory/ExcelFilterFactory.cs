/*
 * Turns a string key into a newly constructed physical resource or logical wrapper, so callers can
 * pick a type by name. Each method walks a chain of exact, case-sensitive string matches and
 * returns a new object for the first key that fits. A key that fits no branch raises a plain
 * System.Exception. Two overloads also pass an XPathNavigator, and one passes a parent wrapper, to
 * the new object's constructor. The class keeps no state between calls, and the parser and visitor
 * getters throw on every call.
 */
using System;
using System.Xml.XPath;
using Office12.Excel.PlugInFilter.FileParser;
using Office12.Excel.PhysicalToLogical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical;

namespace Office12.Excel.Factory
{
    /// <summary>
    /// Has no fields, so every object it returns is built fresh on each call and nothing is shared
    /// between callers.
    /// </summary>
    public class ExcelFilterFactory : AFilterFactory
    {
        /// <summary>
        /// The literal is always the receiver of Equals, so a null resourceType matches no branch
        /// and reaches the exception instead of a NullReferenceException. Matching is ordinal and
        /// case-sensitive: "crow" does not return a CRow.
        /// </summary>
        public override AResource getAbstractResource(System.String resourceType)
        {
            // This key differs from the class name it returns, so callers must pass
            // "physicalCollection" exactly.
            if ("physicalCollection".Equals(resourceType))
            {
                return new CDocumentCollection();
            }
            if ("CWorkSheetSummary".Equals(resourceType))
            {
                return new CWorkSheetSummary();
            }
            if ("CRow".Equals(resourceType))
            {
                return new CRow();
            }
            if ("CCell".Equals(resourceType))
            {
                return new CCell();
            }
            if ("CShareString".Equals(resourceType))
            {
                return new CShareString();
            }
            if ("CSharedStringobject".Equals(resourceType))
            {
                return new CSharedStringobject();
            }
            if ("CCharProperty".Equals(resourceType))
            {
                return new CCharProperty();
            }
            if ("CAuthor".Equals(resourceType))
            {
                return new CAuthor();
            }
            // The key "CColumnHidden" returns a CColumnIshidden, so the key and class name do not
            // match here.
            if ("CColumnHidden".Equals(resourceType))
            {
                return new CColumnIshidden();
            }
            if ("CCommentCollection".Equals(resourceType))
            {
                return new CCommentCollection();
            }
            if ("CContainerStream".Equals(resourceType))
            {
                return new CContainerStream();
            }
            if ("CSheetHlink".Equals(resourceType))
            {
                return new CSheetHlink();
            }
            if ("CAltTextProperty".Equals(resourceType))
            {
                return new CAltTextProperty();
            }
            if ("CDefinedName".Equals(resourceType))
            {
                return new CDefinedName();
            }

            // Every unknown key gets this same message, even though most of the keys above are not
            // collections.
            throw new Exception("Physical resource type not found");
        }
        /// <summary>
        /// The keys in this chain are all distinct, so the order of the checks changes speed but
        /// never the result.
        /// </summary>
        public override AResourceWrapper getWrapper(System.String wrapperType)
        {
            if ("CWorkSheetWrapper".Equals(wrapperType))
            {
                return new CWorkSheetWrapper();
            }
            if ("CMacroSheetWrapper".Equals(wrapperType))
            {
                return new CMacroSheetWrapper();
            }
            if ("CCellWrapper".Equals(wrapperType))
            {
                return new CCellWrapper();
            }
            if ("CCommentWrapper".Equals(wrapperType))
            {
                return new CCommentWrapper();
            }
            if ("CParaWrapper".Equals(wrapperType))
            {
                return new CParaWrapper();
            }
            if ("CHeaderFooterWrapper".Equals(wrapperType))
            {
                return new CHeaderFooterWrapper();
            }
            // The key must match the spelling written here exactly; any other spelling falls
            // through to the exception.
            if ("CHeaderFooterSummayWrapper".Equals(wrapperType))
            {
                return new CHeaderFooterSummayWrapper();
            }
            if ("CShapeWrapper".Equals(wrapperType))
            {
                return new CShapeWrapper();
            }
            if ("CTextBoxWrapper".Equals(wrapperType))
            {
                return new CTextBoxWrapper();
            }
            if ("CShapeGroupWrapper".Equals(wrapperType))
            {
                return new CShapeGroupWrapper();
            }
            // This key and the next two are lowercase and differ from the class names, and
            // "oleobject" returns a summary wrapper.
            if ("connectionshape".Equals(wrapperType))
            {
                return new CConnectionShapeWrapper();
            }
            if ("picture".Equals(wrapperType))
            {
                return new CPictureWrapper();
            }
            if ("oleobject".Equals(wrapperType))
            {
                return new COLEObjectSummaryWrapper();
            }
            if ("CWordArtWrapper".Equals(wrapperType))
            {
				return new CWordArtWrapper();
            }
            if ("CSmartArtWrapper".Equals(wrapperType))
            {
                return new CSmartArtWrapper();
            }
            if ("CHlinkPropertyWrapper".Equals(wrapperType))
            {
                return new CHlinkPropertyWrapper();
            }
            if ("CChartSheetWrapper".Equals(wrapperType))
            {
                return new CChartSheetWrapper();
            }
            if ("ChartWrapper".Equals(wrapperType))
            {
                return new ChartWrapper();
            }

            throw new Exception("Not implemented");
        }

        /// <summary>
        /// Only "CParaPropertyWrapper" is served, and the navigator goes to its constructor; any
        /// other key throws.
        /// </summary>
        public override AResourceWrapper getWrapper(XPathNavigator navObj, System.String wrapperType)
        {
            if ("CParaPropertyWrapper".Equals(wrapperType))
                return new CParaPropertyWrapper(navObj);

            throw new System.Exception("The method or operation is not implemented.");

        }

        /// <summary>
        /// The cast to CCharPropertyWrapper throws InvalidCastException for a wrapper of another
        /// type, while a null resWrap passes through as null.
        /// </summary>
        public override AResourceWrapper getWrapper(XPathNavigator navObj, AResourceWrapper resWrap, System.String wrapperType, bool isShape)
        {
            if ("CCharPropertyWrapper".Equals(wrapperType))
                return new CCharPropertyWrapper(navObj, (CCharPropertyWrapper) resWrap,isShape);

            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This getter, and the visitor getter below it, throw on every call, so neither object can
        /// be obtained from this factory.
        /// </summary>
        public override CDocumentParser getServiceController()
        {
            throw new System.Exception("Not implemented");
        }

        public override IPhysicalToLogicalConversionVisitor getPhysicalVisitor()
        {
            throw new System.Exception("Not implemented");
        }

        /// <summary>
        /// Throws for every key, including "CCharPropertyWrapper", which only the overload that
        /// takes isShape builds.
        /// </summary>
        public override AResourceWrapper getWrapper(XPathNavigator navObj, AResourceWrapper resWrap, string wrapperType)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
