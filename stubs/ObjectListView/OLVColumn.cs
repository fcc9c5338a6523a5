// Stands in for ObjectListView's OLVColumn: a details column whose cells show an aspect of the row
// object, read by reflection through a dotted property path such as "Rating.StarRating".
using System;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        private string aspectName = null;
        private bool fillsFreeSpace = false;
        private bool isEditable = true;
        private int minimumWidth = 0;
        private bool useInitialLetterForGroup = false;
        private MultiImageRenderer renderer = null;
        private uint[] groupValues = null;
        private string[] groupDescriptions = null;

        /// <summary>Dotted path of properties (or fields) read from the row object; null shows nothing.</summary>
        public string AspectName
        {
            get { return aspectName; }
            set { aspectName = value; }
        }

        /// <summary>Whether the column takes a share of the list's width left over by the other columns.</summary>
        public bool FillsFreeSpace
        {
            get { return fillsFreeSpace; }
            set { fillsFreeSpace = value; }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; }
        }

        /// <summary>Smallest width the column gets when it fills free space.</summary>
        public int MinimumWidth
        {
            get { return minimumWidth; }
            set { minimumWidth = value; }
        }

        /// <summary>Groups rows by the first letter of their text when the list shows groups.</summary>
        public bool UseInitialLetterForGroup
        {
            get { return useInitialLetterForGroup; }
            set { useInitialLetterForGroup = value; }
        }

        /// <summary>Draws the cells of an owner-drawn list instead of their text.</summary>
        public MultiImageRenderer Renderer
        {
            get { return renderer; }
            set { renderer = value; }
        }

        /// <summary>
        /// Groups rows by value ranges: below values[0] is descriptions[0], from values[i-1] up to
        /// values[i] is descriptions[i], and values[last] and above is the last description.
        /// </summary>
        public void MakeGroupies(uint[] values, string[] descriptions)
        {
            if (values.Length + 1 != descriptions.Length)
                throw new ArgumentException("descriptions must have one more element than values.");
            groupValues = values;
            groupDescriptions = descriptions;
        }

        internal object GetValue(object rowObject)
        {
            if (string.IsNullOrEmpty(aspectName)) return null;
            object value = rowObject;
            foreach (var name in aspectName.Split('.'))
            {
                if (value == null) return null;
                var type = value.GetType();
                var property = type.GetProperty(name);
                if (property != null) value = property.GetValue(value, null);
                else value = type.GetField(name)?.GetValue(value);
            }
            return value;
        }

        internal string GetText(object rowObject)
        {
            return Convert.ToString(GetValue(rowObject)) ?? "";
        }

        internal string GetGroupTitle(object rowObject)
        {
            if (groupValues != null)
            {
                double v;
                if (!double.TryParse(GetText(rowObject), out v)) return "";
                int i = 0;
                while (i < groupValues.Length && v >= groupValues[i]) i++;
                return groupDescriptions[i];
            }
            string text = GetText(rowObject);
            return useInitialLetterForGroup && text.Length > 0 ? text.Substring(0, 1).ToUpper() : text;
        }
    }
}
