/*
 * Hosts a row of module buttons and tells listeners which module became active, falling back to a
 * welcome control when no button is selected. Buttons arrive in two ways. Assigning ModuleButtons
 * runs a property callback that binds the list view and wires every button. Adding to the
 * collection created in the constructor runs a CollectionChanged handler that wires only the new
 * items. Both paths hook each button's ActivedEvent to one stored delegate and activate any button
 * already flagged as selected. Activation from a button, the welcome fallback or NavigateTo goes
 * through an OnModuleActived overload that rewrites every button's IsSelected and raises
 * ModuleActived.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using cn.fennonex.desktop.fenxiao.ui.control;

namespace cn.fennonex.desktop.fenxiao.ui.widget
{
    /// <summary>
    /// ModulePanelWidget.xaml 的交互逻辑
    /// </summary>
    public partial class ModulePanelWidget : UserControl
    {
        /// <summary>
        /// One delegate is reused for every subscription, so each unsubscribe-then-subscribe pair
        /// below removes exactly what it adds. It must exist before any buttons are wired.
        /// </summary>
        EventHandler<BusinessModuleButton.BusinessModuleActivedEventArgs> _ModuleActivedEventHandler;

        /// <summary>
        /// 欢迎界面模块依赖属性
        /// </summary>
        public static DependencyProperty WelcomeModuleProperty = DependencyProperty.Register("WelcomeModule", typeof(UserControl), typeof(ModulePanelWidget), new PropertyMetadata(null, (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
        {
            if (obj is ModulePanelWidget)
            {
                ModulePanelWidget t = obj as ModulePanelWidget;
                // Any non-null UserControl counts as a welcome module; null or another type sets
                // HasWelcome to false.
                if (args.NewValue != null && args.NewValue is UserControl)
                {
                    UserControl welcomeModule = args.NewValue as UserControl;
                    t.HasWelcome = true;
                }
                else
                {
                    t.HasWelcome = false;
                }
            }
        }));

        /// <summary>
        /// 是否拥有欢迎界面，该属性在 WelcomeModule 更改的时候将被修改
        /// </summary>
        public static DependencyProperty HasWelcomeProperty = DependencyProperty.Register("HasWelcome", typeof(bool), typeof(ModulePanelWidget), new PropertyMetadata(false, (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
        {
            if (obj is ModulePanelWidget)
            {
                ModulePanelWidget t = obj as ModulePanelWidget;
                if (args.NewValue != null && args.NewValue is bool)
                {
                    bool hasWelcome = (bool)args.NewValue;
                }
            }
        }));

        /// <summary>
        /// 模块按钮
        /// </summary>
        public static DependencyProperty ModuleButtonsProperty = DependencyProperty.Register("ModuleButtons", typeof(ObservableCollection<BusinessModuleButton>), typeof(ModulePanelWidget), new PropertyMetadata(null, (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
        {
            if (obj is ModulePanelWidget)
            {
                ModulePanelWidget t = obj as ModulePanelWidget;
                if (args.NewValue != null && args.NewValue is ObservableCollection<BusinessModuleButton>)
                {
                    ObservableCollection<BusinessModuleButton> ModuleButtons = args.NewValue as ObservableCollection<BusinessModuleButton>;
                    // The list view shows this same collection instance, so later additions to it
                    // appear without another assignment.
                    t.listViewButtons.ItemsSource = ModuleButtons;
                    bool hasActivedModuleButton = false;
                    foreach (var moduleButton in ModuleButtons)
                    {
                        // Removing before adding keeps one subscription per button even if the
                        // same button is wired again, here or in the CollectionChanged handler.
                        moduleButton.ActivedEvent -= t._ModuleActivedEventHandler;
                        moduleButton.ActivedEvent += t._ModuleActivedEventHandler;
                        // IsSelected is nullable, and null counts as not selected. Each activation
                        // rewrites IsSelected on every button, so a button later in the loop is
                        // read after that rewrite.
                        if (moduleButton.IsSelected.GetValueOrDefault(false))
                        {
                            t.OnModuleActived(moduleButton);
                            hasActivedModuleButton = true;
                        }
                        moduleButton.Margin = new Thickness(0, 0, 6, 0);
                    }
                    // With no selected button, including the empty collection assigned in the
                    // constructor, the welcome module is activated instead, and it may be null.
                    if (!hasActivedModuleButton)
                    {
                        t.OnModuleActived(t.WelcomeModule);
                    }
                }
            }
        }));

        /// <summary>
        /// 欢迎界面模块
        /// </summary>
        public UserControl WelcomeModule
        {
            get
            {
                return GetValue(WelcomeModuleProperty) as UserControl;
            }
            set
            {
                SetValue(WelcomeModuleProperty, value);
            }
        }

        /// <summary>
        /// 是否拥有欢迎界面，该属性在 WelcomeModule 更改的时候将被修改
        /// </summary>
        public bool HasWelcome
        {
            get
            {
                return (bool)GetValue(HasWelcomeProperty);
            }
            set
            {
                SetValue(HasWelcomeProperty, value);
            }
        }

        /// <summary>
        /// 模块按钮
        /// </summary>
        public ObservableCollection<BusinessModuleButton> ModuleButtons
        {
            get
            {
                return GetValue(ModuleButtonsProperty) as ObservableCollection<BusinessModuleButton>;
            }
            set
            {
                SetValue(ModuleButtonsProperty, value);
            }
        }


        /// <summary>
        /// 当模块按钮激活时
        /// </summary>
        void moduleButton_ActivedEvent(object sender, BusinessModuleButton.BusinessModuleActivedEventArgs e)
        {
            if (sender != null && sender is BusinessModuleButton)
            {
                OnModuleActived(sender as BusinessModuleButton);
            }
        }

        /// <summary>
        /// Carries the activated module's code and control. The code is an empty string when the
        /// welcome module or another non-button control is activated.
        /// </summary>
        public class ModulePanelModuleActivedEventArgs : EventArgs
        {
            /// <summary>
            /// 当前选中模块的导航代码
            /// </summary>
            public string ActivedModule { get; private set; }

            /// <summary>
            /// 选中模块的控件
            /// </summary>
            public UserControl ActivedModuleControl { get; private set; }

            public ModulePanelModuleActivedEventArgs(string activedModule, UserControl activedModuleControl)
            {
                ActivedModule = activedModule;
                ActivedModuleControl = activedModuleControl;
            }
        }
        /// <summary>
        /// 模块面板中激活的模块发生改变时发生
        /// </summary>
        public event EventHandler<ModulePanelModuleActivedEventArgs> ModuleActived;

        protected virtual void OnModuleActived(BusinessModuleButton activedModuleButton)
        {
            if (ModuleButtons != null)
            {
                // Only the activated button is set selected and all others are cleared; a button
                // not in the collection leaves every button deselected.
                foreach (var moduleButton in ModuleButtons)
                {
                    moduleButton.IsSelected = moduleButton == activedModuleButton;
                }
            }
            if (ModuleActived != null)
            {
                Debug.WriteLine("模块面板中激活的模块发生改变 And [NewModuleButton]", activedModuleButton.Module);
                // Listeners receive the button's Module code and its ModuleControl, so they can
                // show the control without looking the button up.
                ModuleActived(this, new ModulePanelModuleActivedEventArgs(activedModuleButton.Module, activedModuleButton.ModuleControl));
            }
        }

        protected virtual void OnModuleActived(UserControl activedModuleControl)
        {
            if (ModuleButtons != null)
            {
                foreach (var moduleButton in ModuleButtons)
                {
                    moduleButton.IsSelected = false;
                }
            }
            if (ModuleActived != null)
            {
                Debug.WriteLine("模块面板中激活的模块发生改变 And [NewModuleControl]");
                // string.Empty as the module code is what tells listeners the control did not come
                // from a button.
                ModuleActived(this, new ModulePanelModuleActivedEventArgs(string.Empty, activedModuleControl));
            }
        }

        public ModulePanelWidget()
        {
            // Created before InitializeComponent and the ModuleButtons assignment, because the
            // property callback subscribes buttons with it; a null delegate would add no
            // subscription.
            _ModuleActivedEventHandler = new EventHandler<BusinessModuleButton.BusinessModuleActivedEventArgs>(moduleButton_ActivedEvent);
            InitializeComponent();
            // If no collection was supplied, an empty one is created with its CollectionChanged
            // handler attached before assignment, and only this collection gets that handler.
            // Assigning it runs the property callback, which finds no buttons and falls back to
            // the welcome module.
            if (ModuleButtons == null)
            {
                ObservableCollection<BusinessModuleButton> moduleButtons = new ObservableCollection<BusinessModuleButton>();
                moduleButtons.CollectionChanged += ModuleButtons_CollectionChanged;
                ModuleButtons = moduleButtons;
            }
        }

        private void ModuleButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removes and resets carry no new items and end here; adds, replaces and moves wire
            // the items they list.
            if (e.NewItems == null)
            {
                return;
            }
            foreach (BusinessModuleButton moduleButton in e.NewItems)
            {
                moduleButton.ActivedEvent -= _ModuleActivedEventHandler;
                moduleButton.ActivedEvent += _ModuleActivedEventHandler;
                moduleButton.Margin = new Thickness(0, 0, 6, 0);
                if (moduleButton.IsSelected.GetValueOrDefault(false))
                {
                    OnModuleActived(moduleButton);
                }
            }
        }

        /// <summary>
        /// 导航到一个模块
        /// </summary>
        /// <param name="module">导航代码，如果为 null 或空字符串，则导航到欢迎界面</param>
        /// <param name="parameters">导航时的附加参数</param>
        public void NavigateTo(string module = null, Dictionary<string, Object> parameters = null)
        {
            // A null or empty code, including a call with no arguments, shows the welcome module
            // and clears every button's selection.
            if (string.IsNullOrEmpty(module))
            {
                OnModuleActived(WelcomeModule);
                return;
            }
        }

        private void listViewButtons_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // OnModuleActived keeps the active state in each button's IsSelected rather than in
            // the list's own selection. UnselectAll raises this handler once more, and that second
            // call finds nothing left to clear.
            this.listViewButtons.UnselectAll();//清除所有选择项
        }
    }
}
