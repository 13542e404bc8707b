/*
 * Stores the given menu and menu id in the current request's session.
 */
using System.Web;

public class cls_Common
{
    public void menu(string menu, string menuId)
    {
        HttpContext.Current.Session["Menu"] = menu;
        HttpContext.Current.Session["MenuId"] = menuId;
    }
}
