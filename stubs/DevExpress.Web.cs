// Stand-in for DevExpress.Web, which no registry serves: a plain grid with only what Masters_Landmarks and its markup use.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public enum GridViewRowType { Data }

    public class GridViewDataColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }
    }

    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        public object DataItem { get; set; }
        public int DataItemIndex { get; set; }
        public int DisplayIndex { get { return DataItemIndex; } }
    }

    public class GridViewStyles
    {
        /// <summary>
        /// CssFilePath is only stored and Render links no style sheet, unlike DevExpress, where it
        /// names the CSS file that styles the grid.
        /// </summary>
        public string CssFilePath { get; set; }
    }

    /// <summary>
    /// UnselectAll here does nothing, unlike DevExpress, where it clears the grid's selected rows.
    /// </summary>
    public class GridViewSelection
    {
        // The grid keeps no selection of its own: the page ticks rows with its own check boxes.
        public void UnselectAll()
        {
        }
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        public GridViewRowType RowType { get; set; }
        public int VisibleIndex { get; set; }
        internal DataRowView Row;

        public object GetValue(string fieldName)
        {
            return Row[fieldName];
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class ASPxGridView : Control, INamingContainer
    {
        DataView rows;

        public string KeyFieldName { get; set; }
        public object DataSource { get; set; }
        public GridViewStyles Styles { get; } = new GridViewStyles();
        public GridViewSelection Selection { get; } = new GridViewSelection();
        public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridViewDataColumn> Columns { get; } = new List<GridViewDataColumn>();

        // Each row is made again on every DataBind, named after its key, so that its links raise their events on postback.
        public override void DataBind()
        {
            rows = (DataSource as DataSet)?.Tables[0].DefaultView ?? ((DataTable)DataSource).DefaultView;
            Controls.Clear();
            for (int i = 0; i < rows.Count; i++)
            {
                var row = new GridViewDataItemTemplateContainer { ID = "r" + rows[i][KeyFieldName], DataItem = rows[i], DataItemIndex = i, EnableViewState = false };
                Controls.Add(row);
                foreach (var column in Columns)
                {
                    var cell = new PlaceHolder();
                    row.Controls.Add(cell);
                    if (column.DataItemTemplate != null)
                        column.DataItemTemplate.InstantiateIn(cell);
                    else
                        cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(Convert.ToString(rows[i][column.FieldName]))));
                }
                row.DataBind();
                // Only data rows raise HtmlRowCreated here, always with RowType Data; DevExpress
                // also raises it for other kinds of row.
                HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs { RowType = GridViewRowType.Data, VisibleIndex = i, Row = rows[i] });
            }
        }

        public object GetRowValuesByKeyValue(object keyValue, string fieldName)
        {
            return rows.Cast<DataRowView>().Where(r => Convert.ToString(r[KeyFieldName]) == Convert.ToString(keyValue)).Select(r => r[fieldName]).FirstOrDefault();
        }

        /// <summary>
        /// The column argument is ignored and the whole row is searched, unlike DevExpress, which
        /// looks only in that column's cell template.
        /// </summary>
        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            return Controls[visibleIndex].FindControl(id);
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), Columns.Select(c => c.Visible).ToArray());
        }

        protected override void LoadViewState(object state)
        {
            var pair = (Pair)state;
            base.LoadViewState(pair.First);
            var visible = (bool[])pair.Second;
            for (int i = 0; i < visible.Length; i++)
                Columns[i].Visible = visible[i];
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table id=\"" + ClientID + "\" border=\"1\"><tr>");
            foreach (var column in Columns.Where(c => c.Visible))
                writer.Write("<th>" + HttpUtility.HtmlEncode(column.Caption) + "</th>");
            writer.Write("</tr>");
            foreach (Control row in Controls)
            {
                writer.Write("<tr>");
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (!Columns[i].Visible)
                        continue;
                    writer.Write("<td>");
                    row.Controls[i].RenderControl(writer);
                    writer.Write("</td>");
                }
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }
    }
}
