/*
 * Holds one SKU identifier with up to three property values, filled through the constructor and
 * exposed as settable string properties.
 */
using System.Runtime.CompilerServices;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    public class SkuListInfoMessage
    {
        /// <summary>
        /// The attribute stops the JIT from inlining this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkuListInfoMessage(string skuID, string propOneValue, string propTwoValue, string propThreeValue)
        {
            SkuID = skuID;
            PropOneValue = propOneValue;
            PropTwoValue = propTwoValue;
            PropThreeValue = propThreeValue;
        }
        /// <summary>
        /// Setters stay public and nothing checks for null, so constructor values can be replaced
        /// later.
        /// </summary>
        public string SkuID { get; set; }

        public string PropOneValue { get; set; }

        public string PropTwoValue { get; set; }

        public string PropThreeValue { get; set; }
    }
}
