/*
 * Checks the static CommonUtility helpers one behaviour at a time: hashing to uppercase hex,
 * parsing the text forms of Vector3 and Color, splitting and joining arrays, stripping line
 * breaks, comparing arrays, converting between enum and number arrays, and reading location
 * details from a caught exception.
 */
using System;
using UnityEngine;
using Xunit;
using Zenlebex.Sqs.Common;

namespace Zenlebex.Sqs.Tests
{
    public class CommonUtilityTests
    {
        [Fact]
        public void HashesParsesAndComparesAsTheGameDoes()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", CommonUtility.GetMD5("abc"));
            Assert.Equal(new Vector3(1.5f, -2f, 3f), CommonUtility.ParseStringToVector3("(1.5, -2.0, 3.0)"));
            Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 1f), CommonUtility.ParseStringToColor("RGBA(0.1, 0.2, 0.3, 1.0)"));
            Assert.Equal(new[] { 1, 2, 3 }, CommonUtility.StringToArray<int>("1|2|3", "|"));
            Assert.Equal("1,2,3", CommonUtility.GetArrayString(new[] { 1, 2, 3 }));
            // Trim drops every carriage return and line feed, including the pair between the
            // letters, not only those at the ends.
            Assert.Equal("ab", CommonUtility.Trim("a\r\nb\n"));
            Assert.True(CommonUtility.ArrayEqual(new[] { 1, 2 }, new[] { 1, 2 }));

            // Each enum value becomes its underlying number, so Weapons gives 1 and Egg gives 8,
            // and the reverse call rebuilds the same enum values from those numbers.
            CommonUtility.EnumArrToTArr(new[] { ItemType.Weapons, ItemType.Egg }, out int[] numbers);
            Assert.Equal(new[] { 1, 8 }, numbers);
            CommonUtility.TArrToEnumArr(numbers, out ItemType[] types);
            Assert.Equal(new[] { ItemType.Weapons, ItemType.Egg }, types);
        }

        [Fact]
        public void EdgeCasesOfTheArrayHelpers()
        {
            // An empty source gives one default element, or none when empty entries are removed.
            Assert.Equal(new[] { 0 }, CommonUtility.StringToArray<int>("", ","));
            Assert.Empty(CommonUtility.StringToArray<int>("", ",", StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("", CommonUtility.GetArrayString(new int[0]));
            // Comparison is element by element in order, so the same values in another order
            // differ, and a length mismatch fails even when every shared position matches.
            Assert.False(CommonUtility.ArrayEqual(new[] { 1, 2 }, new[] { 2, 1 }));
            Assert.False(CommonUtility.ArrayEqual(new[] { 1 }, new[] { 1, 1 }));

            // A null source yields a null result rather than an exception, while a plain int type
            // on the enum side throws ArgumentException in either direction.
            CommonUtility.EnumArrToTArr<ItemType, int>(null, out int[] none);
            Assert.Null(none);
            Assert.Throws<ArgumentException>(() => CommonUtility.EnumArrToTArr(new[] { 1 }, out int[] _));
            Assert.Throws<ArgumentException>(() => CommonUtility.TArrToEnumArr(new[] { 1 }, out int[] _));
        }

        [Fact]
        public void ExceptionHelperPointsAtTheThrowingLine()
        {
            Exception caught = null;
            try
            {
                throw new InvalidOperationException("here");
            }
            catch (Exception e)
            {
                caught = e;
            }

            // The detail text must name both the line the exception came from and this source
            // file.
            Assert.True(caught.LineNumber() > 0);
            Assert.Contains("Line Number: " + caught.LineNumber(), caught.ExceptDetail());
            Assert.Contains("CommonUtilityTests.cs", caught.ExceptDetail());
        }
    }
}
