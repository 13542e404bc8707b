/*
 * Base class for the site's pages. CheckPages sends a visitor whose session has no EmpAutoID to
 * the forms login page. Message shows text as a browser alert once the page loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace Base
{
    public class BasePage : Page
    {
        protected virtual void Page_Load(object sender, EventArgs e)
        {
        }

        protected void CheckPages(int pageId)
        {
            if (Session["EmpAutoID"] == null)
            {
                FormsAuthentication.RedirectToLoginPage();
                // Ending the response stops the rest of the page from running after the redirect.
                Response.End();
            }
        }

        protected void Message(string text)
        {
            // JavaScriptStringEncode escapes quotes and line breaks, so the text cannot close the
            // alert's string literal.
            ScriptManager.RegisterStartupScript(this, GetType(), "Message", "alert('" + HttpUtility.JavaScriptStringEncode(text) + "');", true);
        }
    }
}
