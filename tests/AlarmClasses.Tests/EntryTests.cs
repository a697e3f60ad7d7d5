/*
 * Round-trip tests for AirEntry, ResumeAlarm, Sensors and UserEntry through GetXMLString and their
 * string constructors, plus loading and removal tests for UserEntries. The timestamp comes from
 * AlarmTests.When. Several cases leave out optional text fields to check that they read back as
 * null. The UserEntries tests follow the same two formats as the Alarms tests: a hand-joined root
 * document, and DataContractSerializer list output selected by true.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace AlarmClasses.Tests
{
    public class AirEntryTests
    {
        [Fact]
        public void RoundTripsThroughItsXml()
        {
            AirEntry entry = new AirEntry(new AirEntry(7, "NO2", 42, AlarmTests.When, "Porto").GetXMLString());

            Assert.Equal(7, entry.CityElementID);
            Assert.Equal("NO2", entry.Element);
            Assert.Equal(42, entry.ElementValue);
            Assert.Equal(AlarmTests.When, entry.Date);
            Assert.Equal("Porto", entry.Location);
        }
    }

    public class ResumeAlarmTests
    {
        [Fact]
        public void RoundTripsThroughItsXml()
        {
            // The constructor takes min, avg and max first, then element, date and location, as
            // the asserts below show in the same order.
            ResumeAlarm resume = new ResumeAlarm(new ResumeAlarm(10, 25, 60, "O3", AlarmTests.When, "Faro").GetXMLString());

            Assert.Equal(10, resume.Min);
            Assert.Equal(25, resume.Avg);
            Assert.Equal(60, resume.Max);
            Assert.Equal("O3", resume.Element);
            Assert.Equal(AlarmTests.When, resume.Date);
            Assert.Equal("Faro", resume.Location);
        }

        [Fact]
        public void SummaryWithoutLocationReadsBackNull()
        {
            // A summary written without a location must come back with Location null.
            Assert.Null(new ResumeAlarm(new ResumeAlarm(10, 25, 60, "O3", AlarmTests.When, null).GetXMLString()).Location);
        }
    }

    public class SensorsTests
    {
        [Fact]
        public void RoundTripsThroughItsXml()
        {
            Sensors sensor = new Sensors(new Sensors(3, "Braga").GetXMLString());

            Assert.Equal(3, sensor.CityElementID);
            Assert.Equal("Braga", sensor.Location);
        }

        [Fact]
        public void SensorWithoutLocationReadsBackNull()
        {
            // This is hand-written XML with no Location element at all, so the reader is expected
            // to tolerate the missing element and leave the property null.
            Assert.Null(new Sensors("<Sensors><CityElementID>3</CityElementID></Sensors>").Location);
        }
    }

    public class UserEntryTests
    {
        /// <summary>
        /// Event, city and date are fixed, and only the user id and temperature vary between the
        /// entries built here.
        /// </summary>
        internal static UserEntry NewEntry(int userId, double temperature)
        {
            return new UserEntry(userId, "Smoke", temperature, "Coimbra", AlarmTests.When);
        }

        [Fact]
        public void RoundTripsThroughItsXml()
        {
            // A fractional temperature of 12.5 is used here because the type's own XML format
            // round-trips it.
            UserEntry entry = new UserEntry(NewEntry(4, 12.5).GetXMLString());

            Assert.Equal(4, entry.UserId);
            Assert.Equal("Smoke", entry.Event);
            Assert.Equal(12.5, entry.Temperature);
            Assert.Equal("Coimbra", entry.City);
            Assert.Equal(AlarmTests.When, entry.Date);
        }

        [Fact]
        public void EntryWithoutEventOrCityReadsBackNull()
        {
            // Event and City are both null while Temperature is still set, which checks that
            // missing text fields do not disturb the numeric field next to them.
            UserEntry entry = new UserEntry(new UserEntry(4, null, 12.5, null, AlarmTests.When).GetXMLString());

            Assert.Null(entry.Event);
            Assert.Null(entry.City);
            Assert.Equal(12.5, entry.Temperature);
        }
    }

    public class UserEntriesTests
    {
        [Fact]
        public void LoadsEveryEntryOfItsOwnDocument()
        {
            // The document is just each entry's own XML placed inside a UserEntries root.
            UserEntries entries = new UserEntries("<UserEntries>" + UserEntryTests.NewEntry(4, 12.5).GetXMLString() + UserEntryTests.NewEntry(5, 20).GetXMLString() + "</UserEntries>");

            Assert.Equal(2, entries.Count);
            Assert.Equal(4, entries[0].UserId);
            Assert.Equal(5, entries[1].UserId);
        }

        [Fact]
        public void LoadsEveryEntryOfADataContractList()
        {
            // Whole degrees, since the list writes Temperature invariantly and the reader parses it
            // with the current culture.
            UserEntries entries = new UserEntries(ListXml.Write(new List<UserEntry> { UserEntryTests.NewEntry(4, 18), new UserEntry(5, "Smoke", 20, null, AlarmTests.When) }), true);

            Assert.Equal(2, entries.Count);
            Assert.Equal(5, entries[1].UserId);
            Assert.Equal(20, entries[1].Temperature);
            Assert.Equal(AlarmTests.When, entries[1].Date);
            // The second entry was built with a null city, which must survive the list format as
            // null.
            Assert.Null(entries[1].City);
        }

        [Fact]
        public void RemoveUserEntryThrowsForAnAbsentEntry()
        {
            UserEntries entries = new UserEntries();
            entries.AddUserEntry(UserEntryTests.NewEntry(4, 18));

            // An entry built with the same values is reported as absent, just as with RemoveAlarm;
            // only the message text differs.
            Exception thrown = Assert.Throws<Exception>(() => entries.RemoveUserEntry(UserEntryTests.NewEntry(4, 18)));
            Assert.Equal("This UserEntry does not exist!", thrown.Message);
        }
    }
}
