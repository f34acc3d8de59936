/*
 * Per-instance state: the error tooltip, its TextBlock, and the baseline text for comparisons.
 */
using System.Windows.Controls;
using System.Windows;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class VisualStateTextBox
	{
        private ToolTip _IsErrorToolTip;
        private TextBlock _IsErrorTextBlock;
        private string _OriginalText;      
	}
}
