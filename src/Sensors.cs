/*
 * Pairs an integer id, stored as CityElementID, with a location name. Like the other entry types,
 * it converts to and from an XML fragment rooted at the class name through a one-table DataSet and
 * keeps a display string that UpdateDisplayData rebuilds. The string constructor reads what
 * GenerateXML writes.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Data;

namespace AlarmClasses
{
    [DataContract]
    public class Sensors
    {

        [DataMember]
        public int CityElementID { get; set; }
        [DataMember]
        public string Location { get; set; }

        public string DisplayData { get; set; }

        /// <summary>
        /// id is stored as CityElementID; DisplayData is built last so it reflects both values.
        /// </summary>
        public Sensors(int id, string location)
        {
            CityElementID = id;
            Location = location;
            UpdateDisplayData();
        }

        /// <summary>
        /// Expects a Sensors root element holding CityElementID and Location.
        /// </summary>
        public Sensors(string xml)
        {
            DataTable table = new DataTable(this.GetType().Name);
            table.Columns.Add("CityElementID");
            table.Columns.Add("Location");
            DataSet ds = new DataSet("NewDataSet");
            ds.Tables.Add(table);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            XmlElement rootElement = xmlDoc.CreateElement("NewDataSet");
            XmlNode node = xmlDoc.SelectSingleNode("Sensors");
            rootElement.AppendChild(node);
            xmlDoc.AppendChild(rootElement);
            System.IO.StringReader sr = new System.IO.StringReader(xmlDoc.OuterXml);
            ds.ReadXml(sr);
            // Only the first row is read; a missing Location element reads back as null.
            this.CityElementID = Convert.ToInt32(ds.Tables[0].Rows[0]["CityElementID"]);
            // An empty CityElementID throws in Convert.ToInt32 above, and this line is never
            // reached.
            this.Location = ds.Tables[0].Rows[0]["Location"] as string;
            UpdateDisplayData();
        }

        public void UpdateDisplayData()
        {
            // Example: id 4 and location "Harbour" give "Id: 4;    Location: Harbour".
            this.DisplayData = "Id: " + this.CityElementID + ";    Location: " + this.Location;
        }

        /// <summary>
        /// Builds a one-row table, serialises it with DataSet.GetXml, then copies the Sensors child
        /// into a new document so that it becomes the root.
        /// </summary>
        public XmlDocument GenerateXML()
        {
            string className = this.GetType().Name;
            DataTable table = new DataTable(className);
            table.Columns.Add("CityElementID");
            table.Columns.Add("Location");

            table.Rows.Add(this.CityElementID, this.Location);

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
