/*
 * Checks the module's wide-string and memory helpers: overlapping moves, std::wstring range
 * replacement, allocators, the array destructor helper and shared exception_ptr counts. A wstring
 * is read as four 8-byte fields. Fields 0 and 1 hold a 16-byte inline buffer or a heap pointer,
 * field 2 the length and field 3 the capacity. A capacity below 8 means the chars sit in the
 * inline buffer.
 */
using System;
using Xunit;

public unsafe class StringMemoryTests
{
    // A wide string of up to 7 chars, held in its buffer.
    private static std.wstring Short(string text)
    {
        std.wstring value = default;
        ulong* fields = (ulong*) &value;
        fixed (char* chars = text)
            Buffer.MemoryCopy(chars, &value, 16, text.Length * 2);
        fields[2] = (ulong) text.Length;
        // Capacity 7 marks the short form, with 7 chars plus a terminator filling the 16 bytes.
        fields[3] = 7UL;
        return value;
    }

    private static string Text(std.wstring* value)
    {
        ulong* fields = (ulong*) value;
        // With capacity 8 or more, field 0 holds a pointer to the chars on the heap.
        char* chars = fields[3] < 8UL ? (char*) value : *(char**) value;
        // Every string must stay null-terminated at its length.
        Assert.Equal('\0', chars[fields[2]]);
        return new string(chars, 0, (int) fields[2]);
    }

    [Fact]
    public void MovesAllowOverlapAndSkipAZeroCount()
    {
        char* chars = stackalloc char[6];
        "abcdef".AsSpan().CopyTo(new Span<char>(chars, 6));
        // Moving 4 chars one place right must copy from the end so the overlap is not overwritten,
        // turning abcdef into aabcdf.
        Assert.True(Module1.wmemmove(chars + 1, chars, 4UL) == chars + 1);
        Assert.Equal("aabcdf", new string(chars, 0, 6));
        // Moving 3 chars from index 2 to index 0 turns aabcdf into bcdcdf.
        Module1.MoveChars(chars, chars + 2, 3UL);
        Assert.Equal("bcdcdf", new string(chars, 0, 6));
        // A zero count returns the destination without reading the null source.
        Assert.True(Module1.MoveChars(chars, null, 0UL) == chars);

        sbyte* bytes = stackalloc sbyte[4] { 1, 2, 3, 4 };
        Module1.MoveBytes(bytes + 1, bytes, 3UL);
        Assert.Equal(new sbyte[] { 1, 1, 2, 3 }, new Span<sbyte>(bytes, 4).ToArray());
        Assert.True(Module1.MoveBytes(bytes, null, 0UL) == bytes);
    }

    [Fact]
    public void ReplaceRangeGrowsPastTheBufferAndTakesFromItself()
    {
        std.wstring text = Short("abcdef");
        std.wstring inserted = Short("XYZ");
        // Replacing the 2 chars "bc" at index 1 with XYZ grows the string from 6 to 7 chars, still
        // in the inline buffer.
        Module1.ReplaceRange(&text, 1UL, 2UL, &inserted);
        Assert.Equal("aXYZdef", Text(&text));
        // Position 7 equals the length, so this appends. The 10 chars no longer fit inline, and
        // capacity becomes 10.
        Module1.ReplaceRange(&text, 7UL, 0UL, &inserted);
        Assert.Equal("aXYZdefXYZ", Text(&text));
        Assert.Equal(10UL, ((ulong*) &text)[3]);
        // Here the source is the string itself, so the old contents must be used. The 'a' at 0 is
        // replaced by all 10 old chars, giving 19.
        Module1.ReplaceRange(&text, 0UL, 1UL, &text);
        Assert.Equal("aXYZdefXYZXYZdefXYZ", Text(&text));
        // A count past the end is cut to the rest of the string, so everything from index 3 on
        // becomes XYZ.
        Module1.ReplaceRange(&text, 3UL, 100UL, &inserted);
        Assert.Equal("aXYXYZ", Text(&text));
    }

    [Fact]
    public void ReplaceRangeRefusesAPositionPastTheEnd()
    {
        std.wstring text = Short("abc");
        std.wstring inserted = Short("XYZ");
        std.wstring* target = &text;
        std.wstring* source = &inserted;
        // Position 4 is past length 3, and source offset 4 is past the inserted length 3; both
        // throw, and the text is left unchanged.
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.ReplaceRange(target, 4UL, 0UL, source));
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.ReplaceRange(target, 0UL, 0UL, source, 4UL, 1UL));
        Assert.Equal("abc", Text(target));
    }

    [Fact]
    public void AllocatorsGiveNullForNothingAndRefuseAnOverflowingSize()
    {
        char* chars = Module1.AllocateChars(null, 3UL);
        Assert.True(chars != null);
        Module1.DeallocateChars(null, chars, 3UL);
        sbyte* bytes = Module1.AllocateBytesBase(null, 5UL);
        Assert.True(bytes != null);
        Module1.DeallocateBytesBase(null, bytes, 5UL);
        // A zero count gives null. A char count above ulong.MaxValue / 2 overflows when doubled to
        // bytes, so it throws OutOfMemoryException.
        Assert.True(Module1.AllocateBytes(null, 0UL) == null);
        Assert.Throws<OutOfMemoryException>(() => Module1.AllocateChars(null, ulong.MaxValue / 2UL + 1UL));
    }

    private static int destroyed;

    private static void Destroy(void* element)
    {
        // Each destroyed element adds its value as a decimal digit, so the call order can be read
        // back as one number.
        destroyed = destroyed * 10 + *(int*) element;
    }

    [Fact]
    public void VectorDestructorRunsLastElementFirst()
    {
        int* elements = stackalloc int[3] { 1, 2, 3 };
        destroyed = 0;
        // With element size 4 and count 3, the result 321 shows the last element is destroyed
        // first.
        Module1.__ehvec_dtor(elements, 4UL, 3, &Destroy);
        Assert.Equal(321, destroyed);
    }

    [Fact]
    public void ExceptionPtrCopiesShareOneCountedException()
    {
        // The count lives in its own 8-byte block. The exception_ptr holds the object pointer at 0
        // and the count pointer at 8.
        long* count = (long*) Module1.@new(8UL);
        *count = 1L;
        std.exception_ptr original, copy;
        ((void**) &original)[0] = Module1.@new(16UL);
        ((long**) &original)[1] = count;
        // Copying shares the object and raises the count to 2; destroying the copy drops it back
        // to 1.
        Assert.True(Module1.CopyExceptionPtrValue(&copy, &original) == &copy);
        Assert.Equal(2L, *count);
        Assert.True(((void**) &copy)[0] == ((void**) &original)[0]);
        Module1.DestroyExceptionPtrValue(&copy);
        Assert.Equal(1L, *count);
        Module1.DestroyExceptionPtrValue(&original);
    }
}
