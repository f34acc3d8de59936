/*
 * Declares the static dependency property fields and the ActivedWelcomeModule event for
 * MainInterfaceWidget. The other part of the class assigns the fields in its static constructor
 * and raises the event. An empty partial of VersionSwitchHint follows.
 */
namespace cn.fennonex.desktop.fenxiao.ui.widget {
    using System;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// MainInterfaceWidget
    /// </summary>
    public partial class MainInterfaceWidget : System.Windows.Controls.UserControl {
        /// <summary>
        /// Assigned in the static constructor; the matching CLR property getters and setters read
        /// and write through these fields.
        /// </summary>
        public static System.Windows.DependencyProperty BlockProperty;
        
        public static System.Windows.DependencyProperty ModuleProperty;
        
        public static System.Windows.DependencyProperty InnerWidgetProperty;
        
        /// <summary>
        /// ActivedWelcomeModule - 激活欢迎事件
        /// </summary>
        public event System.EventHandler<System.Windows.RoutedEventArgs> ActivedWelcomeModule;
        
        public static System.Windows.DependencyProperty AllowToWelcomeProperty;
    }
}

namespace cn.fennonex.desktop.fenxiao.ui.dialog {
    using System;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// VersionSwitchHint
    /// </summary>
    public partial class VersionSwitchHint : System.Windows.Window {
    }
}
