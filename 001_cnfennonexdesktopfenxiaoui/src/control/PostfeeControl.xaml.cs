/*
 * Edits a postage setting made of a choice among three radio buttons and three fee text boxes, and
 * tracks it against a loaded baseline. Callers set the Original-prefixed dependency properties.
 * Their callbacks check the matching radio, write the baseline text into each fee text box and
 * copy the value into the current PostfeeType, Express, Ems or Post. Edits flow the other way: the
 * radio handlers map the checked radio to a type code through UpdatePostType, and accepted text
 * changes are parsed into the fee properties. Each change to the type or a fee reruns
 * CheckReadyToUpdate, which raises ReadyToUpdate while the current values differ from the
 * baseline, and Rollback returns the radios and text boxes to that baseline.
 */
using cn.fennonex.desktop.fenxiao.ui.dialog;




using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;



namespace cn.fennonex.desktop.fenxiao.ui.control
{
    /// <summary>
    /// PostfeeControl.xaml 的交互逻辑
    /// </summary>
    public partial class PostfeeControl : UserControl
    {
        /// <summary>
        /// Current type code as set by UpdatePostType: 1 for the normal radio, 2 for the trade
        /// template radio, 3 for the none radio, and 0, the default, when no radio is checked. Each
        /// change reruns CheckReadyToUpdate through PostfeeTypeChanged.
        /// </summary>
        public static DependencyProperty PostfeeTypeProperty = DependencyProperty.Register("PostfeeType", typeof(int), typeof(PostfeeControl),
            new PropertyMetadata(0, new PropertyChangedCallback(PostfeeTypeChanged)));

        /// <summary>
        /// Current fee values, each starting at 0.0; their callbacks rerun CheckReadyToUpdate on
        /// every change, so editing any one fee can raise or lower ReadyToUpdate.
        /// </summary>
        public static DependencyProperty ExpressProperty = DependencyProperty.Register("Express", typeof(double), typeof(PostfeeControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(ExpressChanged)));

        public static DependencyProperty EmsProperty = DependencyProperty.Register("Ems", typeof(double), typeof(PostfeeControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(EmsChanged)));

        public static DependencyProperty PostProperty = DependencyProperty.Register("Post", typeof(double), typeof(PostfeeControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(PostChanged)));

        public static DependencyProperty TemplateNameProperty = DependencyProperty.Register("TemplateName", typeof(string), typeof(PostfeeControl),
            new PropertyMetadata("", new PropertyChangedCallback(TemplateNameChanged)));

        public static DependencyProperty TemplatePostTypeProperty = DependencyProperty.Register("TemplatePostType", typeof(int), typeof(PostfeeControl),
            new PropertyMetadata(0, new PropertyChangedCallback(TemplatePostTypeChanged)));

        /// <summary>
        /// Baseline type code. Its callback checks the matching radio and then copies the code into
        /// PostfeeType. Because 0 is the default, assigning 0 to a fresh control raises no callback
        /// and checks no radio.
        /// </summary>
        public static DependencyProperty OriginalPostfeeTypeProperty = DependencyProperty.Register("OriginalPostfeeType", typeof(int), typeof(PostfeeControl),
            new PropertyMetadata(0, new PropertyChangedCallback(OriginalPostfeeTypeChanged)));

        /// <summary>
        /// Baseline fees. Each callback formats the value with the MONEYFORMAT resource as that
        /// text box's original text and copies the value into the matching current fee.
        /// </summary>
        public static DependencyProperty OriginalExpressProperty = DependencyProperty.Register("OriginalExpress", typeof(double), typeof(PostfeeControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(OriginalExpressChanged)));

        public static DependencyProperty OriginalEmsProperty = DependencyProperty.Register("OriginalEms", typeof(double), typeof(PostfeeControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(OriginalEmsChanged)));

        public static DependencyProperty OriginalPostProperty = DependencyProperty.Register("OriginalPost", typeof(double), typeof(PostfeeControl),
            new PropertyMetadata(0.0, new PropertyChangedCallback(OriginalPostChanged)));

        /// <summary>
        /// Raised by CheckReadyToUpdate when the edits differ from the baseline, and also set
        /// directly when the template dialog is opened.
        /// </summary>
        public static DependencyProperty ReadyToUpdateProperty = DependencyProperty.Register("ReadyToUpdate", typeof(bool), typeof(PostfeeControl),
            new PropertyMetadata(false, new PropertyChangedCallback(ReadyToUpdateChanged)));

