// Stand-in for ryCommon.clsStorage, an outside settings library: the attributes of the <set>
// element of a settings XML, such as <set url="http://example.org/" isSet="true" />.
using System;
using System.Globalization;
using System.Xml;

namespace ryCommon
{
    public class clsStorage
    {
        private readonly XmlDocument doc = new XmlDocument();
        private XmlElement node;

        public clsStorage(string xml)
        {
            if (xml != "")
                doc.LoadXml(xml);
        }

        public void SelectNodeBySet()
        {
            node = doc.SelectSingleNode("//set") as XmlElement;
            if (node == null)
            {
                node = doc.CreateElement("set");
                if (doc.DocumentElement == null)
                    doc.AppendChild(node);
                else
                    doc.DocumentElement.AppendChild(node);
            }
        }

        public string GetAttrValue(string name)
        {
            return GetAttrValue(name, "");
        }

        public string GetAttrValue(string name, string defValue)
        {
            return node != null && node.HasAttribute(name) ? node.GetAttribute(name) : defValue;
        }

        public bool GetAttrValue(string name, bool defValue)
        {
            bool value;
            return bool.TryParse(GetAttrValue(name, ""), out value) ? value : defValue;
        }

        public int GetAttrValue(string name, int defValue)
        {
            int value;
            return int.TryParse(GetAttrValue(name, ""), out value) ? value : defValue;
        }

        public DateTime GetAttrValue(string name, DateTime defValue)
        {
            DateTime value;
            return DateTime.TryParse(GetAttrValue(name, ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : defValue;
        }

        public bool GetAttrValueByBool(string name, bool defValue)
        {
            return GetAttrValue(name, defValue);
        }

        public int GetAttrValueByInt(string name, int defValue)
        {
            return GetAttrValue(name, defValue);
        }

        public decimal GetAttrValueByDecimal(string name, decimal defValue)
        {
            decimal value;
            return decimal.TryParse(GetAttrValue(name, ""), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : defValue;
        }

        public void SetAttrValue(string name, string value)
        {
            node.SetAttribute(name, value);
        }

        public void SetAttrValue(string name, bool value)
        {
            SetAttrValue(name, value.ToString());
        }

        public string GetXMLText()
        {
            return doc.OuterXml;
        }
    }
}
