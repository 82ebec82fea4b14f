/*
 * Checks BDPOST's static string, hash and number helpers against fixed inputs with known answers.
 * The protected dec is reached through a subclass that re-exposes it.
 */
using System;
using System.Text;
using DllBDPOST;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests
{
    // Derived classes are dec's callers: it is protected.
    class Derived : BDPOST
    {
        public static string Dec(string t, string k) { return dec(t, k); }
    }

    [Fact]
    public void IsDomainNameTakesAsciiAndCjkNamesOnly()
    {
        Assert.True(BDPOST.IsDomainName("www.example.com"));
        Assert.True(BDPOST.IsDomainName("百度.中国"));
        Assert.False(BDPOST.IsDomainName("-bad.com"));
        Assert.False(BDPOST.IsDomainName("bad-.com"));
        Assert.False(BDPOST.IsDomainName("localhost"));
        Assert.False(BDPOST.IsDomainName(""));
        Assert.False(BDPOST.IsDomainName(null));
    }

    [Fact]
    public void GetRegValueJoinsMatchesAndStripsTags()
    {
        // Both tagged numbers match; the tags are stripped, and the results are joined with a bar.
        Assert.Equal("1|22", BDPOST.GetRegValue("<b>\\d+</b>", "x<b>1</b>y<b>22</b>z"));
    }

    [Fact]
    public void Md5AndRandomDigits()
    {
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", BDPOST.GetMD5("abc"));
        // The digit count comes from the argument, here 7, whatever the method's name says.
        Assert.Matches("^[0-9]{7}$", BDPOST.getFiveNum(7));
    }

    [Fact]
    public void SlicesClampToTheString()
    {
        Assert.Equal("ab", BDPOST.Left("abcdef", 2));
        Assert.Equal("abc", BDPOST.Left("abc", 5));
        Assert.Throws<ArgumentOutOfRangeException>(() => BDPOST.Left("abc", -1));
        Assert.Equal("ef", BDPOST.Right("abcdef", 2));
        Assert.Equal("abc", BDPOST.Right("abc", 5));
        // Start is a zero-based index and the length is clamped: index 2 of "abc" yields "c". A
        // start past the end yields an empty string.
        Assert.Equal("c", BDPOST.Mid("abc", 2, 5));
        Assert.Equal("", BDPOST.Mid("abc", 5, 1));
    }

    [Fact]
    public void UnEscapeDecodesHexAndKeepsTheRest()
    {
        Assert.Equal("Ab,c", BDPOST.UnEscape("%41b%2Cc"));
        Assert.Equal("", BDPOST.UnEscape(null));
    }

    [Fact]
    public void XorOfBitStringsAndOfStringsWithARepeatingKey()
    {
        // The result fits reading both as binary numbers, with the shorter one padded on the left:
        // 101 XOR 011 = 110.
        Assert.Equal("110", BDPOST.EncodeE("101", "11"));
        Assert.Equal("0110", BDPOST.Encode("1100", "1010"));
        // Each text character is XORed with the repeating key, and the decimal results are
        // concatenated. For example, 'a' (97) ^ 'k' (107) = 10, then 98 ^ 107 = 9 and 99 ^ 107 =
        // 8. The text length alone sets the output length.
        Assert.Equal("1098", BDPOST.Encode("abc", "k"));
        Assert.Equal("10", BDPOST.Encode("a", "kk"));
    }

    [Fact]
    public void BinaryToDecimal()
    {
        // ToShijin2 reads the decimal digits of an int as bits; ToShijin parses a string and
        // rejects non-binary characters.
        Assert.Equal(11, BDPOST.ToShijin2(1011));
        Assert.Equal(11, BDPOST.ToShijin("1011"));
        Assert.Throws<FormatException>(() => BDPOST.ToShijin("10a1"));
    }

    [Fact]
    public void ToErJinKeepsEveryBit()
    {
        Assert.Equal("110", BDPOST.ToErJin(6));
        Assert.Equal("1000", BDPOST.ToErJin(8));
        Assert.Equal("101", BDPOST.ToErJin(5));
        Assert.Equal("1", BDPOST.ToErJin(1));
        // Zero gives "0" rather than an empty string.
        Assert.Equal("0", BDPOST.ToErJin(0));
    }

    [Fact]
    public void DecReadsTheRuleItsCommentsGive()
    {
        // Key digits are the key's ASCII codes, then the 13-digit tail; each character is a hex
        // pair XORed with the next key digit.
        string key = "AB", tail = "1765432109876", text = "hi, there";
        string digits = "6566" + tail;
        var t = new StringBuilder();
        for (int j = 0; j < text.Length; j++)
            t.Append((text[j] ^ (digits[j % digits.Length] - '0')).ToString("x2"));
        Assert.Equal(text, Derived.Dec(t.ToString() + tail, key));
    }
}
