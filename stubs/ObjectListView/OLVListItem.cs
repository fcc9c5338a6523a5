// Stands in for ObjectListView's OLVListItem: a list view row that remembers the object it shows.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVListItem : ListViewItem
    {
        private object rowObject = null;

        /// <param name="image">An image key (string) or index (int) in the list's image list, or null.</param>
        public OLVListItem(object rowObject, string text, object image) : base(text)
        {
            this.rowObject = rowObject;
            if (image is string) ImageKey = (string)image;
            else if (image is int) ImageIndex = (int)image;
        }

        public object RowObject
        {
            get { return rowObject; }
            set { rowObject = value; }
        }
    }
}
