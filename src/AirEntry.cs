/*
 * Holds one reading (an id, an element name, an integer value, a date and a location) and converts
 * it to and from a small XML fragment whose root is named after the class. Both directions go
 * through a System.Data DataTable inside a DataSet, so the layout is whatever DataSet.GetXml
 * writes and ReadXml reads. Each constructor ends with UpdateDisplayData; a caller that changes a
 * property later must call it again. Alarm embeds the fragment from GenerateXML and later passes
 * that node back to the string constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Data;

namespace AlarmClasses
{
    [DataContract]
    public class AirEntry
    {
        [DataMember]
        public int CityElementID { get; set; }

        [DataMember]
        public string Element { get; set; }
        [DataMember]
        public int ElementValue { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// Not a DataMember, so it is left out of the data contract; it is only rebuilt by
        /// UpdateDisplayData.
        /// </summary>
        public string DisplayData { get; set; }

        public AirEntry(int cityElementID, string element, int elementValue, DateTime date, string location)
        {
            this.CityElementID = cityElementID;
            this.Element = element;
            this.ElementValue = elementValue;
            this.Date = date;
            this.Location = location;
            UpdateDisplayData();
        }

        /// <summary>
        /// Expects the root element to be AirEntry; only the first row is read, a missing text
        /// element comes back as null, and a missing numeric or date element makes Convert throw.
        /// </summary>
        public AirEntry(string xml)
        {
            // Columns added by name only are string columns, and the table name must equal the
            // element name for ReadXml to put rows into this table.
            System.Data.DataTable table = new System.Data.DataTable(this.GetType().Name);
            table.Columns.Add("CityElementID");
            table.Columns.Add("Element");
            table.Columns.Add("ElementValue");
            table.Columns.Add("Date");
            table.Columns.Add("Location");
            System.Data.DataSet ds = new System.Data.DataSet("NewDataSet");
            ds.Tables.Add(table);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            // The existing root is moved under a new NewDataSet element before that element is
            // attached, because an XmlDocument allows only one document element and appending the
            // wrapper first would throw.
            XmlElement rootElement = xmlDoc.CreateElement("NewDataSet");
            XmlNode node = xmlDoc.SelectSingleNode("AirEntry");
            rootElement.AppendChild(node);
            xmlDoc.AppendChild(rootElement);
            System.IO.StringReader sr = new System.IO.StringReader(xmlDoc.OuterXml);
            ds.ReadXml(sr);
            this.CityElementID = Convert.ToInt32(ds.Tables[0].Rows[0]["CityElementID"]);
            this.Element = ds.Tables[0].Rows[0]["Element"] as string;
            // The value arrives as text, so text such as "12.5" makes Convert.ToInt32 throw
            // FormatException.
            this.ElementValue = Convert.ToInt32(ds.Tables[0].Rows[0]["ElementValue"]);
            this.Date = Convert.ToDateTime(ds.Tables[0].Rows[0]["Date"]);
            this.Location = ds.Tables[0].Rows[0]["Location"] as string;
            UpdateDisplayData();
        }

        /// <summary>
        /// Example: Element "CO", Location "Centre", value 40 gives "Element: CO;    Localization:
        /// Centre;    ElementValue: 40;    Date " plus the culture's short date, with no time part.
        /// </summary>
        public void UpdateDisplayData()
        {
            this.DisplayData = "Element: " + this.Element
                               + ";    Localization: " + this.Location
                               + ";    ElementValue: " + this.ElementValue
                               + ";    Date " + this.Date.ToShortDateString();
        }

        /// <summary>
        /// Builds a one-row DataSet, takes the AirEntry child of its NewDataSet root and reloads it
        /// into a new document, so the result's root is AirEntry, as the string constructor
        /// expects; a null Element or Location becomes DBNull and its element is left out of the
        /// output.
        /// </summary>
        public XmlDocument GenerateXML()
        {
            string className = this.GetType().Name;
            DataTable table = new DataTable(className);
            table.Columns.Add("CityElementID");
            table.Columns.Add("Element");
            table.Columns.Add("ElementValue");
            table.Columns.Add("Date");
            table.Columns.Add("Location");

            table.Rows.Add(this.CityElementID, this.Element, this.ElementValue, this.Date, this.Location);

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
