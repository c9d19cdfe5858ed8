/*
 * Checks four string extension methods on literal inputs: removing dots, colons and slashes for a
 * hash key, filling numbered placeholders, expanding k and m suffixes, and finding tags by exact
 * name.
 */
using Xunit;

public class StringHelperTests
{
    [Fact]
    public void GetHashStripsDotsColonsAndSlashes()
    {
        Assert.Equal("httpsgamecomlevel2", "https://game.com/level2".GetHash());
    }

    [Fact]
    public void SafeFormatFillsNumberedPlaces()
    {
        // Placeholder {0} is used twice and both copies take the first argument.
        Assert.Equal("3 of 5 cars, 3 left", "{0} of {1} cars, {0} left".SafeFormat(3, "5"));
    }

    [Fact]
    public void ConvertToNumberStringExpandsSuffixes()
    {
        Assert.Equal("2500", "2.5k".ConvertToNumberString());
        Assert.Equal("7500000", "7.5m".ConvertToNumberString());
        Assert.Equal("abc", "abc".ConvertToNumberString());
    }

    [Fact]
    public void HasHtmlTagFindsOpeningValuedAndClosingTags()
    {
        Assert.True("<b>win".HasHTMLTag("b"));
        Assert.True("<color=red>x".HasHTMLTag("color"));
        Assert.True("x</b>".HasHTMLTag("b"));
        // A tag whose name only starts with the requested name does not match.
        Assert.False("<bold>x".HasHTMLTag("b"));
    }
}
