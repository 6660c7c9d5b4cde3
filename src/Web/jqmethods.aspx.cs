using System;
using NsCAPDAL;
using NsCommonDAL;

public partial class jqmethods : System.Web.UI.Page
{

}
