/*
 * Checks the CSV table reader that the game's data tables inherit. Real tables are read back
 * against their files, and every direct subclass is loaded through its static Instance. A small
 * subclass fed inline text shows the parsing rules: rows end with CRLF, the header row is not
 * counted, and the first column is the trimmed row key. An absent row, or the key column itself,
 * reads as empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTests : GameTest
    {
        /// <summary>
        /// Exposes the protected loader and lookup so inline text can be parsed.
        /// </summary>
        class Table : NewIData
        {
            public Table(string content)
            {
                InitDataContent(content);
            }

            public string Get(string name, string id)
            {
                return GetProperty(name, id);
            }
        }

        [Fact]
        public void ReaderGivesItsRowsAsTheGameReadsThem()
        {
            // After the CRLF split, index 1 is the first row below the header; its third cell
            // holds the words, separated by semicolons.
            string[] row = File.ReadAllText(Path.Combine(Application.dataPath, "Resources/NewData/BuildingData.csv")).Split("\r\n")[1].Split(',');
            Building building = BuildingData.Instance.GetBuilding(1);
            Assert.Equal(row[1], building.name);
            Assert.Equal(row[2].Split(';'), building.words);
            Assert.Equal(12, BuildingData.Instance.GetDataRow());
        }

        [Fact]
        public void EveryTableLoads()
        {
            foreach (Type t in typeof(NewIData).Assembly.GetTypes())
            {
                // Only direct subclasses are checked, each found by reflection and read through
                // its Instance.
                if (t.BaseType != typeof(NewIData))
                    continue;
                var data = (NewIData)t.GetProperty("Instance").GetValue(null);
                Assert.True(data.GetDataRow() > 0, t.Name);
            }
        }

        [Fact]
        public void AbsentIdGivesEmptyAndItsIntGetterThrows()
        {
            Assert.Equal("", BuildingData.Instance.GetBuilding(99).name);
            // An absent id reads as empty, and parsing that empty value as an int throws.
            Assert.Throws<FormatException>(() => CharacterData.Instance.GetResurrectionNum(1099));
        }

        [Fact]
        public void CrLfLinesFirstColumnKeyAndBlankLastLine()
        {
            // The row key " 2 " is found by "2", so keys are trimmed, and the trailing CRLF adds
            // no row.
            var table = new Table("Id,Name,Price\r\n1,Sword,10\r\n 2 ,Shield,20\r\n");
            Assert.Equal(2, table.GetDataRow());
            Assert.Equal("Sword", table.Get("Name", "1"));
            Assert.Equal("20", table.Get("Price", "2"));
            Assert.Equal("", table.Get("Id", "1"));
            Assert.Equal("", table.Get("Name", "3"));
        }

        [Fact]
        public void ABlankLineBetweenRowsIsSkippedAndTheLastRowKept()
        {
            var table = new Table("Id,Name\r\n1,Sword\r\n\r\n2,Shield");
            Assert.Equal((2, "Shield"), (table.GetDataRow(), table.Get("Name", "2")));
        }
    }
}
