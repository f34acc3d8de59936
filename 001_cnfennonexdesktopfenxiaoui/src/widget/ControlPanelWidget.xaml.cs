/*
 * A WPF user control that keeps exactly one business block button marked active and tells
 * listeners which modules and welcome control belong to it. The block-activated handler sets
 * ActivedBlock and syncs the IsActive flags of the nine named blocks. The ActivedBlock change
 * callback then picks a module to select, copies the block's welcome module and module list into
 * the other two dependency properties, and raises BlockActived. On load the hot-info block becomes
 * active. The constructor adjusts the order-info modules for level-3 users, and DeatchHandlers
 * walks the blocks so module controls can release their handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.ui.control;

namespace cn.fennonex.desktop.fenxiao.ui.widget
{
    /// <summary>
    /// ControlPanelWidget.xaml 的交互逻辑
    /// </summary>
    public partial class ControlPanelWidget : UserControl, IBusinessEventHandler
    {
        /// <summary>
        /// Changing this property runs OnPropertyChangeCall, which does the real activation work;
        /// assigning the instance already stored does not run the callback, because WPF only calls
        /// it when the value actually changes.
        /// </summary>
        public static DependencyProperty ActivedBlockProperty = DependencyProperty.Register("ActivedBlock", typeof(BusinessBlockButton), typeof(ControlPanelWidget), new PropertyMetadata(null, OnPropertyChangeCall));
        /// <summary>
        /// A metadata default value is one shared instance, so until ActiveModules is assigned
        /// every ControlPanelWidget reads the same empty collection.
        /// </summary>
        public static DependencyProperty ActiveModulesProperty = DependencyProperty.Register("ActiveModules", typeof(ObservableCollection<BusinessModuleButton>), typeof(ControlPanelWidget), new PropertyMetadata(new ObservableCollection<BusinessModuleButton>()));
        public static DependencyProperty ActivedWelcomeModuleProperty = DependencyProperty.Register("ActivedWelcomeModule", typeof(UserControl), typeof(ControlPanelWidget), new PropertyMetadata(null, OnWelcomePropertyChangeCall));

        public ControlPanelWidget()
        {
            InitializeComponent();
            // SetControlPanel must follow InitializeComponent, because it reads
            // businessBlockButtonOrderInfo, which only exists once the XAML has been loaded.
            SetControlPanel();
        }

        /// <summary>
        /// Changes nothing unless the user level is 3. Under the GH tag it hides the first two
        /// order-info modules and moves the default to the third; under FX it shows them and makes
        /// the first the default. It indexes up to ModuleButtons[2], so the order-info block needs
        /// at least three modules or the indexer throws.
        /// </summary>
        public void SetControlPanel()
        {
            int userLevelInt = BusinessEngine.Default.CurrentContext.UserLevelInt;
            if (userLevelInt == 3 && DefaultConfigUtils.CurrentVersionTag == cn.fennonex.desktop.fenxiao.common.VersionTag.GH)
            {
                BusinessBlockButton orderInfoBlockBtn = businessBlockButtonOrderInfo;

                // IsDefault is cleared on the hidden module because the activation callback
                // selects the first module whose IsDefault is true, so this makes the search land
                // on index 2.
                orderInfoBlockBtn.ModuleButtons[0].IsDefault = false;
                orderInfoBlockBtn.ModuleButtons[0].Visibility = System.Windows.Visibility.Collapsed;
                orderInfoBlockBtn.ModuleButtons[1].Visibility = System.Windows.Visibility.Collapsed;
                orderInfoBlockBtn.ModuleButtons[2].IsDefault = true;
            }
            if (userLevelInt == 3 && DefaultConfigUtils.CurrentVersionTag == cn.fennonex.desktop.fenxiao.common.VersionTag.FX)
            {
                BusinessBlockButton orderInfoBlockBtn = businessBlockButtonOrderInfo;

                orderInfoBlockBtn.ModuleButtons[0].IsDefault = true;
                orderInfoBlockBtn.ModuleButtons[0].Visibility = System.Windows.Visibility.Visible;
                orderInfoBlockBtn.ModuleButtons[1].Visibility = System.Windows.Visibility.Visible;
                orderInfoBlockBtn.ModuleButtons[2].IsDefault = false;
            }
        }

        public BusinessBlockButton ActivedBlock
        {
            get { return (BusinessBlockButton)GetValue(ActivedBlockProperty); }

            set { base.SetValue(ActivedBlockProperty, value); }
        }

        public ObservableCollection<BusinessModuleButton> ActiveModules
        {
            get { return (ObservableCollection<BusinessModuleButton>)GetValue(ActiveModulesProperty); }

            set { base.SetValue(ActiveModulesProperty, value); }
        }

        /// <summary>
        /// Setting ActivedBlock first runs the change callback synchronously, before the IsActive
        /// flags are updated. If the sender is not a BusinessBlockButton, ActivedBlock becomes null
        /// and every block's IsActive ends up false.
        /// </summary>
        private void businessBlockButton_ActivedEvent(object sender, BusinessBlockButton.BusinessBlockActivedEventArgs e)//NOTE:处理点击变化Activebutton
        {
            this.ActivedBlock = sender as BusinessBlockButton;
            businessBlockButtonUserInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonUserInfo) ? true : false;
            businessBlockButtonOrderInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonOrderInfo) ? true : false;
            businessBlockButtonProductInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonProductInfo) ? true : false;
            businessBlockButtonFundsInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonFundsInfo) ? true : false;
            businessBlockButtonTaoBaoInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonTaoBaoInfo) ? true : false;
            businessBlockButtonSystemInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonSystemInfo) ? true : false;
            businessBlockButtonHotInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonHotInfo) ? true : false;
            businessBlockButtonSaleInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonSaleInfo) ? true : false;
            businessBlockButtonHelpInfo.IsActive = (this.ActivedBlock == this.businessBlockButtonHelpInfo) ? true : false;  
        }

        public UserControl ActivedWelcomeModule
        {
            get { return (UserControl)GetValue(ActivedWelcomeModuleProperty); }

            set { base.SetValue(ActivedWelcomeModuleProperty, value); }
        }

        /// <summary>
        /// Carries the activated block's module list, its welcome control and its Block name to
        /// BlockActived subscribers.
        /// </summary>
        public class ControlPanelBlockActivedEventArgs : EventArgs
        {
            public ObservableCollection<BusinessModuleButton> ModuleButtons { get; private set; }
            public string BlockName { get; set; }
            public UserControl WelcomeModule { get; private set; }

            public ControlPanelBlockActivedEventArgs(ObservableCollection<BusinessModuleButton> moduleButtons, UserControl welcomeModule, string blockName)
            {
                this.ModuleButtons = moduleButtons;
                this.WelcomeModule = welcomeModule;
                this.BlockName = blockName;
            }
        }

        private event EventHandler<ControlPanelBlockActivedEventArgs> blockActivedHandler;
        /// <summary>
        /// The add and remove accessors combine delegates explicitly into the private backing
        /// field, which OnBlockActived invokes.
        /// </summary>
        public event EventHandler<ControlPanelBlockActivedEventArgs> BlockActived
        {
            add { blockActivedHandler = (EventHandler<ControlPanelBlockActivedEventArgs>)Delegate.Combine(blockActivedHandler, value); }
            remove { blockActivedHandler = (EventHandler<ControlPanelBlockActivedEventArgs>)Delegate.Remove(blockActivedHandler, value); }
        }

        protected virtual void OnBlockActived(ObservableCollection<BusinessModuleButton> moduleButtons, UserControl welcomeModule, string blockName)
        {
            // The event is raised only when at least one handler is attached.
            if (blockActivedHandler != null)
            {
                blockActivedHandler(this, new ControlPanelBlockActivedEventArgs(moduleButtons, welcomeModule, blockName));
            }
        }

        /// <summary>
        /// This is where activation happens. The new block is switched to the "NormalStyle" visual
        /// state, one module may be auto-selected, the panel's properties are refreshed and
        /// BlockActived is raised. Afterwards the previous block goes back to "ActiveImageStyle".
        /// </summary>
        private static void OnPropertyChangeCall(DependencyObject obj, DependencyPropertyChangedEventArgs args)//NOTE:属性变化触发事件
        {
            if (obj is ControlPanelWidget)
            {
                ControlPanelWidget cpWidget = obj as ControlPanelWidget;

                if (args.NewValue != null && args.NewValue is BusinessBlockButton)
                {
                    BusinessBlockButton activedBlock = args.NewValue as BusinessBlockButton;
                    System.Windows.VisualStateManager.GoToState(activedBlock, "NormalStyle", true);

                    // Selection rule, worked through: for modules [A (IsDefault null), B
                    // (IsDefault true), C], none selected and no welcome module, B is selected.
                    // With no default at all, A is selected. If any module is already selected, or
                    // the block has a welcome module, nothing changes.
                    bool hasSelectButton = false;
                    bool hasDefaultButton = false;
                    foreach (BusinessModuleButton moduleButton in activedBlock.ModuleButtons)
                    {
                        if (moduleButton.IsSelected.GetValueOrDefault(false))
                        {
                            hasSelectButton = true;
                        }
                        // A module whose IsDefault is null does not count as a default here.
                        if (moduleButton.IsDefault.GetValueOrDefault(false))
                        {
                            hasDefaultButton = true;
                        }
                    }

                    // The Count check keeps First() from throwing on a block that has no modules.
                    if (hasSelectButton == false && hasDefaultButton == false && activedBlock.ModuleButtons.Count > 0 && activedBlock.WelcomeModule == null)
                    {
                        activedBlock.ModuleButtons.First().IsSelected = true;
                    }
                    else if (hasSelectButton == false && hasDefaultButton == true && activedBlock.WelcomeModule == null)
                    {
                        // Only the first default module is selected; break stops any later
                        // defaults from also being selected.
                        foreach (BusinessModuleButton moduleButton in (args.NewValue as BusinessBlockButton).ModuleButtons)
                        {
                            if (moduleButton.IsDefault.GetValueOrDefault(false))
                            {
                                moduleButton.IsSelected = true;
                                break;
                            }
                        }
                    }

                    // Both properties are set before the event is raised, so handlers that read
                    // ActiveModules or ActivedWelcomeModule see the new block's values. At this
                    // point cpWidget.ActivedBlock already equals args.NewValue, so its Block is
                    // the new block's name.
                    cpWidget.ActivedWelcomeModule = activedBlock.WelcomeModule;
                    cpWidget.ActiveModules = activedBlock.ModuleButtons;
                    cpWidget.OnBlockActived(cpWidget.ActiveModules, cpWidget.ActivedWelcomeModule, cpWidget.ActivedBlock.Block);
                }
                // When the block is set to null, this branch alone runs: the previous block is
                // restyled, while the module properties keep their old values and no event is
                // raised.
                if (args.OldValue != null && args.OldValue is BusinessBlockButton)
                {
                    System.Windows.VisualStateManager.GoToState(args.OldValue as BusinessBlockButton, "ActiveImageStyle", true);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting ActivedBlock directly does not go through businessBlockButton_ActivedEvent,
            // so the hot-info IsActive flag is set on the next line by hand.
            this.ActivedBlock = this.businessBlockButtonHotInfo;
            businessBlockButtonHotInfo.IsActive = true;
        }

        /// <summary>
        /// Looks only at direct children of canvasBlocks that are BusinessBlockButtons. It forwards
        /// DeatchHandlers to every module control in them that implements IBusinessEventHandler,
        /// whether or not that block is active.
        /// </summary>
        public void DeatchHandlers()
        {
            foreach (var item in this.canvasBlocks.Children)
            {
                if (item is BusinessBlockButton)
                    {
                        foreach (BusinessModuleButton module in (item as BusinessBlockButton).ModuleButtons)
                        {
                            if (module.ModuleControl is IBusinessEventHandler)
                            {
                                (module.ModuleControl as IBusinessEventHandler).DeatchHandlers();
                            }
                        }
                    }
                }
        }

        private static void OnWelcomePropertyChangeCall(DependencyObject obj, DependencyPropertyChangedEventArgs args)//NOTE:属性变化触发事件
        {
            if (obj is ControlPanelWidget)
            {
                ControlPanelWidget cpWidget = obj as ControlPanelWidget;

                if (args.NewValue != null && args.NewValue is UserControl)
                {
                    UserControl welcomeModuleBtn = args.NewValue as UserControl;

                }
            }
        }


    }
}
