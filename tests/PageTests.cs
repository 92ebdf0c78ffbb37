/*
 * Drives the running site over HTTP and checks what it returns. Each test gets a page, posts it
 * back with some fields changed, and reads the result through regular expressions. Rows are told
 * apart by a tag that includes the run's ticks, so searches find only rows that this run added.
 * The paging and export tests share one lazily created set of eleven rows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Questions.Tests
{
    // What the two pages do, through the site that `make test` starts, posting the forms back as a browser does.
    public class PageTests
    {
        /// <summary>
        /// A single static client is shared by every test, so all requests go to the same fixed
        /// address.
        /// </summary>
        static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        /// <summary>
        /// Because the tag is unique to this run, rows left in the database by earlier runs never
        /// match a search.
        /// </summary>
        static readonly string Run = DateTime.Now.Ticks.ToString();
        // Eleven questions whose descriptions share one tag: one more than a grid page.
        static readonly Lazy<string> Paged = new Lazy<string>(() => { for (int i = 0; i <= 10; i++) Add("paged" + Run + "x" + i); return "paged" + Run; });

        static HttpResponseMessage Send(string page, string html, params string[] fields)
        {
            var form = new System.Collections.Generic.Dictionary<string, string>();
            // Copying every non-submit input, including the hidden state fields, makes the post
            // look like the page's own postback. Submit inputs are left out so that only the
            // button the caller names counts as pressed.
            foreach (Match input in Regex.Matches(html, "<input (?![^>]*type=\"submit\")[^>]*>"))
                form[Attribute(input.Value, "name")] = WebUtility.HtmlDecode(Attribute(input.Value, "value"));
            // The fields come as name and value pairs that overwrite the copied inputs; an odd
            // count would read past the end of the array.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            return Client.PostAsync(page, new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>
        /// Returns an empty string when the tag has no such attribute, because a failed match's
        /// group value is empty.
        /// </summary>
        static string Attribute(string tag, string name) => Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value;
        static string Get(string page) => Client.GetStringAsync(page).Result;
        static string Post(string page, string html, params string[] fields) => Send(page, html, fields).Content.ReadAsStringAsync().Result;
        /// <summary>
        /// Posts the event that a grid link raises, with an argument such as Page$2, Edit$0 or
        /// Delete$0.
        /// </summary>
        static string Command(string html, string argument) => Post("QueryQuestions.aspx", html, "__EVENTTARGET", "GridView1", "__EVENTARGUMENT", argument);

        // Fills the page's text box i with tag-i and presses the button.
        static string Add(string tag, string button = "Button1", string html = null)
        {
            html = html ?? Get("AddQuestion.aspx");
            // Boxes are numbered in page order, so the first box gets tag-0, the second tag-1, and
            // so on.
            var boxes = Regex.Matches(html, "name=\"(TextBox\\w+)\"").Select((box, i) => new[] { box.Groups[1].Value, tag + "-" + i });
            return Post("AddQuestion.aspx", html, boxes.SelectMany(box => box).Concat(new[] { button, "x" }).ToArray());
        }

        static string Search(params string[] filters) =>
            Post("QueryQuestions.aspx", Get("QueryQuestions.aspx"), filters.SelectMany((filter, i) => new[] { "TextBox" + (i + 1), filter }).Concat(new[] { "Button1", "x" }).ToArray());

        // The grid's data rows, each as its cells.
        static string[][] Rows(string html) => Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline).Select(row => row.Groups[1].Value).Where(row => row.Contains("Delete$"))
            .Select(row => Regex.Matches(row, "<td>(.*?)</td>").Select(cell => WebUtility.HtmlDecode(cell.Groups[1].Value)).ToArray()).ToArray();

        [Fact]
        public void AddStoresEveryBoxInItsColumnAndClearsTheForm()
        {
            string tag = "add" + Run;
            string page = Add(tag);
            Assert.Contains("新问题提交成功", page);
            Assert.DoesNotContain(tag, page);
            string[] cells = Rows(Search(tag)).Single();
            // Cells 3 to 13 hold boxes 0 to 10, cell 14 holds the date and cell 15 holds box 11,
            // so the date is skipped here.
            Assert.Equal(Enumerable.Range(0, 12).Select(i => tag + "-" + i), cells.Skip(3).Where((cell, i) => i != 11));
            // The calendar was left untouched, so the stored date is today.
            Assert.Equal(DateTime.Today, DateTime.Parse(cells[14]));
        }

        [Fact]
        public void ClearEmptiesTheBoxesAndSetsTheCalendarBackToToday()
        {
            string tag = "clear" + Run;
            // Raises a Calendar1 event first so that the date no longer has its default value,
            // which Button2 must then reset.
            string page = Post("AddQuestion.aspx", Get("AddQuestion.aspx"), "__EVENTTARGET", "Calendar1", "__EVENTARGUMENT", "9000");
            page = Add(tag, "Button2", page);
            Assert.DoesNotContain(tag, page);
            // Adding from the cleared page shows which date the calendar now holds.
            Add(tag, "Button1", page);
            Assert.Equal(DateTime.Today, DateTime.Parse(Rows(Search(tag)).Single()[14]));
        }

        [Fact]
        public void FirstVisitListsTheQuestionsPageByPage()
        {
            _ = Paged.Value;
            string page = Get("QueryQuestions.aspx");
            // Eleven tagged rows exist but only ten are shown, and the pager offers a second page.
            Assert.Equal(10, Rows(page).Length);
            Assert.Contains("Page$2", page);
        }

        [Fact]
        public void SearchNeedsAllFourFiltersToMatch()
        {
            string tag = "search" + Run;
            Add(tag);
            // The fourth filter matches box 5's value only, so replacing it with box 4's value
            // returns nothing even though the other three filters still match.
            Assert.Equal(tag + "-0", Rows(Search(tag + "-0", tag + "-1", tag + "-2", tag + "-5")).Single()[3]);
            Assert.Empty(Rows(Search(tag + "-0", tag + "-1", tag + "-2", tag + "-4")));
        }

        [Fact]
        public void PagerShowsTheChosenPageOfTheSearch()
        {
            string page = Search(Paged.Value);
            Assert.Equal(10, Rows(page).Length);
            Assert.Equal(Paged.Value + "x10-0", Rows(Command(page, "Page$2")).Single()[3]);
        }

        [Fact]
        public void EditShowsTextBoxesAndCancelShowsTheRowAgain()
        {
            string tag = "edit" + Run;
            Add(tag);
            string page = Command(Search(tag), "Edit$0");
            // In edit mode the row's values sit inside text boxes, and the row has no Delete$
            // link, so Rows finds no data row.
            Assert.Contains("value=\"" + tag + "-11\"", page);
            Assert.Empty(Rows(page));
            Assert.Equal(tag + "-11", Rows(Command(page, "Cancel$0")).Single()[15]);
        }

        [Fact]
        public void UpdateStoresEachEditedCell()
        {
            string tag = "update" + Run;
            Add(tag);
            string page = Command(Search(tag), "Edit$0");
            string[] boxes = Regex.Matches(page, "name=\"(GridView1[^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();
            // The Update link's postback target is read from its HTML-encoded __doPostBack call.
            string update = Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">Update").Groups[1].Value;
            // The twelfth edit box is the date column, so it is given a date that can be parsed
            // instead of a tag.
            string[] values = boxes.Select((box, i) => i == 11 ? "2020-02-02" : tag + "u" + i).ToArray();
            page = Post("QueryQuestions.aspx", page, boxes.SelectMany((box, i) => new[] { box, values[i] }).Concat(new[] { "__EVENTTARGET", update }).ToArray());
            // The date cell is rewritten as yyyy-MM-dd so it can be compared with the text that
            // was posted.
            Assert.Equal(values, Rows(page).Single().Skip(3).Select((cell, i) => i == 11 ? DateTime.Parse(cell).ToString("yyyy-MM-dd") : cell));
        }

        [Fact]
        public void DeleteRemovesTheRow()
        {
            string tag = "delete" + Run;
            Add(tag);
            Assert.Empty(Rows(Command(Search(tag), "Delete$0")));
        }

        [Fact]
        public void ExportSendsEveryMatchingRowAsAnXlsAttachment()
        {
            // Button2 is pressed on a page of search results and the raw response is kept so that
            // its headers can be checked.
            HttpResponseMessage response = Send("QueryQuestions.aspx", Search(Paged.Value), "Button2", "x");
            Assert.Equal("attachment", response.Content.Headers.ContentDisposition.DispositionType);
            Assert.EndsWith(".xls", response.Content.Headers.ContentDisposition.FileName);
            // The export holds all eleven matches, not just the grid's first page of ten.
            Assert.Equal(11, Rows(response.Content.ReadAsStringAsync().Result).Length);
        }
    }
}
