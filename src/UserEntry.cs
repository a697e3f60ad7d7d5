/*
 * Records one user event: an id, an event name, a temperature, a city and a date. It converts to
 * and from an XML fragment rooted at UserEntry through a one-table DataSet, like the other entry
 * types. Unlike them, it keeps no DisplayData.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Data;

namespace AlarmClasses
{
    [DataContract]
    public class UserEntry
    {
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public double Temperature { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public DateTime Date { get; set; }

        public UserEntry(int userId, string @event, double temperature, string city, DateTime date)
        {
            this.UserId = userId;
            this.Event = @event;
            this.Temperature = temperature;
            this.City = city;
            this.Date = date;
        }

        /// <summary>
        /// Expects a UserEntry root; only the first row is read, and the string columns mean every
        /// value is parsed from text.
        /// </summary>
        public UserEntry(string xml)
        {
            System.Data.DataTable table = new System.Data.DataTable(this.GetType().Name);
            table.Columns.Add("UserId");
            table.Columns.Add("Event");
            table.Columns.Add("Temperature");
            table.Columns.Add("City");
            table.Columns.Add("Date");
            System.Data.DataSet ds = new System.Data.DataSet("NewDataSet");
            ds.Tables.Add(table);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            XmlElement rootElement = xmlDoc.CreateElement("NewDataSet");
            XmlNode node = xmlDoc.SelectSingleNode("UserEntry");
            rootElement.AppendChild(node);
            xmlDoc.AppendChild(rootElement);
            System.IO.StringReader sr = new System.IO.StringReader(xmlDoc.OuterXml);
            ds.ReadXml(sr);
            this.UserId = Convert.ToInt32(ds.Tables[0].Rows[0]["UserId"]);
            this.Event = ds.Tables[0].Rows[0]["Event"] as string;
            // Temperature is parsed as double, so fractional text such as "21.5" is kept, unlike
            // the int fields; an absent element throws InvalidCastException.
            this.Temperature = Convert.ToDouble(ds.Tables[0].Rows[0]["Temperature"]);
            this.City = ds.Tables[0].Rows[0]["City"] as string;
            this.Date = Convert.ToDateTime(ds.Tables[0].Rows[0]["Date"]);
        }

        /// <summary>
        /// Builds a one-row table, serialises it with GetXml and reloads the UserEntry child as the
        /// root of a new document.
        /// </summary>
        public XmlDocument GenerateXML()
        {
            string className = this.GetType().Name;
            DataTable table = new DataTable(className);
            table.Columns.Add("UserId");
            table.Columns.Add("Event");
            table.Columns.Add("Temperature");
            table.Columns.Add("City");
            table.Columns.Add("Date");

            // Values are positional and must follow the column order above.
            table.Rows.Add(this.UserId, this.Event, this.Temperature, this.City, this.Date);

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
