/*
 * Abstract factory of a filter. It creates physical resources by type name and logical wrappers by
 * type, optionally from an XPath node, a parent wrapper and a shape flag. It also supplies the
 * document parser and the physical-to-logical visitor.
 */
using System.Xml.XPath;
using Office12.Excel.PhysicalToLogical;
using Office12.Excel.PlugInFilter.FileParser;

namespace Office12.Excel.Factory
{
    public abstract class AFilterFactory
    {
        public abstract AResource getAbstractResource(string resourceType);

        public abstract AResourceWrapper getWrapper(string wrapperType);

        public abstract AResourceWrapper getWrapper(XPathNavigator navObj, string wrapperType);

        public abstract AResourceWrapper getWrapper(XPathNavigator navObj, AResourceWrapper resWrap, string wrapperType, bool isShape);

        public abstract AResourceWrapper getWrapper(XPathNavigator navObj, AResourceWrapper resWrap, string wrapperType);

        public abstract CDocumentParser getServiceController();

        public abstract IPhysicalToLogicalConversionVisitor getPhysicalVisitor();
    }
}
