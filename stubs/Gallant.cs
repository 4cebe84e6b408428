// Stand-in for the Gallant signal library. A signal is a std::set (the 8-byte tree `at`: head
// node, size) of 8-byte DelegateMementos (+0 object, +4 function) ordered by LessThan; its
// 24-byte nodes hold left +0, parent +4, right +8, colour +12, sentinel flag +13 and the memento
// at +16, with the head node standing for every missing child. Emitting calls each function, in
// order, with its object and the signal's arguments.
using System.Collections.Generic;
using std;

internal unsafe partial class Module1
{
    private static int* Node(int node)
    {
        return (int*)node;
    }

    internal static unsafe void SignalConnect(void* signal, void* target, void* function)
    {
        int head = *(int*)signal;
        int* node = (int*)chp(1u, null, true);
        node[4] = (int)target;
        node[5] = (int)function;
        node[0] = node[2] = node[1] = head;
        int parent = head;
        int current = Node(head)[1];
        bool left = true;
        while (current != head)
        {
            parent = current;
            if (LessThan((Gallant.DelegateMemento*)(node + 4), (Gallant.DelegateMemento*)(Node(current) + 4)))
            {
                left = true;
            }
            else if (LessThan((Gallant.DelegateMemento*)(Node(current) + 4), (Gallant.DelegateMemento*)(node + 4)))
            {
                left = false;
            }
            else
            {
                chq((ih*)node, 1u);
                return;
            }
            current = Node(current)[left ? 0 : 2];
        }
        node[1] = parent;
        if (parent == head)
        {
            Node(head)[1] = (int)node;
        }
        else
        {
            Node(parent)[left ? 0 : 2] = (int)node;
        }
        SignalFixEnds(signal);
        *((int*)signal + 1) += 1;
    }

    internal static unsafe void SignalDisconnect(void* signal, void* target, void* function)
    {
        int head = *(int*)signal;
        foreach (int z in SignalNodes(signal))
        {
            if (Node(z)[4] != (int)target || Node(z)[5] != (int)function)
            {
                continue;
            }
            if (Node(z)[0] == head)
            {
                SignalReplace(head, z, Node(z)[2]);
            }
            else if (Node(z)[2] == head)
            {
                SignalReplace(head, z, Node(z)[0]);
            }
            else
            {
                int y = Node(z)[2];
                while (Node(y)[0] != head)
                {
                    y = Node(y)[0];
                }
                if (Node(y)[1] != z)
                {
                    SignalReplace(head, y, Node(y)[2]);
                    Node(y)[2] = Node(z)[2];
                    Node(Node(y)[2])[1] = y;
                }
                SignalReplace(head, z, y);
                Node(y)[0] = Node(z)[0];
                Node(Node(y)[0])[1] = y;
            }
            chq((ih*)z, 1u);
            SignalFixEnds(signal);
            *((int*)signal + 1) -= 1;
            return;
        }
    }

    /// <summary>Puts v where u hangs from its parent.</summary>
    private static void SignalReplace(int head, int u, int v)
    {
        int parent = Node(u)[1];
        if (parent == head)
        {
            Node(head)[1] = v;
        }
        else
        {
            Node(parent)[Node(parent)[0] == u ? 0 : 2] = v;
        }
        if (v != head)
        {
            Node(v)[1] = parent;
        }
    }

    /// <summary>The head's left and right links point at the first and last node.</summary>
    private static void SignalFixEnds(void* signal)
    {
        int head = *(int*)signal;
        List<int> nodes = SignalNodes(signal);
        Node(head)[0] = nodes.Count == 0 ? head : nodes[0];
        Node(head)[2] = nodes.Count == 0 ? head : nodes[nodes.Count - 1];
    }

    /// <summary>The nodes in order.</summary>
    private static List<int> SignalNodes(void* signal)
    {
        List<int> nodes = new List<int>();
        SignalCollect(*(int*)signal, Node(*(int*)signal)[1], nodes);
        return nodes;
    }

    private static void SignalCollect(int head, int node, List<int> nodes)
    {
        if (node != head)
        {
            SignalCollect(head, Node(node)[0], nodes);
            nodes.Add(node);
            SignalCollect(head, Node(node)[2], nodes);
        }
    }

    /// <summary>The connections as (object, function) pairs, taken before any is called.</summary>
    private static List<KeyValuePair<int, int>> SignalConnections(void* signal)
    {
        List<KeyValuePair<int, int>> connections = new List<KeyValuePair<int, int>>();
        foreach (int node in SignalNodes(signal))
        {
            connections.Add(new KeyValuePair<int, int>(Node(node)[4], Node(node)[5]));
        }
        return connections;
    }

    /// <summary>Task complete: (object, Robot*).</summary>
    internal static unsafe void SignalEmit(Gallant.RobotSignal* signal, Robot* robot)
    {
        foreach (KeyValuePair<int, int> c in SignalConnections(signal))
        {
            ((delegate*<void*, Robot*, void>)c.Value)((void*)c.Key, robot);
        }
    }

    /// <summary>Die: (object, Thing*).</summary>
    internal static unsafe void SignalEmit(Gallant.ThingSignal* signal, Thing* thing)
    {
        foreach (KeyValuePair<int, int> c in SignalConnections(signal))
        {
            ((delegate*<void*, Thing*, void>)c.Value)((void*)c.Key, thing);
        }
    }

    /// <summary>No arguments: (object).</summary>
    internal static unsafe void SignalEmit(Gallant.Signal0* signal)
    {
        foreach (KeyValuePair<int, int> c in SignalConnections(signal))
        {
            ((delegate*<void*, void>)c.Value)((void*)c.Key);
        }
    }

    /// <summary>Digger selection: (object, direction, TilePositionInfo*).</summary>
    internal static unsafe void SignalEmit(DiggerSelectionSignal* signal, DiggerDirection.DiggerSelection selection, TilePositionInfo* position)
    {
        foreach (KeyValuePair<int, int> c in SignalConnections(signal))
        {
            ((delegate*<void*, DiggerDirection.DiggerSelection, TilePositionInfo*, void>)c.Value)((void*)c.Key, selection, position);
        }
    }
}
