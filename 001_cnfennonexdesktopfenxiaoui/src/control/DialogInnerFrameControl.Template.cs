using System;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public partial class DialogInnerFrameControl
    {
        /// <summary>
        /// The title label of the frame.
        /// </summary>
        private VisualStateLabel visualStateLabelTitle;

        /// <summary>
        /// Puts on the frame from DialogInnerFrameControl.xaml (a template, so the dialog's content,
        /// named elements included, goes inside it) and wires its close button.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceDictionary view = (ResourceDictionary)Application.LoadComponent(
                new Uri("/cn.fennonex.desktop.fenxiao;component/src/control/DialogInnerFrameControl.xaml", UriKind.Relative));
            this.Template = (ControlTemplate)view["DialogInnerFrameTemplate"];
            this.ApplyTemplate();
            this.visualStateLabelTitle = (VisualStateLabel)GetTemplateChild("visualStateLabelTitle");
            ((VisualStateButton)GetTemplateChild("visualStateButtonDialogClose")).Click += visualStateButtonDialogClose_Click;
        }
    }
}
