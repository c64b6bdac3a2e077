/*
 * Checks that ResolveMethodPointer turns a method's metadata token, cast to a function pointer,
 * into a pointer that calls that method.
 */
using Xunit;

public unsafe class MethodPointerTests
{
    [Fact]
    public void MetadataTokenResolvesToAPointerThatCallsTheMethod()
    {
        int token = typeof(Module1).GetMethod(nameof(Module1.HRESULT_FROM_WIN32), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).MetadataToken;
        delegate*<uint, int> method = (delegate*<uint, int>) Module1.ResolveMethodPointer((delegate*<void*>) (nint) token);
        Assert.Equal(unchecked((int) 0x80070216), method(534U));
    }
}
