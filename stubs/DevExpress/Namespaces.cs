// Part of the DevExpress stand-in (DevExpress 13.2, not served): namespaces that the parts import with using
// directives but use nothing from. Each holds one internal marker so that the directive compiles.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Marks the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Marks the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>Marks the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Skins
{
    /// <summary>Marks the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Charts.Native
{
    /// <summary>Marks the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraReports
{
    /// <summary>Marks the namespace.</summary>
    internal static class NamespaceMarker
    {
    }
}
