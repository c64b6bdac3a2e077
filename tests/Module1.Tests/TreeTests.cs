/*
 * Checks two tree maps whose nodes differ in size by building three-node trees by hand and running
 * find, equal_range and iterator steps over them. Each node holds links at 0, 8 and 16, a colour
 * byte at 24 and a head flag at 25, with the key at 28 in the smaller node and 32 in the larger.
 * The head's links point to the smallest node, the root and the largest node, and the head itself
 * stands for the end.
 */
using Xunit;

public unsafe class TreeTests
{
    // Links three nodes with keys 10, 20 and 30 under the head, 20 at the root. A node's missing
    // children are the head.
    private static void Link(byte* head, byte* small, byte* middle, byte* large, int keyOffset)
    {
        // Middle links down to small and large and up to the head, which makes it the root; small
        // and large link up to middle.
        byte*[] nodes = { small, middle, large };
        for (int i = 0; i < 3; i++)
        {
            byte* node = nodes[i];
            *(byte**) node = i == 1 ? small : head;
            *(byte**) (node + 8) = i == 1 ? head : middle;
            *(byte**) (node + 16) = i == 1 ? large : head;
            // Middle gets colour 1 and the other two nodes 0. Byte 25 is 0 because none of them is
            // the head.
            node[24] = (byte) (i == 1 ? 1 : 0);
            node[25] = (byte) 0;
            *(int*) (node + keyOffset) = 10 * (i + 1);
        }
        *(byte**) head = small;
        *(byte**) (head + 8) = middle;
        *(byte**) (head + 16) = large;
    }

    [Fact]
    public void SmallNodeTreeFindsRangesAndStepsBothWays()
    {
        std.map12_comp_alloc tree;
        Module1.AllocMap12Head(&tree);
        byte* head = *(byte**) &tree;
        // An empty tree's head links to itself and has its head flag set.
        Assert.True(*(byte**) head == head && head[25] == 1);
        int key = 20;
        std.map12_iterator found;
        // Finding in an empty tree returns the head, which is the end position.
        Assert.True(*(byte**) Module1.FindInMap12Tree((std.map12_tree*) &tree, &found, &key) == head);

        byte* small = (byte*) Module1.AllocateMap12Nodes(null, 1UL);
        byte* middle = (byte*) Module1.AllocateMap12Nodes(null, 1UL);
        byte* large = (byte*) Module1.AllocateMap12Nodes(null, 1UL);
        Link(head, small, middle, large, 28);
        Module1.FindInMap12Tree((std.map12_tree*) &tree, &found, &key);
        Assert.Equal(20, *(int*) Module1.GetMap12IteratorValue(&found));
        std.map12_range range;
        Module1.EqualRangeMap12((std.map12*) &tree, &range, &key);
        // For key 20 the range is [middle, large): the equal node, then the first larger one.
        Assert.True(((byte**) &range)[0] == middle && ((byte**) &range)[1] == large);

        key = 25;
        // Key 25 is absent, so find gives the end, and both ends of the range are the first larger
        // node, 30.
        Assert.True(*(byte**) Module1.FindInMap12Tree((std.map12_tree*) &tree, &found, &key) == head);
        Module1.EqualRangeMap12((std.map12*) &tree, &range, &key);
        Assert.True(((byte**) &range)[0] == large && ((byte**) &range)[1] == large);
        key = 30;
        Module1.EqualRangeMap12((std.map12*) &tree, &range, &key);
        // For the largest key, the upper bound is the end.
        Assert.True(((byte**) &range)[1] == head);

        std.map12_const_iterator step;
        Module1.InitMap12ConstIterator(&step, (std.map12_node*) small, null);
        // Stepping forward visits nodes in key order and reaches the head after the largest node;
        // stepping back from the head reaches the largest node.
        Module1.StepMap12ConstIterator(&step);
        Assert.True(*(byte**) &step == middle);
        // Step returns the iterator it moved, so two calls can be nested.
        Module1.StepMap12ConstIterator(Module1.StepMap12ConstIterator(&step));
        Assert.True(*(byte**) &step == head);
        Module1.StepBackMap12ConstIterator(&step);
        Assert.True(*(byte**) &step == large);
        Module1.StepBackMap12ConstIterator(Module1.StepBackMap12ConstIterator(&step));
        Assert.True(*(byte**) &step == small);

        // Each hand-linked node is freed on its own, then the head.
        Module1.FreeMap12Node(&tree, (std.map12_node*) small);
        Module1.FreeMap12Node(&tree, (std.map12_node*) middle);
        Module1.FreeMap12Node(&tree, (std.map12_node*) large);
        Module1.FreeMap12Head(&tree);
    }

    [Fact]
    public void LargeNodeTreeFindsStepsAndBuildsValues()
    {
        std.map24_comp_alloc tree;
        Module1.AllocMap24Head(&tree);
        byte* head = *(byte**) &tree;
        byte* small = (byte*) Module1.AllocateMap24Nodes(null, 1UL);
        byte* middle = (byte*) Module1.AllocateMap24Nodes(null, 1UL);
        byte* large = (byte*) Module1.AllocateMap24Nodes(null, 1UL);
        Link(head, small, middle, large, 32);

        int key = 30;
        std.map24_iterator found;
        Module1.FindInMap24Tree((std.map24_tree*) &tree, &found, &key);
        Assert.Equal(30, *(int*) Module1.GetMap24IteratorValue(&found));
        key = 5;
        // Key 5 is below every key, so find gives the end and the range is empty at small.
        Assert.True(*(byte**) Module1.FindInMap24Tree((std.map24_tree*) &tree, &found, &key) == head);
        std.map24_range range;
        Module1.EqualRangeMap24((std.map24*) &tree, &range, &key);
        Assert.True(((byte**) &range)[0] == small && ((byte**) &range)[1] == small);

        std.map24_const_iterator step;
        Module1.InitMap24ConstIterator(&step, (std.map24_node*) large, null);
        // Stepping back from large gives middle, and two forward steps from there reach the head.
        Module1.StepBackMap24ConstIterator(&step);
        Assert.True(*(byte**) &step == middle);
        Module1.StepMap24ConstIterator(Module1.StepMap24ConstIterator(&step));
        Assert.True(*(byte**) &step == head);

        // A value built in a node: the key from the token, the mapped value zeroed.
        std.map24_value* value = (std.map24_value*) (middle + 32);
        *(long*) ((byte*) value + 8) = -1L;
        key = 21;
        TokenHandle token;
        Module1.InitTokenHandle(&token, &key);
        // ConstructMap24Value takes the key through the token handle and zero-fills the 16 bytes
        // after it.
        Module1.ConstructMap24Value(null, value, null, &token, null);
        Assert.Equal(21, *(int*) value);
        Assert.Equal(0L, *(long*) ((byte*) value + 8));
        Assert.Equal(0L, *(long*) ((byte*) value + 16));
        // Destroying the value leaves the key bytes as they were.
        Module1.DestroyMap24Value(null, value);
        Assert.Equal(21, *(int*) value);

        Module1.FreeMap24Node(&tree, (std.map24_node*) small);
        Module1.FreeMap24Node(&tree, (std.map24_node*) middle);
        Module1.FreeMap24Node(&tree, (std.map24_node*) large);
        Module1.FreeMap24Head(&tree);
    }
}
