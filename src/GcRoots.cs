using System.Runtime.InteropServices;

// GC roots: each is the 8-byte slot that holds a GCHandle of one managed object, set up by its
// Init*Root helper, read by Get*, and released by Free*.

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct hx
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ih
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ii
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ij
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ik
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct il
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct im
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct io
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ip
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct js
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct jt
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ju
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct jv
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct jw
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct jx
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct jy
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct jz
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ka
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct kb
{
}
