/*
 * Pairs a reading with the rule it is checked against and writes the pair as an Alarm element
 * holding the AirEntry and AlarmRule fragments that each child's GenerateXML produces. The string
 * constructor reverses this by picking each child node and passing its outer XML to that child's
 * string constructor.
 */
using System.Runtime.Serialization;
using System.Xml;

namespace AlarmClasses
{
    [DataContract]
    public class Alarm
    {
        [DataMember]
        public AirEntry AirEntry { get; set; }
        [DataMember]
        public AlarmRule AlarmRule { get; set; }

        public string DisplayData { get; set; }

        public Alarm(AirEntry airEntry, AlarmRule alarmRule)
        {
            this.AirEntry = airEntry;
            this.AlarmRule = alarmRule;
            UpdateDisplayData();
        }

        /// <summary>
        /// Expects an Alarm root with AirEntry and AlarmRule children; if either is absent,
        /// SelectSingleNode returns null and reading OuterXml throws NullReferenceException.
        /// </summary>
        public Alarm(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            XmlNode nodeAirEntry = doc.SelectSingleNode("Alarm/AirEntry");
            AirEntry = new AirEntry(nodeAirEntry.OuterXml);

            XmlNode nodeAlarmRule = doc.SelectSingleNode("Alarm/AlarmRule");
            AlarmRule = new AlarmRule(nodeAlarmRule.OuterXml);
            UpdateDisplayData();
        }

        /// <summary>
        /// Copies the children's DisplayData as it is now, so after a child changes, that child's
        /// UpdateDisplayData and then this method must run again.
        /// </summary>
        public void UpdateDisplayData()
        {
            this.DisplayData = "AIR ENTRY:" + AirEntry.DisplayData + "###### ALARM RULE: " + AlarmRule.DisplayData;
        }

        public XmlDocument GenerateXML()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The element is created with an empty namespace, so the child paths used by the
            // string constructor match it without a namespace manager.
            XmlNode parentNode = xmlDoc.CreateNode("element", this.GetType().Name, "");
            xmlDoc.AppendChild(parentNode);

            XmlNode importAE = AirEntry.GenerateXML().DocumentElement;
            // ImportNode makes a deep copy owned by this document; appending a node from the other
            // document directly would throw.
            parentNode.AppendChild(parentNode.OwnerDocument.ImportNode(importAE, true));

            XmlNode importAlarmRule = AlarmRule.GenerateXML().DocumentElement;
            parentNode.AppendChild(parentNode.OwnerDocument.ImportNode(importAlarmRule, true));
            return xmlDoc;
        }

        public string GetXMLString()
        {
            return GenerateXML().OuterXml;
        }
    }
}