        /// <summary>
        /// Compared only with the exact string "0" in the template radio handler; any other value,
        /// including null, lets the template choice through.
        /// </summary>
        private string userTempCount;
        public string UserTempCount
        {
            get
            {
                return userTempCount;
            }
            set
            {
                userTempCount = value;
            }
        }

        public PostfeeControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Template ID handed to the selector dialog as the current one, then replaced by the
        /// dialog's selection when it closes with true.
        /// </summary>
        private string currentTemplateID;

        public string CurrentTemplateID
        {
            get
            {
                return currentTemplateID;
            }
            set
            {
                currentTemplateID = value;
            }
        }

        /// <summary>
        /// This yields text only for type 1, and the fees go in the order Express, Ems, Post. For
        /// example, Express 5, Ems 20, Post 10 gives "funcOrder('5', '20', '10', function(ems,
        /// express, post)". The numbers are formatted with the current culture.
        /// </summary>
        public string PostfeeString
        {
            get {
                if (this.PostfeeType == 1)
                {
                    return string.Format("funcOrder('{0}', '{1}', '{2}', function(ems, express, post)",
                        "" + this.Express, "" + this.Ems, "" + this.Post);
                }
                else
                    return string.Empty;
            }
        }

        public int PostfeeType
        {
            get
            {
                return (int)GetValue(PostfeeTypeProperty);
            }
            set
            {
                this.SetValue(PostfeeTypeProperty, value);
            }
        }

        public double Express
        {
            get
            {
                return (double)GetValue(ExpressProperty);
            }
            set
            {
                this.SetValue(ExpressProperty, value);
            }
        }
        public double Ems
        {
            get
            {
                return (double)GetValue(EmsProperty);
            }
            set
            {
                this.SetValue(EmsProperty, value);
            }
        }
        public double Post
        {
            get
            {
                return (double)GetValue(PostProperty);
            }
            set
            {
                this.SetValue(PostProperty, value);
            }
        }

        public string TemplateName
        {
            get
            {
                return GetValue(TemplateNameProperty) as string;
            }
            set
            {
                this.SetValue(TemplateNameProperty, value);
            }
        }

        public int TemplatePostType
        {
            get
            {
                return (int)GetValue(TemplatePostTypeProperty);
            }
            set
            {
                this.SetValue(TemplatePostTypeProperty, value);
            }
        }

        public int OriginalPostfeeType
        {
            get
            {
                int tttt=(int)GetValue(OriginalPostfeeTypeProperty);
                return tttt;
            }
            set
            {
                this.SetValue(OriginalPostfeeTypeProperty, value);
            }
        }
        public double OriginalExpress
        {
            get
            {
                return (double)GetValue(OriginalExpressProperty);
            }
            set
            {
                this.SetValue(OriginalExpressProperty, value);
            }
        }
        public double OriginalEms
        {
            get
            {
                return (double)GetValue(OriginalEmsProperty);
            }
            set
            {
                this.SetValue(OriginalEmsProperty, value);
            }
        }
        public double OriginalPost
        {
            get
            {
                return (double)GetValue(OriginalPostProperty);
            }
            set
            {
                this.SetValue(OriginalPostProperty, value);
            }
        }

        /// <summary>
        /// Parses the text with the current culture into Express only while the text box's own
        /// ReadyToUpdate is true; otherwise the text change leaves Express as it was.
        /// </summary>
        private void visualStateTextBoxKD_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (visualStateTextBoxKD.ReadyToUpdate)
            {
                this.Express = double.Parse(visualStateTextBoxKD.Text);
            }
        }

