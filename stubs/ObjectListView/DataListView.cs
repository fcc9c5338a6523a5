// Stands in for ObjectListView's DataListView: a details ListView filled from a list of objects, one
// OLVListItem per object with each OLVColumn's aspect as its cell text, and drawing its own cells
// (column renderers, alternating row colours) when OwnerDraw is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class DataListView : ListView, ISupportInitialize
    {
        private List<OLVColumn> allColumns = new List<OLVColumn>();
        private string emptyListMsg = null;
        private bool useAlternatingBackColors = false;
        private Color alternateRowBackColor = Color.Empty;
        private Color highlightBackgroundColor = Color.Empty;
        private Color highlightForegroundColor = Color.Empty;
        private OLVColumn alwaysGroupByColumn = null;
        private SortOrder alwaysGroupBySortOrder = SortOrder.None;
        private object dataSource = null;
        private OLVColumn lastSortColumn = null;
        private SortOrder lastSortOrder = SortOrder.None;
        private bool showImagesOnSubItems = false;
        private bool sortGroupItemsByPrimaryColumn = true;
        private bool updateSpaceFillingColumnsWhenDraggingColumnDivider = true;

        /// <summary>Every column the list knows about, shown or not.</summary>
        public List<OLVColumn> AllColumns
        {
            get { return allColumns; }
        }

        public string EmptyListMsg
        {
            get { return emptyListMsg; }
            set { emptyListMsg = value; }
        }

        /// <summary>Whether an owner-drawn list paints every second row in AlternateRowBackColor.</summary>
        public bool UseAlternatingBackColors
        {
            get { return useAlternatingBackColors; }
            set { useAlternatingBackColors = value; }
        }

        public Color AlternateRowBackColor
        {
            get { return alternateRowBackColor; }
            set { alternateRowBackColor = value; }
        }

        /// <summary>Back colour of selected rows when owner drawn; Empty means the system highlight.</summary>
        public Color HighlightBackgroundColor
        {
            get { return highlightBackgroundColor; }
            set { highlightBackgroundColor = value; }
        }

        /// <summary>Text colour of selected rows when owner drawn; Empty means the system highlight text.</summary>
        public Color HighlightForegroundColor
        {
            get { return highlightForegroundColor; }
            set { highlightForegroundColor = value; }
        }

        /// <summary>Column whose group titles the rows are grouped by when ShowGroups is set.</summary>
        public OLVColumn AlwaysGroupByColumn
        {
            get { return alwaysGroupByColumn; }
            set { alwaysGroupByColumn = value; }
        }

        public SortOrder AlwaysGroupBySortOrder
        {
            get { return alwaysGroupBySortOrder; }
            set { alwaysGroupBySortOrder = value; }
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public OLVColumn LastSortColumn
        {
            get { return lastSortColumn; }
            set { lastSortColumn = value; }
        }

        public SortOrder LastSortOrder
        {
            get { return lastSortOrder; }
            set { lastSortOrder = value; }
        }

        public bool ShowImagesOnSubItems
        {
            get { return showImagesOnSubItems; }
            set { showImagesOnSubItems = value; }
        }

        public bool SortGroupItemsByPrimaryColumn
        {
            get { return sortGroupItemsByPrimaryColumn; }
            set { sortGroupItemsByPrimaryColumn = value; }
        }

        public bool UpdateSpaceFillingColumnsWhenDraggingColumnDivider
        {
            get { return updateSpaceFillingColumnsWhenDraggingColumnDivider; }
            set { updateSpaceFillingColumnsWhenDraggingColumnDivider = value; }
        }

        /// <summary>Index of the first selected row, or -1; setting it selects only that row.</summary>
        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedItems.Clear();
                if (value < 0) return;
                Items[value].Selected = true;
                Items[value].Focused = true;
                Items[value].EnsureVisible();
            }
        }

        /// <summary>The first selected row, or null.</summary>
        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] as OLVListItem : null; }
        }

        /// <summary>
        /// Replaces the rows with one OLVListItem per object; each column's cell text is the
        /// object's aspect for that column ("" when null).
        /// </summary>
        public void SetObjects(IEnumerable objects)
        {
            BeginUpdate();
            Items.Clear();
            Groups.Clear();
            var groupBy = alwaysGroupByColumn ?? lastSortColumn ?? (Columns.Count > 0 ? Columns[0] as OLVColumn : null);
            var items = new List<ListViewItem>();
            if (objects != null)
            {
                foreach (var rowObject in objects)
                {
                    var item = new OLVListItem(rowObject, "", null);
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        var column = Columns[i] as OLVColumn;
                        var text = column == null ? "" : column.GetText(rowObject);
                        if (i == 0) item.Text = text;
                        else item.SubItems.Add(text);
                    }
                    if (ShowGroups && groupBy != null)
                    {
                        var title = groupBy.GetGroupTitle(rowObject);
                        item.Group = Groups[title] ?? Groups.Add(title, title);
                    }
                    items.Add(item);
                }
            }
            // One AddRange, so a sorted list sorts once rather than on every row.
            Items.AddRange(items.ToArray());
            EndUpdate();
        }

        public void SelectAll()
        {
            BeginUpdate();
            foreach (ListViewItem item in Items) item.Selected = true;
            EndUpdate();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            fillFreeSpace();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            fillFreeSpace();
        }

        /// <summary>
        /// Shares the width left by the other columns equally among the FillsFreeSpace columns,
        /// each at least its MinimumWidth.
        /// </summary>
        private void fillFreeSpace()
        {
            var filling = new List<OLVColumn>();
            int free = ClientSize.Width;
            foreach (ColumnHeader column in Columns)
            {
                var olvColumn = column as OLVColumn;
                if (olvColumn != null && olvColumn.FillsFreeSpace) filling.Add(olvColumn);
                else free -= column.Width;
            }
            foreach (var column in filling)
            {
                column.Width = Math.Max(column.MinimumWidth, free / filling.Count);
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        /// <summary>
        /// Default cell drawing for an owner-drawn list: row background (selection, alternating
        /// colour), the row's image in the first column, then the column renderer's images or the
        /// cell text aligned as the column says.
        /// </summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            var r = e.Bounds;
            if (e.ColumnIndex == 0) r.Width = Columns[0].Width;
            bool selected = e.Item.Selected;

            Color back = e.Item.BackColor;
            if (selected) back = highlightBackgroundColor.IsEmpty ? SystemColors.Highlight : highlightBackgroundColor;
            else if (useAlternatingBackColors && e.ItemIndex % 2 == 1) back = alternateRowBackColor;
            Color fore = !selected ? e.Item.ForeColor
                : highlightForegroundColor.IsEmpty ? SystemColors.HighlightText : highlightForegroundColor;
            using (var brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, r);

            if (e.ColumnIndex == 0 && SmallImageList != null && !string.IsNullOrEmpty(e.Item.ImageKey))
            {
                var image = SmallImageList.Images[e.Item.ImageKey];
                if (image != null) e.Graphics.DrawImage(image, r.X + 2, r.Y + (r.Height - image.Height) / 2);
                r.X += SmallImageList.ImageSize.Width + 4;
                r.Width -= SmallImageList.ImageSize.Width + 4;
            }

            var column = Columns[e.ColumnIndex] as OLVColumn;
            var row = e.Item as OLVListItem;
            if (column != null && column.Renderer != null && row != null)
            {
                column.Renderer.Render(e.Graphics, r, column.GetValue(row.RowObject));
            }
            else
            {
                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                var align = e.ColumnIndex == 0 ? HorizontalAlignment.Left : Columns[e.ColumnIndex].TextAlign;
                if (align == HorizontalAlignment.Right) flags |= TextFormatFlags.Right;
                else if (align == HorizontalAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.Item.Font, r, fore, flags);
            }
            base.OnDrawSubItem(e);
        }
    }
}
