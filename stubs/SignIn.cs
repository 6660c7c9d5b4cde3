// Stand-in for the wider program's login and teaching-plan pages, which are not part of this back end.
// GET or POST signin.axd?UserId=..&LevelId=..&FacultyId=..&SubjectId=..&SectionId=.. puts each value given
// into the session, as those pages do; ?signout=1 clears the session.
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
        if (context.Request["signout"] != null)
        {
            context.Session.Clear();
        }
        foreach (string key in new string[] { "UserId", "LevelId", "FacultyId", "SubjectId", "SectionId" })
        {
            if (context.Request[key] != null)
            {
                context.Session[key] = context.Request[key];
            }
        }
        context.Response.ContentType = "text/plain";
        context.Response.Write("signed in");
    }
}
