using System.Collections.Generic;
using System.Threading.Tasks;
using Cortex.Windows.Shell;

namespace Cortex.App.Composition;

/// <summary>The cameras' own windows, told apart for what they are and stacked together.</summary>
public interface IPreviewWindows
{
    /// <summary>Every visible window whose title is this.</summary>
    IReadOnlyList<nint> Titled(string title);

    /// <summary>Put the window beside Cortex.</summary>
    Task<SideBySideResult> BesideCortexAsync(nint window);

    /// <summary>Close the window when Cortex OWNS it.</summary>
    bool CloseOwnWindow(nint window, string title);
}
