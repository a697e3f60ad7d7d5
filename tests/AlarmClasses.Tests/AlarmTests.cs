/*
 * xUnit tests for the alarm types, covering rules, conditions, single alarms and the Alarms
 * collection. Each type is built from values, written with GetXMLString, then read back through
 * its string constructor, and the fields are compared. The collection tests load two formats: the
 * plain "<Alarms>" document that Program builds, and DataContractSerializer list output from
 * ListXml, which is selected by passing true. AlarmTests.When and NewAlarm are shared fixtures,
 * and EntryTests reuses them too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace AlarmClasses.Tests
{
    public static class ListXml
    {
        // Writes a list the way a DataContractSerializer caller of the collections does.
        public static string Write<T>(List<T> items)
        {
            StringWriter text = new StringWriter();
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(text))
            {
                new DataContractSerializer(typeof(List<T>)).WriteObject(writer, items);
            }
            // The return comes after the using block because disposing the XmlWriter flushes its
            // buffered output into the StringWriter; reading the text earlier could give an
            // incomplete document.
            return text.ToString();
        }
    }

    public class AlarmRuleTests
    {
        [Fact]
        public void RoundTripsThroughItsXml()
        {
            // The rule is rebuilt from another rule's XML, so this checks that all four parts
            // survive, including the condition name becoming the Condition member of the same
            // name.
            AlarmRule rule = new AlarmRule(new AlarmRule("PM10", "Lisboa", 50, "EQUAL_OR_GREATER_THAN").GetXMLString());

            Assert.Equal("PM10", rule.Element);
            Assert.Equal("Lisboa", rule.Location);
            Assert.Equal(50, rule.ElementValue);
            Assert.Equal(Condition.EQUAL_OR_GREATER_THAN, rule.Condition);
        }

        [Fact]
        public void ConditionNameInTheWrongCaseThrows()
        {
            // Condition names are matched with their case, so a lowercase name is expected to
            // throw an ArgumentException rather than fall back to any default.
            Assert.Throws<ArgumentException>(() => new AlarmRule("PM10", "Lisboa", 50, "greater_than"));
        }
    }

    public class ConditionTests
    {
        /// <summary>
        /// Each condition is tested on both sides of its boundary. With the second value at 30, the
        /// strict conditions fail at 30, and the inclusive ones pass at 30 and fail one step past
        /// it.
        /// </summary>
        [Theory]
        [InlineData(Condition.GREATER_THAN, 40, 30, true)]
        [InlineData(Condition.GREATER_THAN, 30, 30, false)]
        [InlineData(Condition.LESSER_THAN, 20, 30, true)]
        [InlineData(Condition.LESSER_THAN, 30, 30, false)]
        [InlineData(Condition.EQUALS, 30, 30, true)]
        [InlineData(Condition.EQUALS, 31, 30, false)]
        [InlineData(Condition.EQUAL_OR_GREATER_THAN, 30, 30, true)]
        [InlineData(Condition.EQUAL_OR_GREATER_THAN, 29, 30, false)]
        [InlineData(Condition.EQUAL_OR_LESSER_THAN, 30, 30, true)]
        [InlineData(Condition.EQUAL_OR_LESSER_THAN, 31, 30, false)]
        public void CompareValuesAppliesTheCondition(Condition condition, int first, int second, bool expected)
        {
            Assert.Equal(expected, condition.CompareValues(first, second));
        }

        [Fact]
        public void UndefinedConditionThrowsTheNamedException()
        {
            // The constructor accepts the numeric string "7" and gives a Condition value with no
            // named member, which is what makes CompareValues take its failing path.
            AlarmRule rule = new AlarmRule("PM10", "Lisboa", 50, "7");

            Exception thrown = Record.Exception(() => rule.Condition.CompareValues(60, 50));

            // NotNull comes first because Assert.Same would also pass if the stored exception and
            // the recorded one were both null. Same then checks that the very object kept in the
            // static field is thrown.
            Assert.NotNull(ConditionMethods.ConditionNotValidException);
            Assert.Same(ConditionMethods.ConditionNotValidException, thrown);
        }
    }

    public class AlarmTests
    {
        /// <summary>
        /// The timestamp has non-zero seconds, so a round trip that dropped part of the time would
        /// fail the Date checks.
        /// </summary>
        internal static readonly DateTime When = new DateTime(2026, 12, 13, 10, 30, 15);

        internal static Alarm NewAlarm(int value)
        {
            // Only the entry value varies between calls, so the collection tests tell alarms apart
            // by ElementValue.
            return new Alarm(new AirEntry(7, "PM10", value, When, "Lisboa"), new AlarmRule("PM10", "Lisboa", 50, "GREATER_THAN"));
        }

        [Fact]
        public void RoundTripsThroughItsXmlWithBothParts()
        {
            Alarm alarm = new Alarm(NewAlarm(65).GetXMLString());

            Assert.Equal(7, alarm.AirEntry.CityElementID);
            Assert.Equal(65, alarm.AirEntry.ElementValue);
            Assert.Equal(When, alarm.AirEntry.Date);
            Assert.Equal(50, alarm.AlarmRule.ElementValue);
            Assert.Equal(Condition.GREATER_THAN, alarm.AlarmRule.Condition);
        }

        [Fact]
        public void AlarmWithoutItsRuleThrows()
        {
            // This Alarm element holds only the entry part; with the rule element missing, the
            // constructor is expected to fail with a NullReferenceException.
            string xml = "<Alarm>" + NewAlarm(65).AirEntry.GetXMLString() + "</Alarm>";

            Assert.Throws<NullReferenceException>(() => new Alarm(xml));
        }
    }

    public class AlarmsTests
    {
        [Fact]
        public void LoadsEveryAlarmOfItsOwnDocument()
        {
            Alarms alarms = new Alarms("<Alarms>" + AlarmTests.NewAlarm(65).GetXMLString() + AlarmTests.NewAlarm(80).GetXMLString() + "</Alarms>");

            Assert.Equal(2, alarms.Count);
            Assert.Equal(65, alarms[0].AirEntry.ElementValue);
            Assert.Equal(80, alarms[1].AirEntry.ElementValue);
        }

        [Fact]
        public void LoadsEveryAlarmOfADataContractList()
        {
            Alarm unplaced = new Alarm(new AirEntry(7, "PM10", 90, AlarmTests.When, null), new AlarmRule("PM10", null, 50, "GREATER_THAN"));
            // Both parts of the third alarm have a null location, which checks that the data
            // contract path reads absent values back as null instead of failing.
            Alarms alarms = new Alarms(ListXml.Write(new List<Alarm> { AlarmTests.NewAlarm(65), AlarmTests.NewAlarm(80), unplaced }), true);

            Assert.Equal(3, alarms.Count);
            Assert.Equal(80, alarms[1].AirEntry.ElementValue);
            Assert.Equal(AlarmTests.When, alarms[1].AirEntry.Date);
            Assert.Equal("Lisboa", alarms[1].AlarmRule.Location);
            Assert.Equal(Condition.GREATER_THAN, alarms[1].AlarmRule.Condition);
            Assert.Null(alarms[2].AirEntry.Location);
            Assert.Null(alarms[2].AlarmRule.Location);
        }

        [Fact]
        public void RemoveAlarmThrowsForAnAbsentAlarmAndRemovesAPresentOne()
        {
            Alarm kept = AlarmTests.NewAlarm(65);
            Alarms alarms = new Alarms();
            alarms.AddAlarm(kept);

            // A second alarm built with the same values is still reported as absent, so removal
            // does not match by field values, and the collection keeps its one alarm.
            Exception thrown = Assert.Throws<Exception>(() => alarms.RemoveAlarm(AlarmTests.NewAlarm(65)));
            Assert.Equal("This alarm does not exist!", thrown.Message);
            Assert.Single(alarms);

            alarms.RemoveAlarm(kept);
            Assert.Empty(alarms);
        }
    }
}
