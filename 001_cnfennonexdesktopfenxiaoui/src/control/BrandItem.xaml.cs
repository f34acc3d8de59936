/*
 * Event data carrying a BrandOwner string, set once by the constructor and read-only afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cn.fennonex.desktop.fenxiao.ui.control
{
    public class BrandItemNavigateEventArgs : EventArgs
    {
        public string BrandOwner { get; private set; }
        public BrandItemNavigateEventArgs(string BrandOwner) :base()    
        {
            this.BrandOwner = BrandOwner;
        }
    }
    
}
