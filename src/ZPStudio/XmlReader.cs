using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace ZPStudio
{
    /// <summary>
    /// Reads a config table: each child of the root element is one record, each attribute one
    /// public field of the record class with the same name.
    /// </summary>
    public static class XmlReader
    {
        public static void ReadXmlData<TKEY, TRECORD>(string text, string keyName, Dictionary<TKEY, TRECORD> dict) where TRECORD : new()
        {
            FieldInfo[] fields = typeof(TRECORD).GetFields(BindingFlags.Public | BindingFlags.Instance);
            FieldInfo keyField = typeof(TRECORD).GetField(keyName);
            foreach (XElement element in XDocument.Parse(text).Root.Elements())
            {
                TRECORD record = new TRECORD();
                foreach (FieldInfo field in fields)
                {
                    XAttribute attr = element.Attribute(field.Name);
                    // Absent attributes keep the field's default value.
                    if (attr != null)
                        field.SetValue(record, Convert.ChangeType(attr.Value, field.FieldType, CultureInfo.InvariantCulture));
                }
                dict[(TKEY)keyField.GetValue(record)] = record;
            }
        }
    }
}