        /// <summary>
        /// Same rule as the express box, feeding Ems.
        /// </summary>
        private void visualStateTextBoxEMS_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (visualStateTextBoxEMS.ReadyToUpdate)
            {
                this.Ems = double.Parse(visualStateTextBoxEMS.Text);
            }
        }

        /// <summary>
        /// Same rule again, feeding Post.
        /// </summary>
        private void visualStateTextBoxPY_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (visualStateTextBoxPY.ReadyToUpdate)
            {
                this.Post = double.Parse(visualStateTextBoxPY.Text);
            }
        }

        private void radioButtonPostTypeNormal_Checked(object sender, RoutedEventArgs e)
        {
            this.UpdatePostType();
        }

        private void radioButtonUseTradeTemplate_Checked(object sender, RoutedEventArgs e)
        {
            // With a template count of exactly "0" the template option is refused: a notice is
            // shown, the radio is unchecked and the previous choice is restored from PostfeeType.
            // PostfeeType still holds the old code here because UpdatePostType has not run yet.
            // Only codes 1 and 3 re-check a radio; after any other code no radio is re-checked.
            if ("0".Equals(this.UserTempCount)) {
                FennonexMessageBox jmb = new FennonexMessageBox();
                jmb.Title = "提示";
                jmb.Message = string.Format("暂无运费模板，请至商家后台定义后重试!");
                jmb.ShowDialog(Window.GetWindow(this), false, false);
                (sender as RadioButton).IsChecked = false;
                if (1 == this.PostfeeType)
                {
                    radioButtonPostTypeNormal.IsChecked =true;
                }
                if (3 == this.PostfeeType)
                {
                    radioButtonNone.IsChecked = true;
                }
                return;
            }
            this.UpdatePostType();
        }

        private void radioButtonNone_Checked(object sender, RoutedEventArgs e)
        {
            this.UpdatePostType();
            // Unlike the other radio handlers this reruns the check directly, so readiness is
            // recomputed even when PostfeeType was already 3 and its callback did not fire.
            this.CheckReadyToUpdate();
        }

        private void visualStateButtonViewTemplate_Click(object sender, RoutedEventArgs e)
        {
            // Readiness is raised as soon as the dialog opens, whatever the user then chooses; a
            // later CheckReadyToUpdate can lower it again.
            this.ReadyToUpdate = true;
            TradeTemplateSelectorDialog tradeTemplateSelectorDialog = new TradeTemplateSelectorDialog();
            tradeTemplateSelectorDialog.CurrentTempId = this.CurrentTemplateID;
            if (tradeTemplateSelectorDialog.ShowDialog() == true)
            {
                this.CurrentTemplateID = tradeTemplateSelectorDialog.SelectedTempId;
                this.TemplateName = tradeTemplateSelectorDialog.SelectedTemplateName;
                // The info line is rewritten only when a name came back; an empty name keeps the
                // old text, although CurrentTemplateID has already been replaced.
                if (!string.IsNullOrEmpty(this.TemplateName))
                {
                    this.textBlockTemplateInfo.Text = string.Format("(模板ID : {0}; 呼入人公司模板名称 : {1})", this.CurrentTemplateID, this.TemplateName);
                }
            }
        }

        /// <summary>
        /// Compares each current value with its baseline using exact double equality. For example,
        /// OriginalExpress 5 with Express 5.5 gives true. With all four pairs equal it gives false,
        /// except that type 0 with the none radio checked still counts as a change. That state can
        /// follow OriginalPostfeeTypeChanged with a value of 0, which checks the none radio and
        /// then writes 0 into PostfeeType.
        /// </summary>
        private void CheckReadyToUpdate()
        {
            if (this.PostfeeType != this.OriginalPostfeeType || this.Express != this.OriginalExpress || this.Ems != this.OriginalEms || this.Post != this.OriginalPost)
            {
                this.ReadyToUpdate = true;
                return;
            }
            this.ReadyToUpdate = false;
            // GetValueOrDefault treats an indeterminate radio state as unchecked.
            if (this.PostfeeType == 0 && this.radioButtonNone.IsChecked.GetValueOrDefault(false))
            {
                this.ReadyToUpdate = true;
            }
        }

        /// <summary>
        /// Calls Clear on the three fee text boxes only; the radios and the type code are not
        /// touched here.
        /// </summary>
        public void Clear()
        {
            this.visualStateTextBoxKD.Clear();
            this.visualStateTextBoxEMS.Clear();
            this.visualStateTextBoxPY.Clear();
        }

        public void Rollback()
        {
            // Types 1 and 2 restore their radios. Types 0 and 3 fall back to the none radio,
            // which sets the type to 3 through its Checked handler.
            switch (this.OriginalPostfeeType)
            {
                case 1:
                    this.radioButtonPostTypeNormal.IsChecked = true;
                    break;
                case 2:
                    this.radioButtonUseTradeTemplate.IsChecked = true;
                    break;
                default:
                    this.radioButtonNone.IsChecked = true;
                    break;
            }
            // Each fee text box then runs its own Rollback. The fee properties are not assigned
            // here, so they change only if that raises a text change that the handlers accept.
            this.visualStateTextBoxKD.Rollback();
            this.visualStateTextBoxEMS.Rollback();
            this.visualStateTextBoxPY.Rollback();
        }

        /// <summary>
        /// Checks the radios in a fixed order and takes the first checked one. With no radio
        /// checked the code falls to 0, which CheckReadyToUpdate treats specially.
        /// </summary>
        private void UpdatePostType()
        {
            if (this.radioButtonPostTypeNormal.IsChecked.GetValueOrDefault(false))
            {
                this.PostfeeType = 1;
                return;
            }
            if (this.radioButtonUseTradeTemplate.IsChecked.GetValueOrDefault(false))
            {
                this.PostfeeType = 2;
                return;
            }
            if (this.radioButtonNone.IsChecked.GetValueOrDefault(false))
            {
                this.PostfeeType = 3;
                return;
            }
            this.PostfeeType = 0;
        }

        public bool ReadyToUpdate
        {
            get
            {
                return (bool)GetValue(ReadyToUpdateProperty);
            }
            set
            {
                this.SetValue(ReadyToUpdateProperty, value);
            }
        }

        /// <summary>
        /// WPF runs this only when the value actually changes, so assigning the same code again
        /// does not recheck readiness.
        /// </summary>
        private static void PostfeeTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is int)
                {
                    int newValue = (int)args.NewValue;
                    pc.CheckReadyToUpdate();
                }
            }
        }

        /// <summary>
        /// Same pattern for each fee: any new double value reruns the readiness check.
        /// </summary>
        private static void ExpressChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is double )
                {
                    double newValue = (double)args.NewValue;
                    pc.CheckReadyToUpdate();
                }
            }
        }
        private static void EmsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is double )
                {
                    double newValue = (double)args.NewValue;
                    pc.CheckReadyToUpdate();
                }
            }
        }
        private static void PostChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue !=null &&  args.NewValue is double)
                {
                    double newValue = (double)args.NewValue;
                    pc.CheckReadyToUpdate();
                }
            }
        }

        private static void TemplateNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is string )
                {
                    string newValue = args.NewValue as string;
                }
            }
        }
        private static void TemplatePostTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is int )
                {
                    int newValue = (int)args.NewValue;
                }
            }
        }
        private static void OriginalPostfeeTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue !=null && args.NewValue is int )
                {
                    int newValue = (int)args.NewValue;
                    // Checking a radio can run its handler, which writes 1, 2 or 3 into
                    // PostfeeType. The assignment after this switch then puts the exact baseline
                    // code back, so a baseline of 0 stays 0 rather than 3.
                    switch (newValue)
                    {
                        case 1:
                            pc.radioButtonPostTypeNormal.IsChecked = true;
                            break;
                        case 2:
                            pc.radioButtonUseTradeTemplate.IsChecked = true;
                            break;
                        default:
                            pc.radioButtonNone.IsChecked = true;
                            break;
                    }
                    pc.PostfeeType = newValue;
                }
            }
        }
        private static void OriginalExpressChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is double )
                {
                    double newValue = (double)args.NewValue;
                    pc.visualStateTextBoxKD.OrigialText = newValue.ToString(Properties.Resources.MONEYFORMAT);
                    // OriginalExpress already holds the new value when this callback runs, so the
                    // readiness check triggered here sees Express equal to its baseline; it still
                    // reports a change only if another field differs.
                    pc.Express = newValue;
                }
            }
        }
        private static void OriginalEmsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is double)
                {
                    double newValue = (double)args.NewValue;
                    // As with Express, the current fee is set after the baseline is stored, so
                    // this field stops counting as a change; the text box's original text follows.
                    pc.Ems = newValue;
                    pc.visualStateTextBoxEMS.OrigialText = newValue.ToString(Properties.Resources.MONEYFORMAT);
                }
            }
        }
        private static void OriginalPostChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is double )
                {
                    double newValue = (double)args.NewValue;
                    // Same order as for Ems: the value first, then the formatted original text.
                    pc.Post = newValue;
                    pc.visualStateTextBoxPY.OrigialText = newValue.ToString(Properties.Resources.MONEYFORMAT);
                }
            }
        }

        private static void ReadyToUpdateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PostfeeControl)
            {
                PostfeeControl pc = obj as PostfeeControl;
                if (args.NewValue != null && args.NewValue is bool )
                {
                    bool newValue = (bool)args.NewValue;
                }
            }
        }
    }
}
