/*
 * Exercises the binary wire formats in Common. The server and client registration callbacks of
 * CustomSerializeUtil are captured into dictionaries keyed by type code. Each registered type is
 * then round-tripped with a reflection-built sample value and compared field by field. The server
 * and client registrations must also produce identical bytes and read each other's output. The
 * remaining tests cover the count-prefixed stream helpers, negative counts, rejected byte arrays,
 * truncated strings, short or null buffers, null strings and repeated book keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Tests
{
    public class WireTypeTests
    {
        /// <summary>A value of the type with every field set, differently per field.</summary>
        private static object Sample(Type type, int seed)
        {
            // The seed makes sibling values differ, so a field swap in a serializer shows up as a
            // mismatch.
            if (type == typeof(string)) return "s" + seed;
            if (type == typeof(bool)) return true;
            if (type == typeof(DateTime)) return new DateTime(2020, 1, 1).AddMinutes(seed);
            if (type == typeof(TimeSpan)) return TimeSpan.FromSeconds(seed);
            if (type == typeof(Guid)) return new Guid(seed, 2, 3, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            if (type == typeof(CustomDateTime)) return new CustomDateTime(seed * 1000L);
            if (type == typeof(CharBookInfoTable)) return new CharBookInfoTable { { 7, true }, { 9, false } };
            // Enums get the underlying value 1 rather than the seed.
            if (type.IsEnum) return Enum.ToObject(type, 1);
            // Primitives take the seed converted to their type, so each numeric field carries its
            // own number.
            if (type.IsPrimitive) return Convert.ChangeType(seed, type);
            if (type.IsArray)
            {
                // Arrays always have two elements, seeded seed+1 and seed+2; for seed 5 they get 6
                // and 7.
                Array array = Array.CreateInstance(type.GetElementType(), 2);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Sample(type.GetElementType(), seed + i + 1), i);
                return array;
            }
            // Other types are created with their default constructor. Each public instance field
            // is filled recursively with the next seed. For MissionData with seed 1, the fields
            // get 2, 3 and so on in the order reflection returns them.
            object value = Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(value, Sample(field.FieldType, ++seed));
            return value;
        }

        /// <summary>Fields that stay on the sending side: they are not on the wire.</summary>
        private static readonly HashSet<string> LocalOnlyFields = new HashSet<string> { "LootInfoData.AttrID", "LootInfoData.BeCamouflage" };

        /// <summary>
        /// Arrays are compared element by element. Structs from Zenlebex.Sqs.Common are compared
        /// field by field, skipping the fields in LocalOnlyFields. Everything else goes to
        /// Assert.Equal, which the structs could not pass while they carry fields that are not
        /// sent.
        /// </summary>
        private static void AssertSameValue(object expected, object actual)
        {
            Type type = expected.GetType();
            if (expected is Array array)
            {
                Array other = (Array)actual;
                Assert.Equal(array.Length, other.Length);
                for (int i = 0; i < array.Length; i++)
                    AssertSameValue(array.GetValue(i), other.GetValue(i));
            }
            else if (type.Namespace == "Zenlebex.Sqs.Common" && type.IsValueType && !type.IsEnum)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (!LocalOnlyFields.Contains(type.Name + "." + field.Name))
                        AssertSameValue(field.GetValue(expected), field.GetValue(actual));
            }
            else
            {
                Assert.Equal(expected, actual);
            }
        }

        [Fact]
        public void EveryRegisteredTypeComesBackEqualThroughServerAndClientRegistrations()
        {
            // These dictionaries receive every registration the utility makes. Dictionary.Add
            // throws on a repeated code, so a duplicate type code would fail the test.
            var server = new Dictionary<byte, (Type type, Func<object, byte[]> serialize, Func<byte[], object> deserialize)>();
            var client = new Dictionary<byte, (Type type, SerializeMethod serialize, DeserializeMethod deserialize)>();
            CustomSerializeUtil.Instance.RegisterSerializeDataServer((type, code, serialize, deserialize) =>
            {
                server.Add(code, (type, serialize, deserialize));
                return true;
            });
            CustomSerializeUtil.Instance.RegisterSerializeDataClient((type, code, serialize, deserialize) =>
            {
                client.Add(code, (type, serialize, deserialize));
                return true;
            });

            // There are 31 codes with 31 distinct types, and codes 10 and 31 are pinned to
            // specific types.
            Assert.Equal(31, server.Count);
            Assert.Equal(31, server.Values.Select(entry => entry.type).Distinct().Count());
            Assert.Equal(typeof(ushort), server[31].type);
            Assert.Equal(typeof(CharInfoData), server[10].type);
            foreach (KeyValuePair<byte, (Type type, Func<object, byte[]> serialize, Func<byte[], object> deserialize)> entry in server)
            {
                // The type code doubles as the sample seed, so each type gets different values.
                object value = Sample(entry.Value.type, entry.Key);
                byte[] bytes = entry.Value.serialize(value);
                AssertSameValue(value, entry.Value.deserialize(bytes));
                Assert.Equal(entry.Value.type, client[entry.Key].type);
                // The client must write the server's exact bytes and read the server's output,
                // which keeps both ends on one format.
                Assert.Equal(bytes, client[entry.Key].serialize(value));
                AssertSameValue(value, client[entry.Key].deserialize(bytes));
            }
        }

        [Fact]
        public void LengthPrefixedValuesAndArrays()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var mission = (MissionData)Sample(typeof(MissionData), 1);
            CustomSerializer<MissionData>.Write(ref writer, mission);
            // A null array is written as a count prefix alone and is read back below as an empty
            // array, not null.
            CustomSerializer<MissionConditionData>.WriteArray(ref writer, null);
            SerialPrimaryTypeArr<int>.Write(ref writer, new[] { 3, -4, 5 });
            SerialPrimaryTypeArr<ulong>.Write(ref writer, null);
            SerialString.Write(ref writer, "abc");

            // The +4 is the null ulong array, which is just its four-byte count.
            Assert.Equal(CustomSerializer<MissionData>.Size(mission) + CustomSerializer<MissionConditionData>.SizeArray(null)
                + SerialPrimaryTypeArr<int>.GetBytesSize(new int[3]) + 4 + SerialString.GetByteCount("abc"), stream.Length);
            // The 16 bytes are a four-byte count plus three four-byte ints.
            Assert.Equal(16, SerialPrimaryTypeArr<int>.GetBytesSize(new int[3]));
            // The 10 bytes are a four-byte length plus "abc" as UTF-16, three characters at two
            // bytes each.
            Assert.Equal(10, SerialString.GetByteCount("abc"));

            var reader = new BinaryReader(new MemoryStream(stream.ToArray()));
            AssertSameValue(mission, CustomSerializer<MissionData>.Read(ref reader));
            Assert.Empty(CustomSerializer<MissionConditionData>.ReadArray(ref reader));
            Assert.Equal(new[] { 3, -4, 5 }, SerialPrimaryTypeArr<int>.Read(ref reader));
            Assert.Empty(SerialPrimaryTypeArr<ulong>.Read(ref reader));
            Assert.Equal("abc", SerialString.Read(ref reader));
        }

        [Fact]
        public void NegativeCountsNonNumbersAndTruncatedStreams()
        {
            // A count prefix of -1 makes both array readers throw InvalidDataException.
            byte[] negative = BitConverter.GetBytes(-1);
            var reader = new BinaryReader(new MemoryStream(negative));
            Assert.Throws<InvalidDataException>(() => CustomSerializer<MissionConditionData>.ReadArray(ref reader));
            reader = new BinaryReader(new MemoryStream(negative));
            Assert.Throws<InvalidDataException>(() => SerialPrimaryTypeArr<int>.Read(ref reader));

            var writer = new BinaryWriter(new MemoryStream());
            // Assert.Throws matches the exact type, so byte arrays are rejected by
            // SerialPrimaryTypeArr with a plain Exception.
            Assert.Throws<Exception>(() => SerialPrimaryTypeArr<byte>.Write(ref writer, new byte[] { 1 }));

            // A prefix larger than what is left reads only what is there.
            var truncated = new MemoryStream();
            var truncatedWriter = new BinaryWriter(truncated);
            truncatedWriter.Write(100);
            // Only the four UTF-16 bytes of "ab" follow the prefix of 100.
            truncatedWriter.Write(System.Text.Encoding.Unicode.GetBytes("ab"));
            reader = new BinaryReader(new MemoryStream(truncated.ToArray()));
            Assert.Equal("ab", SerialString.Read(ref reader));
        }

        [Fact]
        public void ShortOrNullBuffersGiveZeroValues()
        {
            // The buffers are zero-filled, so these asserts show that null and these lengths are
            // accepted without throwing and decode to zero values.
            Assert.Equal(Vector2.zero, CustomTypeSerializer.DeserializeVector2(null));
            Assert.Equal(Vector3.zero, CustomTypeSerializer.DeserializeVector3(new byte[11]));
            Assert.Equal(Vector4.zero, CustomTypeSerializer.DeserializeVector4(new byte[15]));
            Assert.Equal(Guid.Empty, CustomTypeSerializer.DeserializeGuid(new byte[17]));
            Assert.Equal(default(DateTime), CustomTypeSerializer.DeserializeDateTime(new byte[4]));
            Assert.Equal(TimeSpan.Zero, CustomTypeSerializer.DeserializeTimeSpan(null));
            Assert.Equal(0ul, CustomTypeSerializer.DeserializeUlong(new byte[9]));
            Assert.Equal(0u, CustomTypeSerializer.DeserializeUint(new byte[2]));
            Assert.Equal((ushort)0, CustomTypeSerializer.DeserializeUshort(new byte[1]));

            // The vectors read only their leading bytes; Vector4 goes w first on the wire.
            byte[] bytes = CustomTypeSerializer.SerializeVector4(new Vector4 { x = 1, y = 2, z = 3, w = 4 });
            Assert.Equal(4f, BitConverter.ToSingle(bytes, 0));
            // Dropping w's four bytes leaves x, y and z first. Eight padding bytes are appended,
            // and DeserializeVector3 reads only the leading twelve.
            Assert.Equal(new Vector3(1, 2, 3), CustomTypeSerializer.DeserializeVector3(bytes.Skip(4).Concat(new byte[8]).ToArray()));
            var local = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Local);
            // The DateTimeKind survives the round trip as well as the ticks.
            Assert.Equal(DateTimeKind.Local, ((DateTime)CustomTypeSerializer.DeserializeDateTime(CustomTypeSerializer.SerializeDateTime(local))).Kind);
        }

        [Fact]
        public void NullStringsAreWrittenAsEmptyAndRepeatedBookKeysKeepTheLast()
        {
            var billing = new BillingData { TransID = 5, OrderID = null, ProductID = "p" };
            var member = new MemberInfoData { MemberID = 1, NickName = null, DepositValue = 9 };

            // A null string is written as empty, so it comes back as "" and the fields after it
            // are still read in place.
            var billingBack = (BillingData)CustomSerializer<BillingData>.Deserialize(CustomSerializer<BillingData>.Serialize(billing));
            var memberBack = (MemberInfoData)CustomSerializer<MemberInfoData>.Deserialize(CustomSerializer<MemberInfoData>.Serialize(member));
            Assert.Equal("", billingBack.OrderID);
            Assert.Equal("p", billingBack.ProductID);
            Assert.Equal("", memberBack.NickName);
            Assert.Equal(9ul, memberBack.DepositValue);

            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // The table is a short count followed by uint key and bool value pairs. Key 3 appears
            // twice, and the later false wins while the count stays at one entry.
            writer.Write((short)2);
            writer.Write(3u);
            writer.Write(true);
            writer.Write(3u);
            writer.Write(false);
            var table = (CharBookInfoTable)CharBookInfoTable.Deserialize(stream.ToArray());
            Assert.Single(table);
            Assert.False(table[3]);
            // An empty table is just its two-byte count.
            Assert.Equal(2, CharBookInfoTable.Serialize(new CharBookInfoTable()).Length);
        }
    }
}
