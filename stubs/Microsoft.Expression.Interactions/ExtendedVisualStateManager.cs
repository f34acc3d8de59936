// Stand-in for the Blend SDK's ExtendedVisualStateManager (Microsoft.Expression.Interactions), which no
// registry serves here: only what the project calls. Its callers use GoToElementState(element, state,
// useTransitions) to move a control to a state declared on the control itself; WPF's own
// VisualStateManager.GoToElementState does exactly that, and this class inherits it.
using System.Windows;

namespace Microsoft.Expression.Interactivity.Core
{
    public class ExtendedVisualStateManager : VisualStateManager
    {
    }
}
