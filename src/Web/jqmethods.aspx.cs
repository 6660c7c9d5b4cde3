using System;
using NSLog;
using NsCAPDAL;
using NsStudent;
using NsCommonDAL;

public partial class jqmethods : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {

    }

}
