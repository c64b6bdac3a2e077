// Stand-in for the parts of the C++ standard library (STL) that the module was built with: the
// layouts of its strings, trees and allocators, and the out-of-line members that Module1 calls.
// Written from the module's callers for Linux, where the native runtime can't be had.
using System;
using System.Runtime.InteropServices;

namespace std
{
    internal struct _Nil
    {
    }

    internal struct _Exact_args_t
    {
    }

    internal struct _Zero_then_variadic_args_t
    {
    }

    internal struct _Iterator_base0
    {
    }

    internal struct piecewise_construct_t
    {
    }

    // Empty allocator and comparer types.
    internal struct bs
    {
    }

    internal struct cd
    {
    }

    internal struct dv
    {
    }

    internal struct eg
    {
    }

    internal struct ej
    {
    }

    internal struct ek
    {
    }

    internal struct ix
    {
    }

    internal struct jg
    {
    }

    internal struct jh
    {
    }

    internal struct jo
    {
    }

    internal struct jp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Container_base12
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Iterator_base12
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct exception_ptr
    {
    }

    /// <summary>
    /// Wide string: a 16-byte buffer (or the pointer to the heap copy) at 0, the length at 16 and
    /// the capacity at 24. The chars stay in the buffer while the capacity is below 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ce
    {
    }

    /// <summary>
    /// Narrow string, with the layout of ce.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct bt
    {
    }

