// Stand-in for the product's sign-in, which is not among the files: puts the user of the query string into the session.
using System.Web;
using System.Web.SessionState;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        var query = context.Request.QueryString;
        if (string.IsNullOrEmpty(query["EmpAutoID"]))
        {
            context.Response.StatusCode = 401;
            context.Response.SuppressFormsAuthenticationRedirect = true;
            context.Response.Write("Sign in with ?EmpAutoID=1&userGroup_Id=1&UserGroupName=Admin");
            return;
        }
        foreach (var key in new[] { "EmpAutoID", "userGroup_Id", "UserGroupName" })
            context.Session[key] = query[key];
        context.Session["Session_ActiveLanguage"] = "Resources.English";
        context.Response.Redirect(query["ReturnUrl"] ?? "~/Masters_Landmarks.aspx");
    }
}
