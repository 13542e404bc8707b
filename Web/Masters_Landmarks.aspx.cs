/*
 * Manages a page of landmarks, each located either by a street address or by a latitude/longitude
 * pair with an optional radius, listed in a DevExpress grid. Page_Load reads session values. On
 * the first request it checks rights, localizes labels, registers the map scripts and fills the
 * type list, and on every request it rebinds the grid. Edit state lives in ViewState: "Id" marks
 * an edit in progress and "strEditLandMarkId" holds the row key passed to the save call, and
 * ClearFields resets both. Rights cached in ViewState ("CanAdd", "CanView") gate grid binding and
 * form enabling, and most handlers end by registering client script that re-shows the right inputs
 * and the map.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Net.Mail;
using DevExpress.Web;
using System.Web.Script.Serialization;
using System.Security.Cryptography;

public partial class Masters_Landmarks : Base.BasePage
    {
        /// <summary>
        /// Built on each request from the session's active language name and read with the current
        /// thread culture in ci.
        /// </summary>
        private ResourceManager rm;
        private CultureInfo ci;
        private int EmployeeID;
        private string source_Language;
        private int isTriggered;
        private int intIndividualUser;
        /// <summary>
        /// Overwritten for each data row in grvLandmarks_HtmlRowCreated, so after binding it holds
        /// the key of the last row created.
        /// </summary>
        private long geoLandMarkID;
        private string callbackResult;

        EmployeeEventData objEmployee = new EmployeeEventData();
        cls_Common objcommon = new cls_Common();
        Cls_CheckUser objCheckUser = new Cls_CheckUser();
        DemoVersion objDemoVersion = new DemoVersion();
        DataSet ds_Checkuser = new DataSet();
        LeaveEventData objLeave = new LeaveEventData();
        Licensing objLicense = new Licensing();
        String strScript = string.Empty;
        ResetPwd obj_ResetPwd = new ResetPwd();
        Email_Triggering objEmail = new Email_Triggering();
        Geofencing objgeo = new Geofencing();
        private string gstrUserGroupName = string.Empty;

        /// <summary>
        /// Runs the base page load first, then reads the session values the handlers rely on; a
        /// missing EmpAutoID converts to 0.
        /// </summary>
        protected override void Page_Load(System.Object sender, System.EventArgs e)
        {
            base.Page_Load(sender, e);
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
            grvLandmarks.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            // First-request setup only; UserRights may redirect away before the later steps run.
            if (!Page.IsPostBack)
            {
                CheckPages(18);
                UserRights();
                LoadStrings(ci);
                Session["Level"] = string.Empty;
                Session["EmployeeData"] = null;
                objcommon.menu("Configuration", "286");

                StringBuilder scrp1 = new StringBuilder();
                // The script URL comes from the googleMapKey app setting, which must exist, since
                // ToString on a missing setting throws.
                scrp1.Append("<script type='text/javascript' src='" + ConfigurationManager.AppSettings["googleMapKey"].ToString() + "'></script>");
                Page.ClientScript.RegisterStartupScript(GetType(), "scriptsKey", scrp1.ToString());
                string strLoadMap = "";
                strLoadMap += "<script language='javascript'>";
                strLoadMap += "loadMapControl();";
                strLoadMap += "</script>";
                // Registered after the API script tag so the map loader follows it in the page's
                // startup scripts.
                Page.RegisterStartupScript("MaxLengthh", strLoadMap);



                // Fills the type list before ClearFields, which sets its selected index to 0 and
                // clears any edit state.
                GetLandmarkStatus();
                ClearFields(this);

            }
            // Rebinds on postbacks too, so the grid has its rows when the edit handler reads
            // values by key.
            BindGridview(0);
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        /// <summary>
        /// Fetches the rights for page 286 and the session's user group, keeps the DataSet in
        /// ViewState and applies each privilege to the page controls.
        /// </summary>
        private void UserRights()
        {

            if (ViewState["vs_ds_Checkuser"] == null)
            {
                ds_Checkuser = objCheckUser.checkRights(286, Convert.ToInt32(Session["userGroup_Id"]), "");
                ViewState["vs_ds_Checkuser"] = ds_Checkuser;
            }
            else
            {
                ds_Checkuser = (DataSet)ViewState["vs_ds_Checkuser"];
            }

            // Only the first row is read; a privilege counts as granted only when it is non-null
            // and equal to 1, so null or any other value denies it.
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {

                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    lnkbtnSave.Visible = true;
                    ViewState["CanAdd"] = true;
                }
                else
                {
                    lnkbtnSave.Visible = false;
                    ViewState["CanAdd"] = false;
                }

                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                {                    
                    // The stored flag is checked by BindGridview on every later bind.
                    ViewState["CanView"] = true;
                }
                else
                {
                    ViewState["CanView"] = false;
                    grvLandmarks.Visible = false;
                }

                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    // Columns are addressed by index, so reordering the grid's columns changes
                    // which ones indexes 12 and 13 toggle.
                    grvLandmarks.Columns[12].Visible = true;
                }
                else
                {
                    grvLandmarks.Columns[12].Visible = false;
                }

                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    // The delete privilege controls both the bulk delete button and the per-row
                    // column 13.
                    lnkbtnDelete.Visible = true;
                    grvLandmarks.Columns[13].Visible = true;
                }
                else
                {
                    lnkbtnDelete.Visible = false;
                    grvLandmarks.Columns[13].Visible = false;
                }

            }
            else
            {
                // No rights row means no access; Response.Redirect with one argument ends the
                // response, so the rest of the load does not run.
                Response.Redirect("MasterLandingPage.aspx");
            }
        }

        /// <summary>
        /// Sets the label and button texts from the resource set for the given culture; GetString
        /// returns null for a missing key, which leaves that text empty.
        /// </summary>
        private void LoadStrings(CultureInfo ci)
        {
            lblfenchType.Text = rm.GetString("fenchType", ci);
            lblLocat.Text = rm.GetString("LocationName", ci);
            lblDescript.Text = rm.GetString("Description", ci);
            lblAddress.Text = rm.GetString("Address", ci);
            lbllatelng.Text = rm.GetString("LatLng", ci);
            btnAddress.Text = rm.GetString("LocateMe", ci);
            lnkbtnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
            lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
            btnCancel.Text = rm.GetString("btn_Cancel", ci);
        }

        /// <summary>
        /// Checks run in order: name, then the fields the selected type needs, then a duplicate
        /// name, then radius. Any failure shows a message and returns before anything is saved.
        /// </summary>
        protected void lnkbtnSave_Click(object sender, EventArgs e)
        {
            if (this.txtLocationName.Text == string.Empty)
            {
                Message("Enter Location Name");
                return;
            }
            // "addr" requires the street field and "ltlng" requires both latitude and longitude;
            // any other value skips these checks.
            if (this.ddlType.SelectedItem.Value == "addr")
            {
                if (this.txtstreet.Text == string.Empty)
                {
                    Message("Enter Address");
                    return;
                }
            }
            else if (this.ddlType.SelectedItem.Value == "ltlng")
            {
                if (this.txtlat.Text == string.Empty)
                {
                    Message("Enter Address");
                    return;
                }
                else if (this.txtlong.Text == string.Empty)
                {
                    Message("Enter Address");
                    return;
                }
            }

                // When adding, the trimmed name is checked; while editing ("Id" set), an empty
                // string is passed instead.
                bool IsBlnRtn = objgeo.CheckDuplicateLandmarkName((this.ViewState["Id"] == null) ? this.txtLocationName.Text.Trim() : "");
                if (IsBlnRtn)
                {
                    // The alert also re-runs showControls with the dropdown's current index and
                    // SetCenter so the client form still matches the selected type. The hard-coded
                    // element id depends on the master page's naming containers.
                    string strScript = "<script>alert('Given Location Name is already available, please give some other name');" + "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);" + "SetCenter();" + "</script>";
                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "regJSDupLandmark", strScript, false);
                    txtLocationName.Focus();
                    return;
                }

                // Blank gives 0; "150" gives 150; "12.5" or "abc" fails TryParse and stops the
                // save with a message.
                int radius;
                if (this.txtRadius.Text == "")
                {
                    radius = 0;
                }
                else if (!int.TryParse(this.txtRadius.Text, out radius))
                {
                    Message("Enter valid Radius");
                    return;
                }

                // Mode "I" (insert) when no edit is in progress, otherwise "U", with the edited
                // key converted to Int64, or 0 on insert; the employee id goes as a string from
                // the session.
                objgeo.InsertGeoLocationDetails(this.ddlType.SelectedItem.Value, this.txtLocationName.Text, radius, this.txtLocationDesc.Text, this.txtstreet.Text, this.txtcity.Text, this.txtstate.Text, this.txtCountry.Text, this.txtlat.Text, this.txtlong.Text, Convert.ToString(Session["EmpAutoID"]), this.ViewState["Id"] == null ? "I" : "U", this.ViewState["strEditLandMarkId"] == null ? 0 : Convert.ToInt64(this.ViewState["strEditLandMarkId"]));
            // The message is chosen while "Id" is still set; it must come before ClearFields
            // below, which nulls it.
            if (this.ViewState["Id"] == null)
            {
                AlertMessage("add");
            }
            else
            {
                AlertMessage("modify");
            }
            // Rebinds to show the saved row, then clears the form so the next save is an insert.
            BindGridview(0);
            ClearFields(this);
        }
        /// <summary>
        /// "add" picks the saved text and any other value picks the modified text. The key "Alert"
        /// is also used by ibDelete_Click, and a second registration with the same type and key in
        /// one request is ignored.
        /// </summary>
        void AlertMessage(string isAddOrupdate)
        {
            string strScript = "";
            strScript += "<script language='javascript'>";
            string m = (isAddOrupdate == "add") ? "Location Details Saved Successfully" : "Location Details Modified Successfully";
            strScript += "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";
            strScript += "alert('" + m + "');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
        }
        /// <summary>
        /// A stored CanView of false hides the grid and returns; a null flag lets binding proceed.
        /// Every caller shown passes 0. When no tables come back, the grid keeps its previous
        /// state.
        /// </summary>
        public void BindGridview(int landMarkID)
        {
            if (ViewState["CanView"] != null && !(Convert.ToBoolean(ViewState["CanView"])))
            {
                grvLandmarks.Visible = false;
                return;
            }

            DataSet ds = objgeo.GetLandmarkDetails(landMarkID);
            if (ds.Tables.Count > 0)
            {
                grvLandmarks.Visible = true;
                grvLandmarks.DataSource = ds;
                grvLandmarks.DataBind();
            }
        }

        
        /// <summary>
        /// Items are added only when the list is empty, so repeat calls do not duplicate them;
        /// index 0 is "addr" and index 1 is "ltlng", an order ibEdit_Click and ClearFields rely on.
        /// </summary>
        public void GetLandmarkStatus()
        {
            if (this.ddlType.Items.Count == 0)
            {
                ListItem item = new ListItem();
                item.Text = "Street Address";
                item.Value = "addr";
                ddlType.Items.Add(item);
                ListItem item1 = new ListItem();
                item1.Text = "Map Coordinates";
                item1.Value = "ltlng";
                ddlType.Items.Add(item1);
                ddlType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Makes a server round trip only to register script that re-shows the inputs for the
        /// selected type and calls showAddress.
        /// </summary>
        protected void btnAddress_Click(object sender, EventArgs e)
        {
            var strScript = "<script>";
            strScript += "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";          
            strScript += "showAddress(); ";
            strScript += "</script>";

            ScriptManager.RegisterStartupScript(grvLandmarks, GetType(), "viewLandmark", strScript, false);
        }

        /// <summary>
        /// The link's CommandArgument carries the row key; clicking edit on the row already being
        /// edited does nothing.
        /// </summary>
        protected void ibEdit_Click(Object sender, EventArgs e)
        {
            var id = ((LinkButton)sender).CommandArgument;

            if (this.ViewState["strEditLandMarkId"] == null || this.ViewState["strEditLandMarkId"].ToString() != id)
            {
                ClearFields(this);
                string LocationType = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "Options"));
                string LocationName = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "LocationName"));
                string Radius = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "Radius"));
                string Description = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "Description"));
                // Line breaks are removed before the address is placed in txtstreet.
                string Address = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "Address")).Replace("\r\n", "");
                string latitude = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "latitude"));
                string longitude = Convert.ToString(this.grvLandmarks.GetRowValuesByKeyValue(id, "longitude"));

                this.ViewState["Id"] = id;
                // "addr" selects index 0 and any other stored type selects 1, matching the order
                // in GetLandmarkStatus.
                this.ddlType.SelectedIndex = (LocationType == "addr") ? 0 : 1;
                this.txtLocationName.Text = LocationName;
                this.txtRadius.Text = Radius;
                this.txtLocationDesc.Text = Description;
                this.txtstreet.Text = Address;
                this.txtlat.Text = latitude;
                this.txtlong.Text = longitude;
                string strScript = "<script>showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";
                // The address type reloads the map before showAddress, while coordinates call only
                // showAddress; the Guid key keeps each registration unique so none is dropped.
                if (ddlType.SelectedIndex == 0)
                    strScript += "loadMapControl(); showAddress();";
                else
                    strScript += "showAddress();";
                strScript += "</script>";
                ScriptManager.RegisterStartupScript(grvLandmarks, GetType(), Guid.NewGuid().ToString(), strScript, false);
                updPanel.Update();
                // Set after ClearFields, which nulls it, so it survives to the save, where it is
                // passed as the key to update.
                this.ViewState["strEditLandMarkId"] = id;
                BindGridview(0);
            }
        }

        /// <summary>
        /// Deletes the single row whose key the link carries, then rebinds and clears the form; the
        /// bulk delete passes a comma list to the same delete method.
        /// </summary>
        protected void ibDelete_Click(Object sender, EventArgs e)
        {
            var id = ((LinkButton)sender).CommandArgument;

            if (id != null)
            {
                objgeo.DeleteGEOLocationDetails(id);
                BindGridview(0);
                updPanel.Update();
                ClearFields(this);
                string strScript = "";
                strScript += "<script language='javascript'>";
                strScript += "alert('Location Details Deleted Successfully');";
                strScript += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            }
        }
        /// <summary>
        /// Resets every input, selects the first type and nulls both edit keys so the next save
        /// inserts; it then refreshes the update panel and queues loadMapControl under a unique
        /// key.
        /// </summary>
        public void ClearFields(Control ctrl)
        {
            this.txtcity.Text = string.Empty;
            this.txtCountry.Text = string.Empty;
            this.txtlat.Text = string.Empty;
            this.txtLocationDesc.Text = string.Empty;
            this.txtLocationName.Text = string.Empty;
            this.txtlong.Text = string.Empty;
            this.txtRadius.Text = string.Empty;
            this.txtstate.Text = string.Empty;
            this.txtstreet.Text = string.Empty;
            this.ddlType.SelectedIndex = 0;
            this.ViewState["Id"] = null;
            this.ViewState["strEditLandMarkId"] = null;
            updPanel.Update();
            ScriptManager.RegisterStartupScript(btnCancel, GetType(), Guid.NewGuid().ToString(), "loadMapControl();", true);

        }

        /// <summary>
        /// A stored CanAdd of false disables the form; a true or null flag enables it.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {            
            this.ViewState["strEditLandMarkId"] = null;
            if ((ViewState["CanAdd"] != null) && (!(Convert.ToBoolean(ViewState["CanAdd"]))))
            {
                ControlVisibility(false);
            }
            else
            {
                ControlVisibility(true);
            }
            grvLandmarks.Selection.UnselectAll();
            ClearFields(btnCancel);

            // ClearFields has just set the selected index to 0, so this always emits
            // showControls(0).
            ScriptManager.RegisterClientScriptBlock(ddlType, GetType(), Guid.NewGuid().ToString(), "showControls(" + ddlType.SelectedIndex + ");", true);

        }

        /// <summary>
        /// Toggles Enabled, not Visible, and refreshes the update panel so the change reaches the
        /// browser on a partial postback.
        /// </summary>
        private void ControlVisibility(bool isEnable)
        {
            ddlType.Enabled = isEnable;
            txtLocationName.Enabled = isEnable;
            txtRadius.Enabled = isEnable;
            txtLocationDesc.Enabled = isEnable;
            txtstreet.Enabled = isEnable;
            txtcity.Enabled = isEnable;
            txtstate.Enabled = isEnable;
            txtCountry.Enabled = isEnable;
            txtlat.Enabled = isEnable;
            txtlong.Enabled = isEnable;
            btnAddress.Enabled = isEnable;
            updPanel.Update();
        }

        /// <summary>
        /// hdnSelectRow holds a comma-separated list of selected keys set on the client. Every key
        /// is checked for use before any deletion, so one key in use stops the whole batch; each
        /// key must parse as an Int32.
        /// </summary>
        protected void lnkbtnDelete_Click(object sender, System.EventArgs e)
        {
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {
                string[] ids = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (var i = 0; i < ids.Length; i++)
                {
                    var iCount = objgeo.CheckGEOLocationUtilization(Convert.ToInt32(ids[i]));
                    if (iCount > 0)
                    {
                        Message("Location cant be deleted");
                        return;
                    }
                }



                // The whole comma-separated string is passed to a single delete call.
                objgeo.DeleteGEOLocationDetails(hdnSelectRow.Value);
                BindGridview(0);
                updPanel.Update();

                Message("Location details was deleted Successfully");
            }
            else
                Message(rm.GetString("DeletionRecordAlert", ci));
        }

        /// <summary>
        /// For each data row that has the select checkbox, queries how often the landmark is used.
        /// A used row gets its checkbox disabled and its delete link disabled, with the client
        /// click handler removed. This runs one query per row each time rows are created.
        /// </summary>
        protected void grvLandmarks_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
        {
            if (e.RowType == DevExpress.Web.GridViewRowType.Data)
            {

                HtmlInputCheckBox cbSelect1 = (HtmlInputCheckBox)this.grvLandmarks.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");

                if (cbSelect1 != null)
                {
                    geoLandMarkID = Convert.ToInt64(e.GetValue("id"));
                    int iCount = objgeo.CheckGEOLocationUtilization(geoLandMarkID);

                    LinkButton lnkbtnDelete = (LinkButton)this.grvLandmarks.FindRowCellTemplateControl(e.VisibleIndex, null, "ibDelete");
                    if (iCount > 0)
                    {
                        cbSelect1.Disabled = true;
                        if (lnkbtnDelete != null)
                        {
                            lnkbtnDelete.Enabled = false;
                            lnkbtnDelete.OnClientClick = null;
                        }
                    }
                    else
                    {
                        cbSelect1.Disabled = false;
                        if (lnkbtnDelete != null)
                        {
                            lnkbtnDelete.Enabled = true;
                        }

                    }
                }
            }


        }


        /// <summary>
        /// Returns callbackResult as it stands; RaiseCallbackEvent below does not change it.
        /// </summary>
        public string GetCallbackResult()
        {
            return callbackResult;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {

        }

    }
