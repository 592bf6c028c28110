// Stands in for the Zalletec libraries: MenuScreenController names Zalletec.BussinessInstrument and
// Zalletec.Common in usings but uses nothing from them, so the namespaces are empty.
namespace Zalletec.BussinessInstrument
{
    /// <summary>Only here so the namespace exists (C# has no empty namespaces).</summary>
    internal class NamespacePlaceholder { }
}

namespace Zalletec.Common
{
    /// <summary>Only here so the namespace exists (C# has no empty namespaces).</summary>
    internal class NamespacePlaceholder { }
}
