/*
 * Lists question rows filtered by four text patterns: description, solution, device and question
 * type. The user can page, edit, delete and export the rows from a GridView. The grid's data
 * source does not survive between requests, so every handler first reloads through QueryByParms
 * using the current filter boxes. Only after that reload does it change the page or edit index and
 * bind again. Deletes and updates go straight to the adapter, keyed by the row's Id data key.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Questions.QuestionsTableAdapters;
using System.IO;

namespace Questions
{
    public class QueryQustions : System.Web.UI.Page
    {
        protected Label Label1;
        protected TextBox TextBox1;
        protected Label Label2;
        protected TextBox TextBox2;
        protected Button Button1;
        protected Label Label3;
        protected TextBox TextBox3;
        protected Label Label4;
        protected TextBox TextBox4;
        protected Button Button2;
        protected GridView GridView1;

        /// <summary>
        /// The adapter is created per request along with the page.
        /// </summary>
        QuestionTableAdapter adp = new QuestionTableAdapter();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Empty filters become "%%" patterns, so the first load lists every row.
                QueryByParms("", "", "", "");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            ExportResultsToExcel();
        }

        /// <summary>
        /// This empty override turns off the check that a control renders inside a server form. The
        /// export renders GridView1 on its own, and that check would otherwise reject it.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The data is reloaded first so the grid has rows to page through. The new index is
            // then applied and bound.
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);            
            GridView1.PageIndex = e.NewPageIndex;
            GridView1.DataBind();
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The key comes from DataKeyNames, which QueryByParms sets to "Id". The value is
            // parsed as an int, and the query afterwards removes the deleted row from view.
            adp.Delete(int.Parse(GridView1.DataKeys[e.RowIndex].Value.ToString()));
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
        }

        protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
            // The edit index is applied after reloading, so the rebind renders that row with edit
            // text boxes.
            GridView1.EditIndex = e.NewEditIndex;
            GridView1.DataBind();
        }

        protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
            // An edit index of -1 leaves edit mode, so all rows render read-only.
            GridView1.EditIndex = -1;
            GridView1.DataBind();
        }

        protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The edit text boxes are read by fixed cell position, so the grid's column order must
            // stay in step with these indexes. Cells feed Update in Insert's order, not column
            // order: cell 4 goes eighth, cell 13 tenth, cell 14 eleventh and cell 12 twelfth. Cell
            // 14 must hold text that DateTime.Parse accepts, or it throws. The final argument is
            // the row's Id key.
            adp.Update(((TextBox)GridView1.Rows[e.RowIndex].Cells[3].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[5].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[6].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[7].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[8].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[9].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[10].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[4].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[11].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[13].Controls[0]).Text.ToString().Trim(),
                DateTime.Parse(((TextBox)GridView1.Rows[e.RowIndex].Cells[14].Controls[0]).Text.ToString().Trim()),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[12].Controls[0]).Text.ToString().Trim(),
                ((TextBox)GridView1.Rows[e.RowIndex].Cells[15].Controls[0]).Text.ToString().Trim(),
                int.Parse(GridView1.DataKeys[e.RowIndex].Value.ToString()));
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
            // After saving, the grid leaves edit mode and shows the refreshed rows.
            GridView1.EditIndex = -1;
            GridView1.DataBind();
        }

        private void ExportResultsToExcel()
        {
            Response.Clear();
            // The hh format is a 12-hour clock, so a morning export and an afternoon export at the
            // same clock time get the same file name.
            Response.AddHeader("content-disposition", "attachment;filename=Results"+ DateTime.Now.ToString("yyyyMMddhhmmss") + ".xls");
            Response.Charset = "UTF-8";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "application/ms-excel";
            this.EnableViewState = false;
            StringWriter oStringWriter = new StringWriter();
            System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
            // Paging is turned off and the data reloaded, so every matching row is rendered, not
            // just the current page.
            GridView1.AllowPaging = false;
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
            // The grid is rendered to HTML in memory. That markup is the whole file body that
            // Excel opens.
            GridView1.RenderControl(oHtmlTextWriter);
            Response.Write(oStringWriter.ToString());
            // Ending the response sends only the grid markup and stops the rest of the page from
            // rendering.
            Response.End();
            GridView1.AllowPaging = true;
            QueryByParms(TextBox1.Text, TextBox2.Text, TextBox3.Text, TextBox4.Text);
        }

        private void QueryByParms(string questionDesc, string soluction, string device, string questionType)
        {
            // Each filter is wrapped in % wildcards for substring matching. For example, a device
            // filter of "CT" is passed as "%CT%".
            GridView1.DataSource = adp.GetDataByDescriptionSoluctionDeviceQuestionType("%" + questionDesc + "%", "%" + soluction + "%", "%" + device + "%", "%" + questionType + "%");
            // The key names are set on every bind so that DataKeys[rowIndex] yields the Id used by
            // the delete and update handlers.
            GridView1.DataKeyNames = new string[] { "Id" };
            GridView1.DataBind();
        }
    }
}
