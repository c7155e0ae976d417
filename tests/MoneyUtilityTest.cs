/*
 * Money2Show divides by 1000 per suffix, drops the remainder and stays at Q beyond it.
 */
using Xunit;

public class MoneyUtilityTest
{
    [Theory]
    [InlineData(999L, "999")]
    [InlineData(1500L, "1K")]
    [InlineData(2345678L, "2M")]
    [InlineData(1000000000000000L, "1Q")]
    [InlineData(1000000000000000000L, "1000Q")]
    public void Money2ShowCutsOneSuffixPerThousand(long money, string shown)
    {
        Assert.Equal(shown, money.Money2Show());
    }
}
