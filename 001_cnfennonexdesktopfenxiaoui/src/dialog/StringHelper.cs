namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// The class that ShopItemInformationDialog reads its hidden strings from (block, module and
    /// parameter names and messages, by number). They are not decoded here: every number gives an
    /// empty string, so the dialog's jobs do not run (see the README).
    /// </summary>
    public static class StringHelper
    {
        public static string Get(int index)
        {
            return string.Empty;
        }
    }
}
