/*
 * Checks three Functions formatters: FormatSize works in steps of 1024 with two decimals,
 * FormatSizeSmall in steps of 1000 rounded to whole units, and FormatTime in units from days down.
 */
using Xunit;

public class FunctionsTests
{
    [Theory]
    [InlineData(1023, "1,023 B")]
    [InlineData(1024, "1.00 KB")]
    [InlineData(1536 * 1024, "1.50 MB")]
    [InlineData(3.0 * 1024 * 1024 * 1024, "3.00 GB")]
    public void SizesTakeTheLargestUnitOf1024(double size, string shown)
    {
        Assert.Equal(shown, Functions.FormatSize(size));
    }

    /// <summary>
    /// 15600 is 15.6 KB, shown as 16, and 2500000 is 2.5 MB, shown as 3.
    /// </summary>
    [Theory]
    [InlineData(999, "999 B")]
    [InlineData(5000, "5 KB")]
    [InlineData(15600, "16 KB")]
    [InlineData(2500000, "3 MB")]
    public void BarSizesTakeTheLargestUnitOf1000WithoutDecimals(double size, string shown)
    {
        Assert.Equal(shown, Functions.FormatSizeSmall(size));
    }

    /// <summary>
    /// 90061000 ms is 86400000 + 3600000 + 60000 + 1000, one of each unit, while 999 ms shows as
    /// 0s.
    /// </summary>
    [Theory]
    [InlineData(999, "0s")]
    [InlineData(90500, "1m 30 s")]
    [InlineData(3605000, "1h 0m 5s")]
    [InlineData(90061000, "1d 1h 1m 1s")]
    public void TimesShowEveryUnitFromTheLargest(long ms, string shown)
    {
        Assert.Equal(shown, Functions.FormatTime(ms));
    }
}
