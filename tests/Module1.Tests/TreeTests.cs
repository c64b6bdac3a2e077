using Xunit;

public unsafe class TreeTests
{
    // Links three nodes with keys 10, 20 and 30 under the head, 20 at the root. A node's missing
    // children are the head.
    private static void Link(byte* head, byte* small, byte* middle, byte* large, int keyOffset)
    {
        byte*[] nodes = { small, middle, large };
        for (int i = 0; i < 3; i++)
        {
            byte* node = nodes[i];
            *(byte**) node = i == 1 ? small : head;
            *(byte**) (node + 8) = i == 1 ? head : middle;
            *(byte**) (node + 16) = i == 1 ? large : head;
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
        std.iw tree;
        Module1.AllocIwHead(&tree);
        byte* head = *(byte**) &tree;
        Assert.True(*(byte**) head == head && head[25] == 1);
        int key = 20;
        std.hy found;
        Assert.True(*(byte**) Module1.FindIa((std.ia*) &tree, &found, &key) == head);

        byte* small = (byte*) Module1.AllocateIuNodes(null, 1UL);
        byte* middle = (byte*) Module1.AllocateIuNodes(null, 1UL);
        byte* large = (byte*) Module1.AllocateIuNodes(null, 1UL);
        Link(head, small, middle, large, 28);
        Module1.FindIa((std.ia*) &tree, &found, &key);
        Assert.Equal(20, *(int*) Module1.GetHyValue(&found));
        std.ji range;
        Module1.EqualRangeHw((std.hw*) &tree, &range, &key);
        Assert.True(((byte**) &range)[0] == middle && ((byte**) &range)[1] == large);

        key = 25;
        Assert.True(*(byte**) Module1.FindIa((std.ia*) &tree, &found, &key) == head);
        Module1.EqualRangeHw((std.hw*) &tree, &range, &key);
        Assert.True(((byte**) &range)[0] == large && ((byte**) &range)[1] == large);
        key = 30;
        Module1.EqualRangeHw((std.hw*) &tree, &range, &key);
        Assert.True(((byte**) &range)[1] == head);

        std.hs step;
        Module1.InitHs(&step, (std.iu*) small, null);
        Module1.StepHs(&step);
        Assert.True(*(byte**) &step == middle);
        Module1.StepHs(Module1.StepHs(&step));
        Assert.True(*(byte**) &step == head);
        Module1.StepHsAlt(&step);
        Assert.True(*(byte**) &step == large);
        Module1.StepHsAlt(Module1.StepHsAlt(&step));
        Assert.True(*(byte**) &step == small);

        Module1.FreeIwNode(&tree, (std.iu*) small);
        Module1.FreeIwNode(&tree, (std.iu*) middle);
        Module1.FreeIwNode(&tree, (std.iu*) large);
        Module1.FreeIwHead(&tree);
    }

    [Fact]
    public void LargeNodeTreeFindsStepsAndBuildsValues()
    {
        std.jb tree;
        Module1.AllocJbHead(&tree);
        byte* head = *(byte**) &tree;
        byte* small = (byte*) Module1.AllocateIzNodes(null, 1UL);
        byte* middle = (byte*) Module1.AllocateIzNodes(null, 1UL);
        byte* large = (byte*) Module1.AllocateIzNodes(null, 1UL);
        Link(head, small, middle, large, 32);

        int key = 30;
        std.ib found;
        Module1.FindIe((std.ie*) &tree, &found, &key);
        Assert.Equal(30, *(int*) Module1.GetIbValue(&found));
        key = 5;
        Assert.True(*(byte**) Module1.FindIe((std.ie*) &tree, &found, &key) == head);
        std.jj range;
        Module1.EqualRangeIg((std.ig*) &tree, &range, &key);
        Assert.True(((byte**) &range)[0] == small && ((byte**) &range)[1] == small);

        std.hq step;
        Module1.InitHq(&step, (std.iz*) large, null);
        Module1.StepHqAlt(&step);
        Assert.True(*(byte**) &step == middle);
        Module1.StepHq(Module1.StepHq(&step));
        Assert.True(*(byte**) &step == head);

        // A value built in a node: the key from the token, the mapped value zeroed.
        std.ic* value = (std.ic*) (middle + 32);
        *(long*) ((byte*) value + 8) = -1L;
        key = 21;
        TokenHandle token;
        Module1.InitTokenHandle(&token, &key);
        Module1.ConstructIc(null, value, null, &token, null);
        Assert.Equal(21, *(int*) value);
        Assert.Equal(0L, *(long*) ((byte*) value + 8));
        Assert.Equal(0L, *(long*) ((byte*) value + 16));
        Module1.DestroyIc(null, value);
        Assert.Equal(21, *(int*) value);

        Module1.FreeJbNode(&tree, (std.iz*) small);
        Module1.FreeJbNode(&tree, (std.iz*) middle);
        Module1.FreeJbNode(&tree, (std.iz*) large);
        Module1.FreeJbHead(&tree);
    }
}
