/*
 * Checks the three StatsLib lookups that turn a user-agent string into a browser, OS or
 * search-engine id. The theories pin particular agents to ids. The fact walks each Hashtable and
 * checks that every non-empty footprint, upper-cased and wrapped in other text, maps back to its
 * own key, and that text with no footprint gets the fallback entry, whose name is "Other".
 */
using System.Collections;
using StatsLib;
using Xunit;

public class StatsLibTests
{
    [Theory]
    [InlineData("Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1)", 2)]
    [InlineData("Mozilla/5.0+(Windows;+U;+Windows+NT+5.1)+Gecko/20060508+Firefox/1.5.0.4", 3)]
    [InlineData("Mozilla/5.0+(Macintosh;+PPC+Mac+OS+X)+Firefox/2.0+Safari/419", 3)]
    [InlineData("Mozilla/4.0+(compatible;+MSIE+;Mac_PowerPC)+msie+;mac_ppc", 8)]
    [InlineData("Opera/9.00+(Windows+NT+5.1;+U;+en)", 9)]
    [InlineData("Mozilla/4.0 (compatible; MSIE 6.0)", 6)]
    public void BrowserIdIsTheFirstFootprintFoundElseOther(string agent, int id)
    {
        Assert.Equal(id, Browsers.getBrowserId(agent));
    }

    [Theory]
    [InlineData("Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1)", 1)]
    [InlineData("Mozilla/5.0+(Macintosh;+U;+PPC+Mac+OS+X;+en)", 3)]
    [InlineData("Mozilla/5.0+(X11;+U;+Linux+i686)", 4)]
    [InlineData("Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.2)", 9)]
    [InlineData("Mozilla/4.0 (Windows NT 5.1)", 5)]
    public void OSIdIsTheFirstFootprintFoundElseOther(string agent, int id)
    {
        Assert.Equal(id, OSS.getOSId(agent));
    }

    [Theory]
    [InlineData("Googlebot/2.1+(+http://www.google.com/bot.html)", 1)]
    [InlineData("Mozilla/5.0+(compatible;+Yahoo!+Slurp)", 2)]
    [InlineData("msnbot/1.0+(+http://search.msn.com/msnbot.htm)", 6)]
    [InlineData("Mozilla/2.0+(compatible;+Ask+Jeeves/Teoma)", 9)]
    [InlineData("Mozilla/5.0+(Windows+NT+5.1)", 5)]
    public void SearchEngineIdIsTheFirstFootprintFoundElseOther(string agent, int id)
    {
        Assert.Equal(id, SearchEngines.getSEId(agent));
    }

    [Fact]
    public void EveryIdAFootprintGivesNamesAnEntryWithThatFootprint()
    {
        // The last argument is each table's fallback key: 6, 5 and 5, the same ids the theories'
        // unmatched agents get.
        AssertFootprintsMapToTheirKeys(Browsers.List, a => Browsers.getBrowserId(a), 6);
        AssertFootprintsMapToTheirKeys(OSS.List, a => OSS.getOSId(a), 5);
        AssertFootprintsMapToTheirKeys(SearchEngines.List, a => SearchEngines.getSEId(a), 5);
    }

    /// <summary>
    /// Entries are read by reflection through their FootPrint and Name properties, since their type
    /// is not named here.
    /// </summary>
    static void AssertFootprintsMapToTheirKeys(Hashtable list, System.Func<string, int> getId, int fallback)
    {
        Assert.Equal("Other", Name(list[fallback]));
        Assert.Equal(fallback, getId("no footprint here"));
        foreach (DictionaryEntry e in list)
        {
            string footprint = (string)e.Value.GetType().GetProperty("FootPrint").GetValue(e.Value);
            // Empty footprints are skipped. The "x" padding and ToUpper make each check a
            // case-insensitive substring search.
            if (footprint.Length > 0)
                Assert.Equal((int)e.Key, getId("x" + footprint.ToUpper() + "x"));
        }
    }

    static string Name(object entry)
    {
        return (string)entry.GetType().GetProperty("Name").GetValue(entry);
    }
}
