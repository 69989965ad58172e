using System;
using System.Globalization;
using System.Reflection;
using System.Xml.XPath;

namespace Office12.Excel.Common
{
    /// <summary>
    /// Copies the attributes of a stream element into the same-named members of a formatting
    /// wrapper, and writes those members back as attributes, so the reader and the writer share
    /// one form of the `cf` and paragraph tags.
    /// </summary>
    public class AttributeReader
    {
        public static void Read(object target, XPathNavigator navObj)
        {
            XPathNavigator attribute = navObj.Clone();
            if (!attribute.MoveToFirstAttribute())
            {
                return;
            }
            do
            {
                PropertyInfo property = target.GetType().GetProperty(attribute.LocalName);
                if (property == null || !property.CanWrite)
                {
                    continue;
                }
                Type type = property.PropertyType;
                if (type == typeof(string))
                {
                    property.SetValue(target, attribute.Value, null);
                }
                else if (type == typeof(double) || type == typeof(int) || type == typeof(bool))
                {
                    property.SetValue(target, Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture), null);
                }
            }
            while (attribute.MoveToNextAttribute());
        }

        /// <summary>
        /// The set string, number and flag members as XML attributes, e.g. ` FontName="Arial"
        /// FontSize="11"`; null strings, zeros and false flags are left out.
        /// </summary>
        public static string Write(object source)
        {
            System.Text.StringBuilder attributes = new System.Text.StringBuilder();
            foreach (PropertyInfo property in source.GetType().GetProperties())
            {
                if (!property.CanRead || !property.CanWrite)
                {
                    continue;
                }
                object value = property.GetValue(source, null);
                if (value == null || (value is double && (double)value == 0) || (value is int && (int)value == 0) || (value is bool && !(bool)value))
                {
                    continue;
                }
                if (value is string || value is double || value is int || value is bool)
                {
                    attributes.Append(' ').Append(property.Name).Append("=\"").Append(Utility.ConvertHTMLEntityToXMLEntity(Convert.ToString(value, CultureInfo.InvariantCulture))).Append('"');
                }
            }
            return attributes.ToString();
        }
    }
}
