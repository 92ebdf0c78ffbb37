/*
 * Collects one new question record from a form of text boxes and a calendar, and saves it as a
 * single row through the QuestionTableAdapter. On first load, and after every submit or reset,
 * ClearContent blanks every input and preselects the current date. This means each entry starts
 * from an empty form. Button1 saves and then clears, while Button2 only clears.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Questions;
using Questions.QuestionsTableAdapters;

namespace Questions
{
    public class QuestionsAdd : System.Web.UI.Page
    {
        protected Panel Panel1;
        protected Label Label1;
        protected TextBox TextBoxDesc;
        protected Label Label2;
        protected TextBox TextBoxSlouction;
        protected Label Label3;
        protected TextBox TextBoxDevice;
        protected Label Label4;
        protected TextBox TextBoxDeviceBand;
        protected Label Label5;
        protected TextBox TextBoxDeviceType;
        protected Label Label6;
        protected TextBox TextBoxQuestionType;
        protected Label Label7;
        protected TextBox TextBoxSoftWareName;
        protected Label Label8;
        protected TextBox TextBoxCommitVersion;
        protected Label Label9;
        protected TextBox TextBoxResoverVersion;
        protected Label Label10;
        protected TextBox TextBoxHospital;
        protected Label Label11;
        protected TextBox TextBoxResover;
        protected Label Label12;
        protected Calendar Calendar1;
        protected Label Label13;
        protected TextBox TextBoxComment;
        protected Button Button1;
        protected Button Button2;

        /// <summary>
        /// A fresh adapter is created with each page instance, and so with each request. No
        /// connection state carries over between postbacks.
        /// </summary>
        QuestionTableAdapter m_adp = new QuestionTableAdapter();

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs only on the first request. On postbacks the controls hold the posted
            // values, and Button1_Click reads those values, so clearing them here would lose the
            // input.
            if (!IsPostBack)
            {
                ClearContent();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The argument order must match the adapter's Insert signature rather than the form
            // layout. The solution box goes eighth, after the commit version, and the calendar
            // date goes eleventh, before the hospital.
            m_adp.Insert(TextBoxDesc.Text, TextBoxDevice.Text, TextBoxDeviceBand.Text,TextBoxDeviceType.Text,TextBoxQuestionType.Text,TextBoxSoftWareName.Text,
                TextBoxCommitVersion.Text,TextBoxSlouction.Text,TextBoxResoverVersion.Text,TextBoxResover.Text, Calendar1.SelectedDate, TextBoxHospital.Text,TextBoxComment.Text);
            // This writes an inline script so the browser shows a confirmation alert once the
            // insert has returned without throwing.
            Response.Write("<script>window.alert('恭喜，新问题提交成功，按【确定】继续提交！') </script>");
            // Clearing happens after the insert, so the saved values are gone from the form before
            // the next entry.
            ClearContent();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            ClearContent();
        }

        private void ClearContent()
        {
            TextBoxDesc.Text = string.Empty;
            TextBoxDevice.Text = string.Empty;
            TextBoxDeviceBand.Text = string.Empty;
            TextBoxDeviceType.Text = string.Empty;
            TextBoxQuestionType.Text = string.Empty;
            TextBoxSoftWareName.Text = string.Empty;
            TextBoxCommitVersion.Text = string.Empty;
            TextBoxSlouction.Text = string.Empty;
            TextBoxResoverVersion.Text = string.Empty;
            TextBoxResover.Text = string.Empty;
            // Preselecting today means Insert always gets a date, even if the user never clicks
            // the calendar.
            Calendar1.SelectedDate = DateTime.Now;
            TextBoxHospital.Text = string.Empty;
            TextBoxComment.Text = string.Empty;
        }
    }
}
