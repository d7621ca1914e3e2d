using System.Drawing;
using Xunit;

namespace ZenviNia.Tests
{
    public class TextParsingTests
    {
        [Fact]
        public void RecordSplitsOnTabsAndCommasAndJoinsContinuedLines()
        {
            // With the decimal point setting, a comma separates fields too and ",\t" counts once.
            Assert.Equal(new[] { "NODE.3", "1", "0.5", "2" }, TextParsing.SplitTabDelimitedLine("NODE.3\t1,\t0.5,2  "));
            // A backslash drops the rest of its line and the tabs that start the next one.
            Assert.Equal(new[] { "A", "B" }, TextParsing.SplitTabDelimitedLine("A\t\\ comment\n\tB"));
            Assert.Empty(TextParsing.SplitTabDelimitedLine(""));
            Assert.Equal(new[] { "a", "b" }, TextParsing.SplitByDelimiter("  a,,b,", ','));
            Assert.Equal(new[] { "a\tb", "c" }, TextParsing.JoinContinuedLines(new[] { "a\\", "b", "c" }));
            Assert.Equal(new[] { "a", "b" }, TextParsing.SplitLines("a\r\nb"));
        }

        [Fact]
        public void ColourDefinitionsGiveTheirColour()
        {
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), GwaColorParser.Parse("COL_10_20_30_x").ToArgb());
            Assert.Equal(Color.Empty, GwaColorParser.Parse("randomcolour"));
            Assert.Equal(Color.Red.ToArgb(), GwaColorParser.Parse("CONST_Red").ToArgb());
            Assert.Equal(unchecked((int)0xFF102030), GwaColorParser.Parse("COL_$0xFF102030").ToArgb());
        }
    }
}
