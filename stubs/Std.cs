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

    // Empty tag, allocator and comparer types. Each *_alloc wraps the *_alloc_base allocator that it
    // derives from, whose members take that allocator as _Al or as self.
    internal struct bs
    {
    }

    internal struct empty_tuple
    {
    }

    internal struct char_alloc
    {
    }

    internal struct wchar_alloc
    {
    }

    internal struct char_alloc_base
    {
    }

    internal struct wchar_alloc_base
    {
    }

    internal struct less_int
    {
    }

    internal struct map24_node_alloc
    {
    }

    internal struct map24_node_alloc_base
    {
    }

    internal struct map12_node_alloc
    {
    }

    internal struct map12_node_alloc_base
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
    internal struct wstring
    {
    }

    /// <summary>
    /// Narrow string, with the layout of wstring.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct @string
    {
    }

    // The data parts of the wide and narrow strings, and the pairs and storage that hold them
    // with their allocators.
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct wstring_data
    {
      [StructLayout(LayoutKind.Sequential, Size = 16)]
      internal struct _Bxty
      {
      }
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct string_data
    {
      [StructLayout(LayoutKind.Sequential, Size = 16)]
      internal struct _Bxty
      {
      }
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct wstring_pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct wstring_storage
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct string_pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct string_storage
    {
    }

    /// <summary>
    /// Tree node of 40 bytes: left at 0, parent at 8, right at 16, colour byte at 24, is-head byte
    /// at 25, and the map12_value at 28.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct map12_node
    {
    }

    /// <summary>
    /// Tree node of 56 bytes, with the links of map12_node and the map24_value at 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct map24_node
    {
    }

    /// <summary>
    /// Value of a map12_node, 12 bytes: the int key first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct map12_value
    {
    }

    /// <summary>
    /// Value of a map24_node, 24 bytes: the int key, then the 16-byte mapped value at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct map24_value
    {
    }

    // The int-keyed trees, named after the size of their values (map12, map24), and their parts:
    // the first 8 bytes point to the head node.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_tree
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_comp_alloc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_data
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_alloc_pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_comp_pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_tree
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_comp_alloc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_data
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_alloc_pair
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_comp_pair
    {
    }

    // Iterators: a node pointer.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_iterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_const_iterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map12_unchecked_iterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_iterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_const_iterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct map24_unchecked_iterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct int_ref_tuple
    {
    }

    // Ranges: the first node, then the second.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct map12_range
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct map24_range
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
    internal static unsafe void* AllocateElements(ulong _Count, ulong _Sz, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
      if (_Count == 0UL)
        return null;
      if (ulong.MaxValue / _Sz < _Count)
        throw new OutOfMemoryException();
      return Module1.@new(_Count * _Sz);
    }

    internal static unsafe void DeallocateElements(void* _Ptr, ulong _Count, ulong _Sz)
    {
      Module1.delete(_Ptr, _Count * _Sz);
    }

    private static unsafe char* WstringChars(std.wstring* self)
    {
      return ((ulong*) self)[3] < 8UL ? (char*) self : *(char**) self;
    }

    /// <summary>
    /// Replaces _N0 chars at _Off with _Count chars of _Right from _Roff, both counts cut to what is
    /// there. A position past the end of its string throws. _Right may be this string.
    /// </summary>
    internal static unsafe std.wstring* ReplaceRange(std.wstring* self, ulong _Off, ulong _N0, std.wstring* _Right, ulong _Roff, ulong _Count)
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
      string inserted = new string(Module1.WstringChars(_Right), (int) _Roff, (int) _Count);
      ulong tail = fields[2] - _Off - _N0;
      ulong length = fields[2] - _N0 + _Count;
      char* chars = Module1.WstringChars(self);
      if (length > fields[3])
      {
        char* grown = Module1.AllocateChars((std.wchar_alloc*) self, length + 1UL);
        Module1.MoveChars(grown, chars, _Off);
        Module1.MoveChars(grown + _Off + _Count, chars + _Off + _N0, tail);
        if (fields[3] >= 8UL)
          Module1.DeallocateChars((std.wchar_alloc*) self, chars, fields[3] + 1UL);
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

    internal static unsafe std.map24_node* MakeMap24HeadNode(std.map24_comp_alloc* self)
    {
      std.map24_node* head = Module1.AllocateMap24Nodes((std.map24_node_alloc*) self, 1UL);
      Module1.InitHeadNode((byte*) head);
      return head;
    }

    internal static unsafe std.map12_node* MakeMap12HeadNode(std.map12_comp_alloc* self)
    {
      std.map12_node* head = Module1.AllocateMap12Nodes((std.map12_node_alloc*) self, 1UL);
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

    internal static unsafe std.map12_node* FindMap12Node(std.map12_tree* self, int* _Keyval)
    {
      return (std.map12_node*) Module1.TreeFind(*(byte**) self, 28, _Keyval);
    }

    internal static unsafe std.map24_node* FindMap24Node(std.map24_tree* self, int* _Keyval)
    {
      return (std.map24_node*) Module1.TreeFind(*(byte**) self, 32, _Keyval);
    }

    internal static unsafe std.map12_range* EqualRangeMap12Nodes(std.map12* self, std.map12_range* result, int* _Keyval)
    {
      byte** range = (byte**) result;
      range[0] = Module1.TreeBound(*(byte**) self, 28, _Keyval, false);
      range[1] = Module1.TreeBound(*(byte**) self, 28, _Keyval, true);
      return result;
    }

    internal static unsafe std.map24_range* EqualRangeMap24Nodes(std.map24* self, std.map24_range* result, int* _Keyval)
    {
      byte** range = (byte**) result;
      range[0] = Module1.TreeBound(*(byte**) self, 32, _Keyval, false);
      range[1] = Module1.TreeBound(*(byte**) self, 32, _Keyval, true);
      return result;
    }

    /// <summary>
    /// Steps to the next node in key order; from the largest it reaches the head.
    /// </summary>
    internal static unsafe std.map12_unchecked_iterator* StepMap12UncheckedIterator(std.map12_unchecked_iterator* self)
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
    internal static unsafe std.map12_unchecked_iterator* StepBackMap12UncheckedIterator(std.map12_unchecked_iterator* self)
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
    internal static unsafe std.map24_unchecked_iterator* StepMap24UncheckedIterator(std.map24_unchecked_iterator* self)
    {
      Module1.StepMap12UncheckedIterator((std.map12_unchecked_iterator*) self);
      return self;
    }

    internal static unsafe std.map24_unchecked_iterator* StepBackMap24UncheckedIterator(std.map24_unchecked_iterator* self)
    {
      Module1.StepBackMap12UncheckedIterator((std.map12_unchecked_iterator*) self);
      return self;
    }

    /// <summary>
    /// Builds a value in place: the key from the token, the mapped 16 bytes zeroed.
    /// </summary>
    internal static unsafe void ConstructMap24ValueBase2(std.map24_node_alloc_base* self, std.map24_value* _Ptr, std.piecewise_construct_t* _Args_1, TokenHandle* _Args_2, std.empty_tuple* _Args_3)
    {
      *(int*) _Ptr = *Module1.GetTokenValue(_Args_2);
      *(long*) ((byte*) _Ptr + 8) = 0L;
      *(long*) ((byte*) _Ptr + 16) = 0L;
    }

    /// <summary>
    /// Destroys a value, and frees its 24 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteMap24Value(std.map24_value* self, uint flags)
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
