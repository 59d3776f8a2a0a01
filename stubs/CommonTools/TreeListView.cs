// A small stand-in for the outside CommonTools tree-list control, with only the members the
// Component Versions view calls: a details-view list showing each top-level node as a row and
// its child nodes as indented rows under it.
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonTools
{
    public class TreeListView : ListView, ISupportInitialize
    {
        private const string IndentText = "    ";

        private ImageList images;
        private TreeListColumnCollection columns;
        private NodeCollection nodes;

        public TreeListView()
        {
            View = View.Details;
            FullRowSelect = true;
            columns = new TreeListColumnCollection(this);
            nodes = new NodeCollection();
        }

        public ImageList Images
        {
            get { return images; }
            set { images = value; }
        }

        public new TreeListColumnCollection Columns
        {
            get { return columns; }
        }

        public NodeCollection Nodes
        {
            get { return nodes; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // Shows the nodes as rows, replacing the rows shown before.
        public new void EndUpdate()
        {
            Items.Clear();
            foreach (Node node in nodes)
            {
                AddRows(node, 0);
            }
            base.EndUpdate();
        }

        internal void AddColumnHeader(TreeListColumn column)
        {
            base.Columns.Add(column.Caption, column.Width);
        }

        private void AddRows(Node node, int level)
        {
            string indent = string.Empty;
            for (int i = 0; i < level; i++)
            {
                indent += IndentText;
            }
            ListViewItem item = new ListViewItem(indent + node[0]);
            for (int i = 1; i < columns.Count; i++)
            {
                item.SubItems.Add(node[i] == null ? string.Empty : node[i].ToString());
            }
            Items.Add(item);
            foreach (Node childNode in node.Nodes)
            {
                AddRows(childNode, level + 1);
            }
        }
    }

    public class TreeListColumn
    {
        private string caption;
        private int width;

        public TreeListColumn(string fieldName, string caption, int width)
        {
            this.caption = caption;
            this.width = width;
        }

        public string Caption
        {
            get { return caption; }
        }

        public int Width
        {
            get { return width; }
        }
    }

    public class TreeListColumnCollection
    {
        private TreeListView owner;
        private int count;

        public TreeListColumnCollection(TreeListView owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return count; }
        }

        public void Add(TreeListColumn column)
        {
            owner.AddColumnHeader(column);
            count++;
        }
    }
}
