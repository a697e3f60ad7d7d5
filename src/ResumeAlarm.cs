/*
 * Summarises readings of one element at one location on a date as minimum, average and maximum
 * integers. Converts to and from an XML fragment rooted at ResumeAlarm through a one-table
 * DataSet, as AirEntry does. Both constructors end with UpdateDisplayData, so DisplayData is
 * current only until a property is set.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Data;

namespace AlarmClasses
{
    [DataContract]
    public class ResumeAlarm
    {

        [DataMember]
        public int Min { get; set; }
        [DataMember]
        public int Avg { get; set; }
        [DataMember]
        public int Max { get; set; }
        [DataMember]
        public string Element { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string Location { get; set; }

        public string DisplayData { get; set; }

        /// <summary>
        /// elem is stored as Element.
        /// </summary>
        public ResumeAlarm(int min, int avg, int max, string elem, DateTime date, string location)
        {
            Min = min;
            Avg = avg;
            Max = max;
            Element = elem;
            Date = date;
            Location = location;
            UpdateDisplayData();
        }

        /// <summary>
        /// Expects a ResumeAlarm root; only the first row is read, and columns are looked up by
        /// name, so the order of child elements does not matter.
        /// </summary>
        public ResumeAlarm(string xml)
        {
            System.Data.DataTable table = new System.Data.DataTable(this.GetType().Name);
            table.Columns.Add("Min");
            table.Columns.Add("Avg");
            table.Columns.Add("Max");
            table.Columns.Add("Element");
            table.Columns.Add("Date");
            table.Columns.Add("Location");
            System.Data.DataSet ds = new System.Data.DataSet("NewDataSet");
            ds.Tables.Add(table);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            XmlElement rootElement = xmlDoc.CreateElement("NewDataSet");
            XmlNode node = xmlDoc.SelectSingleNode("ResumeAlarm");
            rootElement.AppendChild(node);
            xmlDoc.AppendChild(rootElement);
            System.IO.StringReader sr = new System.IO.StringReader(xmlDoc.OuterXml);
            ds.ReadXml(sr);
            // Each value is parsed from text, so an absent element throws InvalidCastException and
            // a decimal text such as "12.5" throws FormatException.
            this.Min = Convert.ToInt32(ds.Tables[0].Rows[0]["Min"]);
            this.Avg = Convert.ToInt32(ds.Tables[0].Rows[0]["Avg"]);
            this.Max = Convert.ToInt32(ds.Tables[0].Rows[0]["Max"]);
            this.Element = ds.Tables[0].Rows[0]["Element"] as string;
            this.Date = Convert.ToDateTime(ds.Tables[0].Rows[0]["Date"]);
            this.Location = ds.Tables[0].Rows[0]["Location"] as string;
            UpdateDisplayData();
        }

        public void UpdateDisplayData()
        {
            // Example: min 2, avg 5, max 9 for "O3" at "North" gives "Min: 2;    Avg: 5;    Max:
            // 9;    Element: O3;    Location: North;    Date " plus the short date.
            this.DisplayData = "Min: " + this.Min
                               + ";    Avg: " + this.Avg
                               + ";    Max: " + this.Max
                               + ";    Element: " + this.Element
                               + ";    Location: " + this.Location
                               + ";    Date " + this.Date.ToShortDateString();
        }

        /// <summary>
        /// Returns a document whose root is ResumeAlarm, the form the string constructor reads.
        /// </summary>
        public XmlDocument GenerateXML()
        {
            string className = this.GetType().Name;
            DataTable table = new DataTable(className);
            table.Columns.Add("Min");
            table.Columns.Add("Avg");
            table.Columns.Add("Max");
            // Here Date comes before Element, unlike in the string constructor; Rows.Add below is
            // positional, so these columns and that argument list must be changed together.
            table.Columns.Add("Date");
            table.Columns.Add("Element");
            table.Columns.Add("Location");

            table.Rows.Add(this.Min, this.Avg, this.Max, this.Date, this.Element, this.Location);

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
            return GenerateXML().OuterXml;
        }

    }
}
