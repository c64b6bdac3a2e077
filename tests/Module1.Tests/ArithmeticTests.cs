/*
 * Checks the module's checked arithmetic helpers. Each returns 0 and writes the sum or product
 * when it fits. When it does not fit, it returns the overflow HRESULT and leaves the output
 * untouched. The tests also cover the HRESULT_FROM_WIN32 mapping and rounding up to an alignment
 * with AlignUpInt32.
 */
using Xunit;

public unsafe class ArithmeticTests
{
    /// <summary>
    /// HRESULT_FROM_WIN32 puts Win32 code 534 (0x216) under 0x80070000, giving this value, and maps
    /// code 0 to 0.
    /// </summary>
    private const int Overflow = unchecked((int) 0x80070216);

    [Fact]
    public void CheckedArithmeticGivesTheSumsAndProductsThatFit()
    {
        Assert.Equal(Overflow, Module1.HRESULT_FROM_WIN32(534U));
        Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0U));
        uint u32;
        ulong u64;
        int i32;
        Assert.Equal(0, Module1.AddUInt32Checked(&u32, 4U, 5U));
        Assert.Equal(9U, u32);
        // 65535 × 65537 is 2^32 − 1, the largest product that still fits in 32 bits.
        Assert.Equal(0, Module1.MultiplyUInt32Checked(&u32, 65535U, 65537U));
        Assert.Equal(uint.MaxValue, u32);
        Assert.Equal(0, Module1.AddUInt64Checked(&u64, ulong.MaxValue - 5UL, 5UL));
        Assert.Equal(ulong.MaxValue, u64);
        Assert.Equal(0, Module1.MultiplyUInt64Checked(&u64, 3UL, 7UL));
        Assert.Equal(21UL, u64);
        Assert.Equal(0, Module1.AddInt32Checked(&i32, 2, 3));
        Assert.Equal(5, i32);
        // 13 rounds up to the next multiple of 8, which is 16, while 16 is already aligned and
        // stays 16.
        Assert.Equal(16, Module1.AlignUpInt32(13, 8U));
        Assert.Equal(16, Module1.AlignUpInt32(16, 8U));
    }

    [Fact]
    public void OverflowFailsAndLeavesTheResultUntouched()
    {
        uint u32 = 7U;
        ulong u64 = 7UL;
        int i32 = 7;
        Assert.Equal(Overflow, Module1.AddUInt32Checked(&u32, uint.MaxValue, 1U));
        // 65536 × 65536 is 2^32, one past the 32-bit range, so this fails and u32 keeps 7.
        Assert.Equal(Overflow, Module1.MultiplyUInt32Checked(&u32, 65536U, 65536U));
        Assert.Equal(7U, u32);
        Assert.Equal(Overflow, Module1.AddUInt64Checked(&u64, ulong.MaxValue - 5UL, 6UL));
        // 2 × 2^63 is 2^64, one past the 64-bit range.
        Assert.Equal(Overflow, Module1.MultiplyUInt64Checked(&u64, 2UL, 9223372036854775808UL));
        Assert.Equal(7UL, u64);
        Assert.Equal(Overflow, Module1.AddInt32Checked(&i32, int.MaxValue, 1));
        Assert.Equal(7, i32);
    }

    [Fact]
    public void NegativeLeftOperandAddsAndZeroLeftOperandMultipliesToZero()
    {
        int i32;
        // −1 + 5 = 4, so a negative left operand is not mistaken for overflow, and int.MinValue +
        // int.MaxValue gives −1.
        Assert.Equal(0, Module1.AddInt32Checked(&i32, -1, 5));
        Assert.Equal(4, i32);
        Assert.Equal(0, Module1.AddInt32Checked(&i32, int.MinValue, int.MaxValue));
        Assert.Equal(-1, i32);
        ulong u64 = 7UL;
        // A zero left operand gives 0 even against ulong.MaxValue.
        Assert.Equal(0, Module1.MultiplyUInt64Checked(&u64, 0UL, ulong.MaxValue));
        Assert.Equal(0UL, u64);
    }
}
