/*
 * A list of Alarm objects, built empty or from either of two XML layouts: an Alarms root with
 * Alarm children, or the ArrayOfAlarm list written by the data contract serializer. Each Alarm
 * node is re-parsed on its own from its outer XML.
 */
using System;
using System.IO;
using System.Xml;

namespace AlarmClasses
{
    public class Alarms : System.Collections.ObjectModel.Collection<Alarm>
    {
        /// <summary>
        /// Passes through to Collection's indexer, so an index outside 0 to Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Alarm this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public Alarms(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            foreach (XmlNode node in doc.SelectNodes("Alarms/Alarm"))
            {

                this.AddAlarm(new Alarm(node.OuterXml));
            }
        }

        public Alarms(string xml, bool isArrayOfAlarm)
        {
            XmlDocument doc = new XmlDocument();
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // With namespace handling off, the serializer's default namespace on the root is read
            // as a plain attribute, so the unprefixed path below still matches.
            reader.Namespaces = false;
            doc.Load(reader);

            foreach (XmlNode node in doc.SelectNodes("ArrayOfAlarm/Alarm"))
            {
                // A null member is written as i:nil, whose prefix is declared only on the list root.
                ((XmlElement)node).SetAttribute("xmlns:i", "http://www.w3.org/2001/XMLSchema-instance");
                this.AddAlarm(new Alarm(node.OuterXml));
            }
        }

        public Alarms()
        {
        }

        public void AddAlarm(Alarm newAlarm)
        {
            Add(newAlarm);
        }

        public void RemoveAlarm(Alarm oldAlarm)
        {
            // Contains uses Alarm's equality, which is reference equality here, so only the same
            // instance is found; a missing instance throws instead of being ignored.
            if (!Contains(oldAlarm))
            {
                throw new Exception("This alarm does not exist!");
            }
            Remove(oldAlarm);
        }
    }
}
