/*
 * Writes and reads task settings as XML. Every AddXmlElement overload ends in the four-argument
 * version and every AddXmlAttribute overload ends in the string version; elements marked Sensitive
 * get an attribute Sensitive="1". AddXmlObjectProperties writes an object's public properties as
 * Property elements, and GetXmlObjectProperties sets them back from those elements. Separately,
 * objects are turned into Base64 text with BinaryFormatter and back, and CopyObjectSerialization
 * chains the two into a copy. ValidateTaskNodeName checks a root element's name before it is read.
 */
using Elmelio.Dts.Properties;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

namespace Elmelio.Dts.Runtime
{
    public class XMLPersistanceHelper
    {
        #region Constructors

        internal XMLPersistanceHelper()
        {
        }

        #endregion

        #region Constants

        public enum PropertyProtection
        {
            Normal,
            Sensitive
        }

        #endregion

        #region Static Persistence Helper Methods

        public static XmlElement CreateXmlTaskElement(XmlDocument doc, string taskName)
        {
            // Appends the element as the document root. An XmlDocument allows only one document
            // element, so a second call on the same document throws.
            XmlElement parentXmlElement = doc.CreateElement("", taskName, "");
            doc.AppendChild(parentXmlElement);
            return parentXmlElement;
        }

        public static XmlElement AddXmlObjectProperties(XmlElement parentElement, string propertyName, object propertyObject)
        {
            XmlElement propertyRoot = AddXmlElement(parentElement, propertyName);

            // Writes each public property returned by GetProperties as <Property Name=".."
            // Type="..">value</Property> under a new element named propertyName. Enums are stored
            // as their Int32 number, so a member numbered 2 writes "2" with Type set to the enum's
            // type name. Properties whose value is null are skipped.
            Type propertyType = propertyObject.GetType();
            PropertyInfo[] properties = propertyType.GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                Type uiPropertyType = propertyInfo.PropertyType;
                string uiPropertyTypeName = uiPropertyType.Name;
                object uiPropertyValue = propertyInfo.GetValue(propertyObject, null);
                if (uiPropertyType.IsEnum)
                {
                    uiPropertyValue = Convert.ToInt32(propertyInfo.GetValue(propertyObject, null));
                }

                if (uiPropertyValue != null)
                {
                    // Values are written with plain ToString, so true becomes "True", which
                    // Convert.ToBoolean accepts when GetXmlObjectProperties reads it back.
                    XmlElement propertyElement = AddXmlElement(propertyRoot, "Property", uiPropertyValue.ToString());

                    AddXmlAttribute(propertyElement, "Name", propertyInfo.Name);
                    AddXmlAttribute(propertyElement, "Type", uiPropertyTypeName);
                }
            }

            return propertyRoot;
        }

        public static XmlElement AddXmlElement(XmlElement parentElement, string name)
        {
            return AddXmlElement(parentElement, name, "");
        }

        public static XmlElement AddXmlElement(XmlElement parentElement, string name, XMLPersistanceHelper.PropertyProtection protection)
        {
            return AddXmlElement(parentElement, name, "", protection);
        }

        public static XmlElement AddXmlElement(XmlElement parentElement, string name, string text)
        {
            return AddXmlElement(parentElement, name, text, XMLPersistanceHelper.PropertyProtection.Normal);
        }

        public static XmlElement AddXmlElement(XmlElement parentElement, string name, int text)
        {
            return AddXmlElement(parentElement, name, text.ToString(CultureInfo.CurrentCulture), XMLPersistanceHelper.PropertyProtection.Normal);
        }

        public static XmlElement AddXmlElement(XmlElement parentElement, string name, string text, XMLPersistanceHelper.PropertyProtection protection)
        {
            XmlDocument doc = parentElement.OwnerDocument;
            XmlElement element = doc.CreateElement("", name, "");
            parentElement.AppendChild(element);
            // InnerText escapes markup, so text containing < or & is stored as text and is not
            // parsed as XML.
            element.InnerText = text;

            if (protection == XMLPersistanceHelper.PropertyProtection.Sensitive)
            {
                AddXmlAttribute(element, "Sensitive", 1);
            }

            return element;
        }

        public static void AddXmlElements(XmlElement parentElement, string name, string[] values)
        {
            AddXmlElements(parentElement, name, values, XMLPersistanceHelper.PropertyProtection.Normal);
        }

        public static void AddXmlElements(XmlElement parentElement, string name, string[] values, XMLPersistanceHelper.PropertyProtection protection)
        {
            XmlDocument doc = parentElement.OwnerDocument;

            // A null array adds nothing. Each value becomes its own sibling element with the same
            // name, so name "File" with {"a","b"} gives <File>a</File><File>b</File>.
            if (values == null) return;

            foreach (string value in values)
            {
                XmlElement element = doc.CreateElement("", name, "");
                parentElement.AppendChild(element);
                element.InnerText = value;

                if (protection == XMLPersistanceHelper.PropertyProtection.Sensitive)
                {
                    AddXmlAttribute(element, "Sensitive", 1);
                }
            }
        }

