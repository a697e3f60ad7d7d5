using System;
using System.Text;

namespace AlarmClasses.Example
{
    /// <summary>
    /// Checks two readings against one rule, writes the triggered alarms as one Alarms document,
    /// reads it back and prints each alarm.
    /// </summary>
    public class Program
    {
        static void Main(string[] args)
        {
            AirEntry[] entries =
            {
                new AirEntry(1, "PM10", 65, new DateTime(2026, 12, 13, 9, 0, 0), "Lisboa"),
                new AirEntry(1, "PM10", 30, new DateTime(2026, 12, 13, 10, 0, 0), "Lisboa")
            };
            AlarmRule rule = new AlarmRule("PM10", "Lisboa", 50, "GREATER_THAN");

            StringBuilder xml = new StringBuilder("<Alarms>");
            foreach (AirEntry entry in entries)
            {
                if (rule.Condition.CompareValues(entry.ElementValue, rule.ElementValue))
                {
                    xml.Append(new Alarm(entry, rule).GetXMLString());
                }
            }
            xml.Append("</Alarms>");

            foreach (Alarm alarm in new Alarms(xml.ToString()))
            {
                Console.WriteLine(alarm.DisplayData);
            }
        }
    }
}
