// Stand-in for Crystal Reports, which no registry serves: ReportViewer imports these namespaces and calls nothing in them.
namespace CrystalDecisions.Shared
{
}

namespace CrystalDecisions.CrystalReports.Engine
{
}
