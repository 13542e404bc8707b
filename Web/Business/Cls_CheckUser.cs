/*
 * Reads one user group's add, view, modify and delete rights for a menu from usergroup_rights.
 */
using System.Data;
using BusinessAccessLayer;

public class Cls_CheckUser
{
    public DataSet checkRights(int menuId, int userGroupId, string pageName)
    {
        return DataAccess.GetDataSet("select addprv, viewprv, modifyprv, deleteprv from usergroup_rights where menu_id = ? and usergroup_id = ?", menuId, userGroupId);
    }
}
