/*
 * Exercises the static game-data tables of the common library by loading each from a small XML
 * document built in memory, then checking the queries, random draws and error logs that the loaded
 * data produces. Table wraps row fragments in a root element and feeds their UTF-8 bytes to each
 * Load call. Schedule builds schedule rows, and LoadBonusTables combines loot, function and
 * schedule tables for the bonus test. The tables are shared static state that a later Load
 * replaces, so tests load the tables they query just before querying them. Tests that draw loot
 * load a schedule table first, an empty one unless the test is about bonuses, so no schedule left
 * by another test shifts the weights. Seeded Random instances keep the weighted draws repeatable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zenlebex.Framework;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.AttributeDatas;

namespace Zenlebex.Sqs.Tests
{
    public class GameDataTests
    {
        /// <summary>
        /// Wraps the given row elements in one root element and returns their UTF-8 bytes as a new
        /// stream positioned at the start. An empty string yields a table with no rows, which the
        /// tests use to clear a table.
        /// </summary>
        private static Stream Table(string rows)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes("<Root>" + rows + "</Root>"));
        }

        /// <summary>
        /// Uses the sortable "s" pattern: date and time to the second, with no offset, so a
        /// schedule's start and end lose their fractional seconds. The one-hour margins around now
        /// in the tests keep that rounding from moving a boundary across the query time.
        /// </summary>
        private static string Time(DateTime time)
        {
            return time.ToString("s");
        }

        // Loot group 7: a weapon row and an item row, both weight 0 unless a bonus runs; group 8 has
        // one plain row.
        private static void LoadBonusTables(string scheduleRows)
        {
            // Item 500 has weight 0 and comes up only through a bonus; item 600, with weight 1, is
            // what a draw returns otherwise. Function 1 carries a bonus of 1000000 and is the one
            // the bonus test's schedules point at; function 2 is never targeted.
            LootAttributeData.Load(Table(
                "<Row><LOOT_ID>7</LOOT_ID><ITEM_ID>500</ITEM_ID><ITEM_TYPE>1</ITEM_TYPE><WEIGHTS>0</WEIGHTS></Row>" +
                "<Row><LOOT_ID>7</LOOT_ID><ITEM_ID>600</ITEM_ID><ITEM_TYPE>5</ITEM_TYPE><WEIGHTS>1</WEIGHTS></Row>"));
            FunctionAttributeData.Load(Table(
                "<Row><ID>1</ID><TYPE>1</TYPE><WEIGHT_BONUS>1000000</WEIGHT_BONUS></Row>" +
                "<Row><ID>2</ID><TYPE>4</TYPE><WEIGHT_BONUS>5</WEIGHT_BONUS></Row>"));
            ScheduleDataAttributeData.Load(Table(scheduleRows));
        }

        /// <summary>
        /// Builds one schedule row whose TARGET_ID names a function row. TARGET_TYPE is fixed to
        /// the value that the bonus test queries as TargetTypes.Function, and the start and end
        /// times go through Time.
        /// </summary>
        private static string Schedule(int id, int functionID, DateTime start, DateTime end)
        {
            return "<Row><ID>" + id + "</ID><TARGET_TYPE>0</TARGET_TYPE><TARGET_ID>" + functionID + "</TARGET_ID><START_TIME>"
                + Time(start) + "</START_TIME><END_TIME>" + Time(end) + "</END_TIME></Row>";
        }

        [Fact]
        public void LoadedTablesAnswerTheirQueries()
        {
            ItemAttributeData.Load(Table(
                "<Row><ID>20000000</ID><CATEGORY>5</CATEGORY></Row>" +
                "<Row><ID>20000001</ID><CATEGORY>5</CATEGORY></Row>" +
                "<Row><ID>20000005</ID><CATEGORY>6</CATEGORY></Row>" +
                "<Row><ID>20000006</ID><CATEGORY>5</CATEGORY></Row>" +
                "<Row><ID>20000007</ID><CATEGORY>5</CATEGORY></Row>" +
                "<Row><ID>30000001</ID><CATEGORY>6</CATEGORY></Row>" +
                "<Row><ID>30000002</ID><CATEGORY>7</CATEGORY></Row>" +
                "<Row><ID>30000003</ID><CATEGORY>7</CATEGORY></Row>"));
            EquipAttributeData.Load(Table("<Row><ID>40000001</ID><CATEGORY>3</CATEGORY></Row>"));
            CharactersAttributeData.Load(Table("<Row><ID>10000001</ID></Row>"));
            LoadingAttributeData.Load(Table(
                "<Row><ID>9101</ID><TEXTURE_NAME>pic_a</TEXTURE_NAME></Row>" +
                "<Row><ID>9101</ID><TEXTURE_NAME>pic_b</TEXTURE_NAME></Row>" +
                "<Row><ID>1</ID><TEXTURE_NAME>pic_c</TEXTURE_NAME></Row>" +
                "<Row><ID>1</ID><TEXTURE_NAME>pic_d</TEXTURE_NAME></Row>"));
            FunctionAttributeData.Load(Table(""));
            ScheduleDataAttributeData.Load(Table(""));
            LootAttributeData.Load(Table(
                "<Row><LOOT_ID>3</LOOT_ID><ITEM_ID>30000001</ITEM_ID><ITEM_TYPE>6</ITEM_TYPE><MIN_COIN>2</MIN_COIN><MAX_COIN>2</MAX_COIN><WEIGHTS>10</WEIGHTS></Row>" +
                "<Row><LOOT_ID>3</LOOT_ID><ITEM_ID>30000009</ITEM_ID><ITEM_TYPE>6</ITEM_TYPE><WEIGHTS>0</WEIGHTS><CAMOUFLAGE>1</CAMOUFLAGE></Row>" +
                "<Row><LOOT_ID>3</LOOT_ID><ITEM_ID>30000008</ITEM_ID><ITEM_TYPE>6</ITEM_TYPE><WEIGHTS>0</WEIGHTS><CAMOUFLAGE>1</CAMOUFLAGE></Row>" +
                "<Row><LOOT_ID>9</LOOT_ID><ITEM_ID>30000002</ITEM_ID><ITEM_TYPE>6</ITEM_TYPE><WEIGHTS>1</WEIGHTS></Row>"));
            MarqueeAttributeData.Load(Table(
                "<Row><MARQUEE_ID>Item</MARQUEE_ID><PRIORITY>1</PRIORITY><DESCRIPTION>{0} got {2} x {1}</DESCRIPTION></Row>" +
                "<Row><MARQUEE_ID>9</MARQUEE_ID><DESCRIPTION>Down at {0}</DESCRIPTION></Row>"));

            // GetItemCategory answers for IDs from the item, equip and characters tables alike.
            // Here 40000001 exists only in the equip table and 10000001 only in the characters
            // table, and an ID found in none of them gives None.
            Assert.Equal(ItemType.Materials, ItemAttributeData.GetItemCategory(30000001));
            Assert.Equal(ItemType.Necklace, ItemAttributeData.GetItemCategory(40000001));
            Assert.Equal(ItemType.Char, ItemAttributeData.GetItemCategory(10000001));
            Assert.Equal(ItemType.None, ItemAttributeData.GetItemCategory(99));

            // Of the IDs tested, only 20000007 and 30000001 go to the item bag. 20000006 has the
            // same CATEGORY as 20000007 but does not, so the answer depends on more than the
            // category.
            Assert.True(ItemAttributeData.BeClassifiedToItemBag(20000007));
            Assert.True(ItemAttributeData.BeClassifiedToItemBag(30000001));
            Assert.False(ItemAttributeData.BeClassifiedToItemBag(20000000));
            Assert.False(ItemAttributeData.BeClassifiedToItemBag(20000001));
            Assert.False(ItemAttributeData.BeClassifiedToItemBag(20000005));
            Assert.False(ItemAttributeData.BeClassifiedToItemBag(20000006));
            Assert.False(ItemAttributeData.BeClassifiedToItemBag(30000002));
            Assert.False(ItemAttributeData.BeClassifiedToItemBag(40000001));

            // RandBuffItem returns true and writes its pick through the ref argument; the pick is
            // one of the two IDs loaded with CATEGORY 7.
            uint buffItem = 0;
            Assert.True(ItemAttributeData.RandBuffItem(ref buffItem));
            Assert.Contains(buffItem, new uint[] { 30000002, 30000003 });

            // Rows that share an ID are gathered in file order, and an ID with no rows gives null
            // rather than an empty list.
            Assert.Equal(new[] { "pic_a", "pic_b" }, LoadingAttributeData.GetPicNameList(9101));
            // An ID below the number of rows read so far is no repeat.
            Assert.Equal(new[] { "pic_c", "pic_d" }, LoadingAttributeData.GetPicNameList(1));
            Assert.Null(LoadingAttributeData.GetPicNameList(9102));

            // Only item 30000001 has a positive weight in group 3, so it is drawn whatever the
            // seed. Its MIN_COIN and MAX_COIN are both 2, which gives a quantity of exactly 2.
            Assert.True(LootAttributeData.TryRand(3, new Random(1), out LootInfoData loot, out string error), error);
            Assert.Equal(30000001u, loot.TypeID);
            Assert.Equal(ItemType.Materials, loot.Type);
            Assert.Equal(2, loot.Quantity);

            // The answer follows the CAMOUFLAGE column: the two decoy rows have it set, and the
            // drawn row does not.
            Assert.True(LootAttributeData.IsNeedCamouflageItem(30000009));
            Assert.False(LootAttributeData.IsNeedCamouflageItem(30000001));

            // 6 asked for: 5, 4, 3 or 2 entries, one or two of them decoys and the rest drawn.
            LootInfoData[] remain = LootAttributeData.GetRemainItem(3, 6);
            Assert.InRange(remain.Length, 2, 5);
            Assert.InRange(remain.Count(entry => entry.BeCamouflage), 1, 2);
            Assert.All(remain.Where(entry => !entry.BeCamouflage), entry => Assert.Equal(30000001u, entry.TypeID));
            // Asking the same group for one fewer returns no entries at all.
            Assert.Empty(LootAttributeData.GetRemainItem(3, 5));
            // A group without decoy rows: every entry is drawn.
            remain = LootAttributeData.GetRemainItem(9, 6);
            Assert.InRange(remain.Length, 2, 5);
            Assert.All(remain, entry => Assert.Equal(30000002u, entry.TypeID));

            // The arguments fill the template by position: {0} takes "Ann", {1} takes "Sword" and
            // {2} takes "3", giving "Ann got 3 x Sword". MARQUEE_ID may be an enum name, as
            // "Item", or a number, as "9".
            Assert.Equal("Ann got 3 x Sword", MarqueeAttributeData.GetMarqueeMessage(MarqueeTypes.Item, "Ann", "Sword", "3"));
            // With no arguments, the template comes back unformatted, braces included.
            Assert.Equal("Down at {0}", MarqueeAttributeData.GetMarqueeMessage(MarqueeTypes.RegularMaintenance));
        }

        [Fact]
        public void RepeatedIdsKeepTheFirstRowAndRowsWithoutIdAreDropped()
        {
            // Console.Error is swapped for a StringWriter so the duplicate-key messages can be
            // read back. It is restored in finally so that a Load that throws does not leave later
            // output going into this writer.
            TextWriter standardError = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                // Each table gets two rows with the same key, then a row without a key. The
                // assertions below expect the first row kept, the key-less row dropped and one
                // error line per table.
                EquipAttributeData.Load(Table(
                    "<Row><ID>41</ID><CATEGORY>1</CATEGORY></Row>" +
                    "<Row><ID>41</ID><CATEGORY>2</CATEGORY></Row>" +
                    "<Row><CATEGORY>4</CATEGORY></Row>"));
                CharactersAttributeData.Load(Table("<Row><ID>11</ID></Row><Row><ID>11</ID></Row><Row></Row>"));
                FunctionAttributeData.Load(Table(
                    "<Row><ID>5</ID><TYPE>2</TYPE></Row>" +
                    "<Row><ID>5</ID><TYPE>3</TYPE></Row>" +
                    "<Row><TYPE>4</TYPE></Row>"));
                ScheduleDataAttributeData.Load(Table(
                    Schedule(6, 5, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)) +
                    Schedule(6, 9, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)) +
                    "<Row><TARGET_ID>5</TARGET_ID></Row>"));
            }
            finally
            {
                Console.SetError(standardError);
            }

            // Only key 41 is left, and GetItemCategory reports Weapons from CATEGORY 1 in the
            // first row, not from the repeat's 2.
            Assert.Equal(new uint[] { 41 }, EquipAttributeData.Data.Keys);
            Assert.Equal(ItemType.Weapons, ItemAttributeData.GetItemCategory(41));
            Assert.Equal(new uint[] { 11 }, CharactersAttributeData.Data.Keys);
            // Function 5 keeps TYPE 2 from its first row, read back as Armor, and schedule 6 keeps
            // TARGET_ID 5 rather than 9.
            Assert.Equal(new[] { 5 }, FunctionAttributeData.Data.Keys);
            Assert.Equal(FunctionAttributeData.FunctionTypes.Armor, FunctionAttributeData.Data[5].Type);
            Assert.Equal(new[] { 6 }, ScheduleDataAttributeData.Data.Keys);
            Assert.Equal(5, ScheduleDataAttributeData.Data[6].TargetID);
            string logged = log.ToString();
            Assert.Contains("ERROR EquipAttributeData have the same key", logged);
            Assert.Contains("ERROR CharactersAttributeData have the same key", logged);
            Assert.Contains("ERROR FunctionAttributeData have the same key", logged);
            Assert.Contains("ERROR ScheduleDataAttributeData have the same key", logged);
        }

        [Fact]
        public void AReloadReplacesTheTable()
        {
            // A second document replaces the first table's rows instead of merging with them, for
            // the equip, function and loot tables alike.
            EquipAttributeData.Load(Table("<Row><ID>42</ID><CATEGORY>1</CATEGORY></Row>"));
            EquipAttributeData.Load(Table("<Row><ID>43</ID><CATEGORY>2</CATEGORY></Row>"));
            Assert.Equal(new uint[] { 43 }, EquipAttributeData.Data.Keys);

            FunctionAttributeData.Load(Table("<Row><ID>1</ID><TYPE>1</TYPE><WEIGHT_BONUS>3</WEIGHT_BONUS></Row>"));
            FunctionAttributeData.Load(Table("<Row><ID>2</ID><TYPE>2</TYPE><WEIGHT_BONUS>4</WEIGHT_BONUS></Row>"));
            Assert.Equal(new[] { 2 }, FunctionAttributeData.Data.Keys);
            Assert.Equal(4, FunctionAttributeData.Data[2].WeightBonus);

            ScheduleDataAttributeData.Load(Table(""));
            LootAttributeData.Load(Table("<Row><LOOT_ID>1</LOOT_ID><ITEM_ID>70</ITEM_ID><WEIGHTS>1</WEIGHTS></Row>"));
            LootAttributeData.Load(Table("<Row><LOOT_ID>2</LOOT_ID><ITEM_ID>71</ITEM_ID><WEIGHTS>1</WEIGHTS></Row>"));
            // With group 1 gone after the reload, TryRand returns false with an error naming the
            // missing weight table instead of throwing. Group 2 from the second document then
            // draws its only row.
            Assert.False(LootAttributeData.TryRand(1, new Random(1), out LootInfoData _, out string error));
            Assert.Contains("weightTable not found", error);
            Assert.True(LootAttributeData.TryRand(2, new Random(1), out LootInfoData loot, out error), error);
            Assert.Equal(71u, loot.TypeID);
        }

        [Fact]
        public void TryRandDrawsByWeightWithinTheCoinRange()
        {
            // Clearing the schedules keeps any bonus from another test out of these weights.
            ScheduleDataAttributeData.Load(Table(""));
            LootAttributeData.Load(Table(
                "<Row><LOOT_ID>4</LOOT_ID><ITEM_ID>80</ITEM_ID><MIN_COIN>3</MIN_COIN><MAX_COIN>6</MAX_COIN><WEIGHTS>3</WEIGHTS></Row>" +
                "<Row><LOOT_ID>4</LOOT_ID><ITEM_ID>81</ITEM_ID><WEIGHTS>1</WEIGHTS></Row>" +
                "<Row><LOOT_ID>4</LOOT_ID><ITEM_ID>82</ITEM_ID><WEIGHTS>0</WEIGHTS></Row>"));

            // Weights 3, 1 and 0 give item 80 a share of 3/4, so 400 draws expect about 300 of it.
            // The range of 250 to 350 allows for chance, and the fixed seed keeps the run
            // repeatable.
            Random random = new Random(7);
            Dictionary<uint, int> drawn = new Dictionary<uint, int> { { 80, 0 }, { 81, 0 }, { 82, 0 } };
            for (int i = 0; i < 400; ++i)
            {
                Assert.True(LootAttributeData.TryRand(4, random, out LootInfoData loot, out string error), error);
                drawn[loot.TypeID]++;
                // Random.Next leaves MaxCoin out; no MIN_COIN/MAX_COIN counts as 1.
                Assert.InRange(loot.Quantity, loot.TypeID == 80 ? 3 : 1, loot.TypeID == 80 ? 5 : 1);
            }
            // A row of weight 0 never comes up in 400 draws.
            Assert.Equal(0, drawn[82]);
            Assert.InRange(drawn[80], 250, 350);

            // A group keeps all its rows, also once more rows are read than its LOOT_ID.
            LootAttributeData.Load(Table(
                "<Row><LOOT_ID>1</LOOT_ID><ITEM_ID>83</ITEM_ID><WEIGHTS>0</WEIGHTS></Row>" +
                "<Row><LOOT_ID>1</LOOT_ID><ITEM_ID>84</ITEM_ID><WEIGHTS>0</WEIGHTS></Row>" +
                "<Row><LOOT_ID>1</LOOT_ID><ITEM_ID>85</ITEM_ID><WEIGHTS>1</WEIGHTS></Row>"));
            // Items 83 and 84 weigh 0, so only 85 can be drawn; getting it shows the group kept
            // its third row.
            Assert.True(LootAttributeData.TryRand(1, random, out LootInfoData last, out string lastError), lastError);
            Assert.Equal(85u, last.TypeID);
        }

        [Fact]
        public void ABonusScheduleRunningNowRaisesTheWeightsOfItsType()
        {
            // Now is taken once, so the loaded schedule and the queries measure from the same
            // instant.
            DateTime now = DateTime.Now;
            LoadBonusTables(Schedule(1, 1, now.AddHours(-1), now.AddHours(1)));

            List<ScheduleDataAttributeData> running;
            // TryGetSatisfy finds the schedules of the given target type that run at the given
            // time and whose function has a listed type. For Ring it returns false and an empty
            // list, and two hours back it returns false because the schedule has not started yet.
            Assert.True(ScheduleDataAttributeData.TryGetSatisfy(now, TargetTypes.Function,
                new[] { FunctionAttributeData.FunctionTypes.Weapon }, out running));
            Assert.Equal(1, running.Single().TargetID);
            Assert.False(ScheduleDataAttributeData.TryGetSatisfy(now, TargetTypes.Function,
                new[] { FunctionAttributeData.FunctionTypes.Ring }, out running));
            Assert.Empty(running);
            Assert.False(ScheduleDataAttributeData.TryGetSatisfy(now.AddHours(-2), TargetTypes.Function,
                new[] { FunctionAttributeData.FunctionTypes.Weapon }, out running));

            // Weapon row: 0 + 1000000 against the item row's 1.
            Random random = new Random(3);
            // The item row's odds are one in 1000001, so all twenty draws with seed 3 return the
            // weapon.
            for (int i = 0; i < 20; ++i)
            {
                Assert.True(LootAttributeData.TryRand(7, random, out LootInfoData loot, out string error), error);
                Assert.Equal(500u, loot.TypeID);
            }

            // The schedule has ended, or it points at a function that is not in the table: no bonus,
            // and the weapon row's weight 0 is never drawn.
            foreach (string rows in new[] { Schedule(1, 1, now.AddHours(-2), now.AddHours(-1)), Schedule(1, 9, now.AddHours(-1), now.AddHours(1)) })
            {
                // Each reload replaces all three tables, so the earlier running schedule is gone
                // before these draws.
                LoadBonusTables(rows);
                Assert.False(ScheduleDataAttributeData.TryGetSatisfy(DateTime.Now, TargetTypes.Function,
                    new[] { FunctionAttributeData.FunctionTypes.Weapon }, out running));
                for (int i = 0; i < 20; ++i)
                {
                    Assert.True(LootAttributeData.TryRand(7, random, out LootInfoData loot, out string error), error);
                    Assert.Equal(600u, loot.TypeID);
                }
            }
        }

        [Fact]
        public void NothingIsDrawnWhenTheWeightsAddUpToNothing()
        {
            // A table with no entries has a total weight of zero, so RandKey returns false and
            // puts a message in error instead of picking a key.
            WeightTable<int> empty = new WeightTable<int>(0);
            Assert.False(empty.RandKey(new Random(1), out int key, out string error));
            Assert.NotEmpty(error);

            ScheduleDataAttributeData.Load(Table(""));
            // A loot group whose only row weighs 0 hits the same case through TryRand, which
            // reports failure rather than returning that row.
            LootAttributeData.Load(Table("<Row><LOOT_ID>5</LOOT_ID><ITEM_ID>90</ITEM_ID><WEIGHTS>0</WEIGHTS></Row>"));
            Assert.False(LootAttributeData.TryRand(5, new Random(1), out LootInfoData _, out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void SatisfyConditionComparesByTheRuleOfItsId()
        {
            // 30 and 120 are met at or below the need.
            Assert.True(SatisfyCondiCompRule.IsSatisfyCondition(30, 3, 5));
            Assert.True(SatisfyCondiCompRule.IsSatisfyCondition(120, 5, 5));
            Assert.False(SatisfyCondiCompRule.IsSatisfyCondition(30, 6, 5));
            // Any other id is met at or above the need.
            Assert.True(SatisfyCondiCompRule.IsSatisfyCondition(1, 5, 5));
            Assert.True(SatisfyCondiCompRule.IsSatisfyCondition(1, 6, 5));
            Assert.False(SatisfyCondiCompRule.IsSatisfyCondition(1, 4, 5));
            // A count of zero is never met.
            Assert.False(SatisfyCondiCompRule.IsSatisfyCondition(1, 0, 0));
            Assert.False(SatisfyCondiCompRule.IsSatisfyCondition(30, 0, 5));
        }
    }
}
