// A small stand-in for the outside CommonTools tree-list control, with only the members the
// Component Versions view calls: a node holding its column values and its child nodes.
using System.Collections;
using System.Collections.Generic;

namespace CommonTools
{
    public class Node
    {
        private object[] data;
        private NodeCollection nodes;

        public Node()
        {
            data = new object[0];
            nodes = new NodeCollection();
        }

        public Node(string text)
            : this()
        {
            data = new object[] { text };
        }

        public NodeCollection Nodes
        {
            get { return nodes; }
        }

        public bool HasChildren
        {
            get { return nodes.Count > 0; }
        }

        // The value of a column; a column that was never set reads as null.
        public object this[int index]
        {
            get
            {
                if (index < 0 || index >= data.Length)
                {
                    return null;
                }
                return data[index];
            }
        }

        public void SetData(object[] values)
        {
            data = values ?? new object[0];
        }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private List<Node> items;

        public NodeCollection()
        {
            items = new List<Node>();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(Node node)
        {
            items.Add(node);
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
