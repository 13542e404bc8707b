/*
 * Declares the state of a page class built on a shared base page, with data tables and integer and
 * string values as fields; implementing IRequiresSessionState makes ASP.NET give its requests
 * read-write session access.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using BusinessAccessLayer;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Globalization;
using System.Resources;

public partial class Reports_ReportViewer : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Variable
    /// <summary>
    /// These two fields start as null, unlike the data tables below.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Each table is created empty with the page instance, so reading one before it is filled gives
    /// zero rows rather than null.
    /// </summary>
    public DataTable dtHdr = new DataTable();
    public DataTable dtSource = new DataTable();
    public DataTable dtSourceDetails = new DataTable();
    public DataTable rptHeader = new DataTable();
    public DataTable rptHeaderLabels = new DataTable();
    public DataTable dtMovShiftNotAllocated = new DataTable();
    public DataTable dtSourceShift = new DataTable();
    public DataTable dtMontlyAttendance2 = new DataTable();
    public DataTable dtMonthName = new DataTable();
    /// <summary>
    /// These integer fields are zero until assigned.
    /// </summary>
    int shft, absentType, EmployeeCategory, EmployeeType, NoOfDays, Designation,
        AllSwipesReportType, RawDataDashboard, ProcessType, MonthlydataLoading, chkunplan;
    string rptFileName;
    int ParentLevelid;
    /// <summary>
    /// These string fields are null, not empty, until assigned.
    /// </summary>
    string dtFrom, dtTo, UserGroupName, GradeLevel, ReportName, Normal,
        Status, LeaveType, MinWorkHours, EmpStatus, TableDescription, Operation, MonthClosureId, YearSettingsId;
    string DeviceId, dtIntime, dtOutTime;
    #endregion
}
