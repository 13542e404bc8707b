using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Masters_Landmarks
{
    protected SiteMapPath site;
    protected UpdatePanel updPanel;
    protected DropDownList ddlType;
    protected TextBox txtLocationName, txtRadius, txtLocationDesc, txtstreet, txtcity, txtstate, txtCountry, txtlat, txtlong;
    protected Button btnAddress, btnCancel;
    protected LinkButton lnkbtnSave, lnkbtnDelete;
    protected HiddenField hdnSelectRow;
    protected Label lblfenchType, lblLocat, lblDescript, lblAddress, lbllatelng, lbl_IndicatesMandatoryFields;
    protected DevExpress.Web.ASPxGridView grvLandmarks;
}
