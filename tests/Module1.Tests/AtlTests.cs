/*
 * Exercises the module's ATL wrappers by writing and reading their fields directly by offset. The
 * areas covered are BSTR and VARIANT copies, handle moves, time and date conversions, critical
 * sections, bounded char copies and the ATL module flags. The offsets used, such as the VARIANT
 * type at 0 and value at 8 or the handle in the first 8 bytes, must match what the module reads.
 */
using System;
using System.Text;
using ATL;
using Xunit;

public unsafe class AtlTests
{
    [Fact]
    public void BstrAndVariantCopiesAreDeep()
    {
        // The embedded null means the BSTR's length comes from its byte count, not a terminator. A
        // copy that matches all 6 bytes therefore did not stop at the null.
        byte[] bytes = Encoding.Unicode.GetBytes("a\0b");
        char* bstr;
        fixed (byte* source = bytes)
            bstr = Module1.SysAllocStringByteLen((sbyte*) source, (uint) bytes.Length);
        CComBSTR held;
        *(char**) &held = bstr;
        char* copy = Module1.AllocateComBstrCopy(&held);
        Assert.True(copy != bstr);
        Assert.Equal((uint) bytes.Length, Module1.SysStringByteLen(copy));
        Assert.Equal(bytes, new ReadOnlySpan<byte>(copy, bytes.Length).ToArray());
        *(char**) &held = null;
        Assert.True(Module1.IsComBstrEmpty(&held));
        // A null BSTR counts as empty, and copying it gives null.
        Assert.True(Module1.AllocateComBstrCopy(&held) == null);

        tagVARIANT variant = default;
        *(ushort*) &variant = 8;
        *(char**) ((byte*) &variant + 8) = bstr;
        CComVariant target = default;
        Assert.Equal(0, Module1.CopyComVariant(&target, &variant));
        char* copied = *(char**) ((byte*) &target + 8);
        Assert.Equal((ushort) 8, *(ushort*) &target);
        Assert.True(copied != bstr);
        Assert.Equal(bytes, new ReadOnlySpan<byte>(copied, bytes.Length).ToArray());
    }

    [Fact]
    public void HandleMovesAttachAndRelease()
    {
        CHandle source, target;
        // Attach stores the raw value 42. Move hands it to the target and zeroes the source.
        // Release returns it and zeroes the target, so only one holder has the value at a time.
        Module1.AttachHandle(&source, (void*) 42);
        Module1.MoveHandle(&target, &source);
        Assert.Equal(0L, *(long*) &source);
        Assert.True(Module1.ReleaseHandle(&target) == (void*) 42);
        Assert.Equal(0L, *(long*) &target);
    }

