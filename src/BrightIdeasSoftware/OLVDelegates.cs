/*
 * Declares delegate types for callbacks that receive a row object, row index, list item or column
 * and return or store a value, check state, group key, title, image or drawing result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Delegates
    /// </summary>

    public delegate object AspectGetterDelegate(object rowObject);
    public delegate void AspectPutterDelegate(object rowObject, object newValue);
    public delegate string AspectToStringConverterDelegate(object value);
    public delegate bool CheckStateGetterDelegate(object rowObject);
    /// <summary>
    /// Returns a CheckState, so the callee reports the state it ends up with rather than only
    /// taking newValue.
    /// </summary>
    public delegate CheckState CheckStatePutterDelegate(object rowObject, CheckState newValue);
    public delegate object GroupKeyGetterDelegate(object rowObject);
    public delegate string GroupKeyToTitleConverterDelegate(object groupKey);
    public delegate object ImageGetterDelegate(object rowObject);
    public delegate bool RenderDelegate(EventArgs e, Graphics g, Rectangle r, object rowObject);
    public delegate void RowFormatterDelegate(OLVListItem olvItem);
    /// <summary>
    /// Maps an integer row index to its row object.
    /// </summary>
    public delegate object RowGetterDelegate(int rowIndex);
    public delegate void SortDelegate(OLVColumn column, SortOrder sortOrder);
}
