/*
 * Compares two ListView rows case-insensitively by the text in the SortColumn subitem, breaking
 * ties by the IP address column. The result is negated for Descending.
 */
using System.Collections;
using System.Windows.Forms;

namespace Updater.Manager.Views
{
	public class IpListSorter : IComparer
	{
		private int sortColumn;
		private SortOrder sortOrder;
		private CaseInsensitiveComparer comparer;

		public IpListSorter()
		{
			SortColumn = 0;
			SortOrder = SortOrder.None;
			comparer = new CaseInsensitiveComparer();
		}

		public int SortColumn
		{
			get { return sortColumn; }
			set { sortColumn = value; }
		}

		public SortOrder SortOrder
		{
			get { return sortOrder; }
			set { sortOrder = value; }
		}

		public int Compare(object x, object y)
		{
			var listViewItemX = (ListViewItem) x;
			var listViewItemY = (ListViewItem) y;
            // A row with no Tag compares equal to every other row.
            if (listViewItemX.Tag == null || listViewItemY.Tag == null) return 0;
		    // The IP address text is the tiebreaker, so rows equal in the sort column still order
		    // by address.
		    var result = comparer.Compare(listViewItemX.SubItems[SortColumn].Text, listViewItemY.SubItems[SortColumn].Text);
		    if (result == 0)
			    result = comparer.Compare(listViewItemX.SubItems[IpListColumns.IpAddress].Text, listViewItemY.SubItems[IpListColumns.IpAddress].Text);
			// SortOrder.None, which is the constructor's default, makes every pair equal.
			if (SortOrder == SortOrder.Ascending) { return result; } else if (SortOrder == SortOrder.Descending) { return -result; }
			return 0;
		}
	}
}