    [Fact]
    public void TimesAndDates()
    {
        CTime time;
        // 86400 seconds is one day; GetCTimeValue gives the same count back.
        Module1.SetCTime(&time, 86400L);
        Assert.Equal(86400L, Module1.GetCTimeValue(&time));
        CFileTimeSpan span, copy;
        *(long*) &span = 123L;
        Module1.CopyFileTimeSpan(&copy, &span);
        Assert.Equal(123L, *(long*) &copy);

        _SYSTEMTIME systemTime = new _SYSTEMTIME { wYear = 2026, wMonth = 12, wDay = 13, wHour = 12 };
        COleDateTime date;
        // A valid date returns 1 and stores the OLE automation day number, which must equal
        // ToOADate for the same date and time.
        Assert.Equal(1, Module1.SetOleDateTimeFromSystemTime(&date, &systemTime));
        Assert.Equal(new DateTime(2026, 12, 13, 12, 0, 0).ToOADate(), Module1.GetOleDateTimeValue(&date));

        long now = (long) (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
        tm local;
        // The tm is read as ints from tm_sec: field 0 is seconds, 3 the day, 4 the month counted
        // from 0, and 5 the years since 1900.
        Assert.Equal(0, Module1.LocalTime(&local, &now));
        DateTime expected = DateTimeOffset.FromUnixTimeSeconds(now).LocalDateTime;
        int* fields = (int*) &local;
        Assert.Equal(expected.Second, fields[0]);
        Assert.Equal(expected.Day, fields[3]);
        Assert.Equal(expected.Month - 1, fields[4]);
        Assert.Equal(expected.Year - 1900, fields[5]);
    }

    [Fact]
    public void TimeThatIsNoDateIsRefused()
    {
        COleDateTime date;
        *(double*) &date = 5.0;
        _SYSTEMTIME february30 = new _SYSTEMTIME { wYear = 2026, wMonth = 2, wDay = 30 };
        _SYSTEMTIME month13 = new _SYSTEMTIME { wYear = 2026, wMonth = 13, wDay = 1 };
        // February 30 and month 13 are both refused with 0, and the stored value 5.0 stays as it
        // was.
        Assert.Equal(0, Module1.SetOleDateTimeFromSystemTime(&date, &february30));
        Assert.Equal(0, Module1.SetOleDateTimeFromSystemTime(&date, &month13));
        Assert.Equal(5.0, Module1.GetOleDateTimeValue(&date));
        // Null arguments give the nonzero code 22 rather than 0.
        Assert.Equal(22, Module1.LocalTime(null, null));
    }

    [Fact]
    public void CriticalSectionIsSetUpEnteredAndDeleted()
    {
        CComCriticalSection section = default;
        // The first Enter on a zeroed section sets it up, and a second Enter on the same thread
        // also returns 0. Delete then zeroes the first 8 bytes again.
        Assert.Equal(0, Module1.EnterComCriticalSection(&section));
        Assert.Equal(0, Module1.EnterComCriticalSection(&section));
        Assert.NotEqual(0L, *(long*) &section);
        Assert.Equal(0, Module1.DeleteComCriticalSection(&section));
        Assert.Equal(0L, *(long*) &section);

        // The holder keeps its section at offset 0, which FinalizeCriticalSectionHolder deletes
        // and zeroes.
        CriticalSectionHolder finalized = default;
        Assert.Equal(0, Module1.EnterComCriticalSection((CComCriticalSection*) &finalized));
        Module1.FinalizeCriticalSectionHolder(&finalized);
        Assert.Equal(0L, *(long*) &finalized);
    }

    /// <summary>
    /// Copies count chars of "abcde" into a destination declared as 4 chars long.
    /// </summary>
    private static void CopyAtlChars(char* destination, int count)
    {
        fixed (char* source = "abcde")
            Module1.CopyAtlChars(destination, 4UL, source, count);
    }

    [Fact]
    public void CopyAtlCharsIsBoundedByItsDestination()
    {
        char* destination = stackalloc char[4];
        CopyAtlChars(destination, 4);
        Assert.Equal("abcd", new string(destination, 0, 4));
        destination[0] = 'x';
        // A count of 5 exceeds the destination size of 4, so the copy throws with E_INVALIDARG
        // before writing; the 'x' set just before shows nothing was written.
        ArgumentException error = Assert.Throws<ArgumentException>(() => CopyAtlChars(destination, 5));
        Assert.Equal(unchecked((int) 0x80070057), error.HResult);
        Assert.Equal('x', destination[0]);
        System.Exception thrown = Assert.ThrowsAny<System.Exception>(Module1.ThrowAtlInvalidArg);
        Assert.Equal(unchecked((int) 0x80070057), thrown.HResult);
    }

    [Fact]
    public void AtlModuleIsSetUpOnceAndUnloadMarkedDone()
    {
        // These flags are already set before this test runs; SetUnloadDone then sets unloadDone.
        Assert.True(Module1.IsAtlInitialized());
        Assert.True(Module1.comModuleCreated);
        Module1.SetUnloadDone();
        Assert.True(Module1.unloadDone);
    }
}
