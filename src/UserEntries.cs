/*
 * A list of UserEntry objects, built empty or from an XML string in either of two layouts: a
 * UserEntries root with UserEntry children, or the ArrayOfUserEntry list that the data contract
 * serializer writes. Each matched node's outer XML goes to UserEntry's string constructor.
 */
using System;
using System.Xml;
using System.IO;

namespace AlarmClasses
{
    public class UserEntries : System.Collections.ObjectModel.Collection<UserEntry>
    {
        /// <summary>
        /// Forwards to Collection's indexer; an out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public UserEntry this[int index]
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

        public UserEntries(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            // Only direct UserEntry children of a UserEntries root match; any other root yields an
            // empty list.
            foreach (XmlNode node in doc.SelectNodes("UserEntries/UserEntry"))
            {

                this.AddUserEntry(new UserEntry(node.OuterXml));
            }
        }

        public UserEntries(string xml, bool isArrayOfUserEntry)
        {
            XmlDocument doc = new XmlDocument();
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // Turning namespace handling off lets the unprefixed XPath below match even though the
            // serializer's root carries a default namespace.
            reader.Namespaces = false;
            doc.Load(reader);

            foreach (XmlNode node in doc.SelectNodes("ArrayOfUserEntry/UserEntry"))
            {
                // A null member is written as i:nil, whose prefix is declared only on the list root.
                ((XmlElement)node).SetAttribute("xmlns:i", "http://www.w3.org/2001/XMLSchema-instance");
                this.AddUserEntry(new UserEntry(node.OuterXml));
            }
        }

        public UserEntries()
        {
        }

        public void AddUserEntry(UserEntry newUserEntry)
        {
            Add(newUserEntry);
        }

        public void RemoveUserEntry(UserEntry oldUserEntry)
        {
            // Contains compares with UserEntry's equality, reference equality here, so an
            // equal-looking copy is reported as missing and throws.
            if (!Contains(oldUserEntry))
            {
                throw new Exception("This UserEntry does not exist!");
            }
            Remove(oldUserEntry);
        }
    }
}