    // The value parts of the wide (dt) and narrow (du) strings, and the pairs that hold them.
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct dt
    {
      [StructLayout(LayoutKind.Sequential, Size = 16)]
      internal struct _Bxty
      {
      }
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct du
    {
      [StructLayout(LayoutKind.Sequential, Size = 16)]
      internal struct _Bxty
      {
      }
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct dk
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct dp
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct dl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct dq
    {
    }

    /// <summary>
    /// Tree node of 40 bytes: left at 0, parent at 8, right at 16, colour byte at 24, is-head byte
    /// at 25, and the hz value at 28.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct iu
    {
    }

    /// <summary>
    /// Tree node of 56 bytes, with the links of iu and the ic value at 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct iz
    {
    }

    /// <summary>
    /// Value of an iu node: the int key first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct hz
    {
    }

    /// <summary>
    /// Value of an iz node: the int key, then the 16-byte mapped value at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ic
    {
    }

    // Trees and their parts: the first 8 bytes point to the head node.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ia
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct hw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct iw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct iv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct jd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct jc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ie
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ig
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct jb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ja
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct jf
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct je
    {
    }

    // Iterators: a node pointer.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct hy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct hs
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct it
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ib
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct hq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct iy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct jq
    {
    }

    // Ranges: the first node, then the second.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ji
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct jj
    {
    }
}

/// <summary>
/// Points at an int key.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct TokenHandle
{
}

internal partial class Module1
{
    /// <summary>
    /// Allocates _Count elements of _Sz bytes through new. A zero count gives null, and a byte count
    /// that does not fit in 64 bits throws as a failed allocation does.
    /// </summary>
    internal static unsafe void* cbx(ulong _Count, ulong _Sz, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
      if (_Count == 0UL)
        return null;
      if (ulong.MaxValue / _Sz < _Count)
        throw new OutOfMemoryException();
      return Module1.@new(_Count * _Sz);
    }

    internal static unsafe void cby(void* _Ptr, ulong _Count, ulong _Sz)
    {
      Module1.delete(_Ptr, _Count * _Sz);
    }

    private static unsafe char* CeChars(std.ce* self)
    {
      return ((ulong*) self)[3] < 8UL ? (char*) self : *(char**) self;
    }

    /// <summary>
    /// Replaces _N0 chars at _Off with _Count chars of _Right from _Roff, both counts cut to what is
    /// there. A position past the end of its string throws. _Right may be this string.
    /// </summary>
    internal static unsafe std.ce* ccy(std.ce* self, ulong _Off, ulong _N0, std.ce* _Right, ulong _Roff, ulong _Count)
    {
      ulong* fields = (ulong*) self;
      ulong rightLength = ((ulong*) _Right)[2];
      if (_Off > fields[2])
        throw new ArgumentOutOfRangeException(nameof (_Off), "invalid string position");
      if (_Roff > rightLength)
        throw new ArgumentOutOfRangeException(nameof (_Roff), "invalid string position");
      _N0 = Math.Min(_N0, fields[2] - _Off);
      _Count = Math.Min(_Count, rightLength - _Roff);
      // The inserted chars are taken before anything moves.
      string inserted = new string(Module1.CeChars(_Right), (int) _Roff, (int) _Count);
      ulong tail = fields[2] - _Off - _N0;
      ulong length = fields[2] - _N0 + _Count;
      char* chars = Module1.CeChars(self);
      if (length > fields[3])
      {
        char* grown = Module1.AllocateChars((std.eg*) self, length + 1UL);
        Module1.MoveChars(grown, chars, _Off);
        Module1.MoveChars(grown + _Off + _Count, chars + _Off + _N0, tail);
        if (fields[3] >= 8UL)
          Module1.DeallocateChars((std.eg*) self, chars, fields[3] + 1UL);
        *(char**) self = grown;
        fields[3] = length;
        chars = grown;
      }
      else
        Module1.MoveChars(chars + _Off + _Count, chars + _Off + _N0, tail);
      fixed (char* source = inserted)
        Module1.MoveChars(chars + _Off, source, _Count);
      fields[2] = length;
      chars[length] = char.MinValue;
      return self;
    }

    /// <summary>
    /// A head node links to itself, is black and is marked as the head.
    /// </summary>
    private static unsafe void InitHeadNode(byte* head)
    {
      *(byte**) head = head;
      *(byte**) (head + 8) = head;
      *(byte**) (head + 16) = head;
      head[24] = (byte) 1;
      head[25] = (byte) 1;
    }

    internal static unsafe std.iz* cra(std.jb* self)
    {
      std.iz* head = Module1.AllocateIzNodes((std.jg*) self, 1UL);
      Module1.InitHeadNode((byte*) head);
      return head;
    }

    internal static unsafe std.iu* cxs(std.iw* self)
    {
      std.iu* head = Module1.AllocateIuNodes((std.jo*) self, 1UL);
      Module1.InitHeadNode((byte*) head);
      return head;
    }

    /// <summary>
    /// The first node whose key is above _Keyval (upper) or not below it, or the head when there is
    /// none. The key lies keyOffset bytes into each node.
    /// </summary>
    private static unsafe byte* TreeBound(byte* head, int keyOffset, int* _Keyval, bool upper)
    {
      byte* result = head;
      byte* node = *(byte**) (head + 8);
      while (node[25] == (byte) 0)
      {
        int key = *(int*) (node + keyOffset);
        if (upper ? *_Keyval < key : key >= *_Keyval)
        {
          result = node;
          node = *(byte**) node;
        }
        else
          node = *(byte**) (node + 16);
      }
      return result;
    }

    private static unsafe byte* TreeFind(byte* head, int keyOffset, int* _Keyval)
    {
      byte* node = Module1.TreeBound(head, keyOffset, _Keyval, false);
      return node[25] != (byte) 0 || *_Keyval < *(int*) (node + keyOffset) ? head : node;
    }

    internal static unsafe std.iu* crz(std.ia* self, int* _Keyval)
    {
      return (std.iu*) Module1.TreeFind(*(byte**) self, 28, _Keyval);
    }

    internal static unsafe std.iz* csa(std.ie* self, int* _Keyval)
    {
      return (std.iz*) Module1.TreeFind(*(byte**) self, 32, _Keyval);
    }

    internal static unsafe std.ji* csu(std.hw* self, std.ji* result, int* _Keyval)
    {
      byte** range = (byte**) result;
      range[0] = Module1.TreeBound(*(byte**) self, 28, _Keyval, false);
      range[1] = Module1.TreeBound(*(byte**) self, 28, _Keyval, true);
      return result;
    }

    internal static unsafe std.jj* csv(std.ig* self, std.jj* result, int* _Keyval)
    {
      byte** range = (byte**) result;
      range[0] = Module1.TreeBound(*(byte**) self, 32, _Keyval, false);
      range[1] = Module1.TreeBound(*(byte**) self, 32, _Keyval, true);
      return result;
    }

    /// <summary>
    /// Steps to the next node in key order; from the largest it reaches the head.
    /// </summary>
    internal static unsafe std.it* cut(std.it* self)
    {
      byte* node = *(byte**) self;
      byte* right = *(byte**) (node + 16);
      if (right[25] == (byte) 0)
      {
        node = right;
        while ((*(byte**) node)[25] == (byte) 0)
          node = *(byte**) node;
      }
      else
      {
        byte* parent = *(byte**) (node + 8);
        while (parent[25] == (byte) 0 && node == *(byte**) (parent + 16))
        {
          node = parent;
          parent = *(byte**) (node + 8);
        }
        node = parent;
      }
      *(byte**) self = node;
      return self;
    }

    /// <summary>
    /// Steps to the previous node in key order; from the head it reaches the largest.
    /// </summary>
    internal static unsafe std.it* cvx(std.it* self)
    {
      byte* node = *(byte**) self;
      byte* left = *(byte**) node;
      if (node[25] != (byte) 0)
        node = *(byte**) (node + 16);
      else if (left[25] == (byte) 0)
      {
        node = left;
        while ((*(byte**) (node + 16))[25] == (byte) 0)
          node = *(byte**) (node + 16);
      }
      else
      {
        byte* parent = *(byte**) (node + 8);
        while (parent[25] == (byte) 0 && node == *(byte**) parent)
        {
          node = parent;
          parent = *(byte**) (node + 8);
        }
        node = parent;
      }
      *(byte**) self = node;
      return self;
    }

    // The nodes of both trees share their link layout.
    internal static unsafe std.iy* crk(std.iy* self)
    {
      Module1.cut((std.it*) self);
      return self;
    }

    internal static unsafe std.iy* cvz(std.iy* self)
    {
      Module1.cvx((std.it*) self);
      return self;
    }

    /// <summary>
    /// Builds a value in place: the key from the token, the mapped 16 bytes zeroed.
    /// </summary>
    internal static unsafe void cxg(std.jh* self, std.ic* _Ptr, std.piecewise_construct_t* _Args_1, TokenHandle* _Args_2, std.cd* _Args_3)
    {
      *(int*) _Ptr = *Module1.GetTokenValue(_Args_2);
      *(long*) ((byte*) _Ptr + 8) = 0L;
      *(long*) ((byte*) _Ptr + 16) = 0L;
    }

    /// <summary>
    /// Destroys a value, and frees its 24 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* ctv(std.ic* self, uint flags)
    {
      if (((int) flags & 1) != 0)
        Module1.delete((void*) self, 24UL);
      return (void*) self;
    }

    /// <summary>
    /// Calls the destructor on each of count elements of size bytes, last first.
    /// </summary>
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
    {
      byte* element = (byte*) ptr + size * count;
      while (count-- > 0UL)
      {
        element -= size;
        destructor((void*) element);
      }
    }
}