        public static void AddXmlAttribute(XmlElement element, string propertyName, string propertyValue)
        {
            XmlDocument doc = element.OwnerDocument;
            // Creates the attribute with no prefix and no namespace. Appending a name the element
            // already has replaces the earlier attribute.
            XmlAttribute propertyNameAttribute = doc.CreateAttribute("", propertyName, "");
            propertyNameAttribute.Value = propertyValue;
            element.Attributes.Append(propertyNameAttribute);
        }

        public static void AddXmlAttribute(XmlElement element, string propertyName, int propertyValue)
        {
            AddXmlAttribute(element, propertyName, propertyValue.ToString());
        }

        public static void AddXmlAttribute(XmlElement element, string propertyName, bool propertyValue)
        {
            // Writes bool values as "True" or "False".
            AddXmlAttribute(element, propertyName, propertyValue.ToString());
        }

        public static void GetXmlObjectProperties(XmlNode xmlPropertyRoot, object propertyObject)
        {
            string propertyName = null;
            string propertyTypeName = null;
            try
            {
                Type propertyType = propertyObject.GetType();

                // Every child node is treated as a Property element. A child missing Name or Type,
                // or a child that is not an element, causes a null reference that the catch turns
                // into an XmlException.
                foreach (XmlNode uiPropertyNode in xmlPropertyRoot.ChildNodes)
                {
                    propertyName = uiPropertyNode.Attributes.GetNamedItem("Name").Value;
                    propertyTypeName = uiPropertyNode.Attributes.GetNamedItem("Type").Value;

                    // A Name that matches no public property gives null, so the SetValue that
                    // follows fails and is reported the same way.
                    PropertyInfo uiPropertyInfo = propertyType.GetProperty(propertyName);

                    // Only the type names Boolean and Int32 are converted here. Enum properties
                    // are parsed with Enum.Parse, which accepts the numbers AddXmlObjectProperties
                    // writes. Every other property receives the raw string, so SetValue throws for
                    // any non-string type not handled above.
                    switch (propertyTypeName)
                    {
                        case "Boolean":
                            uiPropertyInfo.SetValue(propertyObject, Convert.ToBoolean(uiPropertyNode.InnerText, CultureInfo.CurrentCulture), null);
                            // continue skips the enum and string handling below once a Boolean or
                            // Int32 value has been set.
                            continue;
                        case "Int32":
                            uiPropertyInfo.SetValue(propertyObject, Convert.ToInt32(uiPropertyNode.InnerText, CultureInfo.CurrentCulture), null);
                            continue;
                    }

                    if (uiPropertyInfo.PropertyType.IsEnum)
                    {
                        uiPropertyInfo.SetValue(propertyObject, Enum.Parse(uiPropertyInfo.PropertyType, uiPropertyNode.InnerText), null);
                    }
                    else
                    {
                        uiPropertyInfo.SetValue(propertyObject, uiPropertyNode.InnerText, null);
                    }
                }
            }
            catch (Exception e)
            {
                // propertyName and propertyTypeName are declared outside the try so the message
                // can name the last node reached, for example "propertyName: Count", then
                // "propertyTypeName: Int32", then the original message. Debug.Assert reports it in
                // debug builds before the XmlException wraps the original exception.
                string message = string.Format("propertyName: {0}\r\npropertyTypeName: {1}\r\n{2}",
                                                propertyName,
                                                propertyTypeName,
                                                e.Message);
                Debug.Assert(false, message);
                throw new XmlException(message, e);
            }
        }

        public static string SerializeObject(object graph)
        {
            // BinaryFormatter throws unless every object in the graph is serializable. The
            // stream's bytes are then returned as Base64 text.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream();

            formatter.Serialize(memoryStream, graph);
            string serializedData = Convert.ToBase64String(memoryStream.GetBuffer());
            memoryStream.Close();

            return serializedData;
        }

        public static object DeSerializeObject(string data)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            string serializationData = data;

            MemoryStream graphMemoryStream = new MemoryStream(Convert.FromBase64String(serializationData));
            // Invalid Base64 throws FormatException before any deserialization is attempted.
            object graph = formatter.Deserialize(graphMemoryStream);
            graphMemoryStream.Close();

            return graph;
        }

        public static object CopyObjectSerialization(object graph)
        {
            // The round trip through text builds a new object graph that shares no object
            // references with the original, under the same serializable requirement as
            // SerializeObject.
            return XMLPersistanceHelper.DeSerializeObject(SerializeObject(graph));
        }


        #endregion

        #region Validation Checks

        public static void ValidateTaskNodeName(XmlElement taskNode, string taskNodeName)
        {
            // The comparison is exact and case-sensitive, so "MyTask" and "mytask" differ. A
            // mismatch throws with the expected name first and the found name second.
            if (taskNode.Name != taskNodeName) throw new InvalidXmlTaskElementException(taskNodeName, taskNode.Name);
        }

        #endregion
    }
}
