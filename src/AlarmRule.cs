/*
 * A threshold rule: an element, a location, an integer value, a Condition and an Active flag,
 * converted to and from XML the same way as AirEntry. Condition is written as text and parsed back
 * with Enum.Parse. Active is not one of the XML columns: the value constructor sets it to true,
 * and the XML constructor leaves it at its default of false.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Data;

namespace AlarmClasses
{
    [DataContract]
    public class AlarmRule
    {
        [DataMember]
        public string Element { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public int ElementValue { get; set; }
        [DataMember]
        public Condition Condition { get; set; }
        [DataMember]
        public bool Active { get; set; }

        public string DisplayData { get; set; }

        /// <summary>
        /// Enum.Parse is case-sensitive here, so "GREATER_THAN" parses but "greater_than" throws
        /// ArgumentException; a numeric string such as "7" also parses, to a value CompareValues
        /// later rejects.
        /// </summary>
        public AlarmRule(string element, string location, int elementValue, string condition)
        {
            this.Element = element;
            this.Location = location;
            this.ElementValue = elementValue;
            this.Condition = (Condition)Enum.Parse(typeof(Condition), condition);
            this.Active = true;
            UpdateDisplayData();
        }

        /// <summary>
        /// Expects an AlarmRule root element; unlike AirEntry there is no date column.
        /// </summary>
        public AlarmRule(string xml)
        {
            System.Data.DataTable table = new System.Data.DataTable(this.GetType().Name);
            table.Columns.Add("Element");
            table.Columns.Add("Location");
            table.Columns.Add("ElementValue");
            table.Columns.Add("Condition");
            System.Data.DataSet ds = new System.Data.DataSet("NewDataSet");
            ds.Tables.Add(table);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            XmlElement rootElement = xmlDoc.CreateElement("NewDataSet");
            XmlNode node = xmlDoc.SelectSingleNode("AlarmRule");
            rootElement.AppendChild(node);
            xmlDoc.AppendChild(rootElement);
            System.IO.StringReader sr = new System.IO.StringReader(xmlDoc.OuterXml);
            ds.ReadXml(sr);
            this.Element = ds.Tables[0].Rows[0]["Element"] as string;
            this.Location = ds.Tables[0].Rows[0]["Location"] as string;
            this.ElementValue = Convert.ToInt32(ds.Tables[0].Rows[0]["ElementValue"]);
            // Uses a direct cast, not as, so a missing Condition element (DBNull) throws
            // InvalidCastException here instead of yielding null.
            string tempCondition = (string)ds.Tables[0].Rows[0]["Condition"];
            this.Condition = (Condition)Enum.Parse(typeof(Condition), tempCondition);
            UpdateDisplayData();
        }

        public void UpdateDisplayData()
        {
            // The Condition is appended by its member name, for example "Condition: EQUALS".
            this.DisplayData = "Element: " + this.Element
                               + ";    Localization: " + this.Location
                               + ";    ElementValue: " + this.ElementValue
                               + ";    Condition: " + this.Condition;
        }

        public XmlDocument GenerateXML()
        {
            string className = this.GetType().Name;
            DataTable table = new DataTable(className);
            table.Columns.Add("Element");
            table.Columns.Add("Location");
            table.Columns.Add("ElementValue");
            table.Columns.Add("Condition");

            // Values are positional and must follow the column order above; the text stored for
            // Condition is what the string constructor later passes to Enum.Parse.
            table.Rows.Add(this.Element, this.Location, this.ElementValue, this.Condition);

            DataSet ds = new DataSet();
            ds.Tables.Add(table);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ds.GetXml());
            XmlNode node = doc.SelectSingleNode("NewDataSet/" + className);
            XmlDocument retDoc = new XmlDocument();
            retDoc.LoadXml(node.OuterXml);
            return retDoc;
        }

        public string GetXMLString()
        {
            // The string form is what the string constructor accepts.
            return GenerateXML().OuterXml;
        }
    }
}
