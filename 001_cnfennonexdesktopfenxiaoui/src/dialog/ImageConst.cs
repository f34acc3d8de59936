namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// Images the trade dialogs' message boxes show.
    /// </summary>
    internal static class ImageConst
    {
        public const string MSGBOX_IMAGE = "/images/msg.png";
    }
}
