/*
 * Checks the pure string helpers: phone digits fill the template whether or not the country code
 * is present, short numbers stop early, and GetBetween gives "" when the end marker is missing.
 */
using System;
using Obsalin.Shared;
using Xunit;

namespace Obsalin.Tests
{
    public class RuleTests
    {
        [Fact]
        public void FormatPhonePutsTheDigitsIntoTheFormat()
        {
            Assert.Equal("+34 612 345 678", StringHelper.FormatPhone("612 34 56 78", "+34 XXX XXX XXXX", "+34"));
            Assert.Equal("+34 612 345 678", StringHelper.FormatPhone("+34612345678", "+34 XXX XXX XXXX", "+34"));
            Assert.Equal("+34 612 3", StringHelper.FormatPhone("6123", "+34 XXX XXX XXXX", "+34"));
        }

        [Fact]
        public void GetBetweenNeedsBothEnds()
        {
            Assert.Equal("40.4,-3.7", StringHelper.GetBetween("a @40.4,-3.7/ b", "@", "/"));
            Assert.Equal("", StringHelper.GetBetween("a @40.4,-3.7 b", "@", "/"));
        }
    }
}
