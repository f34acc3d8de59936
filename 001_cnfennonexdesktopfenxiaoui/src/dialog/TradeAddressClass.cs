/*
 * Keeps delivery addresses in address.xml as address elements under an addresses root, in the
 * process's current working directory. Each static method loads the whole file with XElement.Load,
 * works on the tree, and writes it back with Save, so nothing is cached between calls. An entry
 * has no key: it is identified only by all seven text fields being equal. Updating or deleting
 * therefore acts on the first match in document order. Instances are plain holders of these seven
 * strings, passed into and returned from the static methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace cn.fennonex.desktop.fenxiao.ui.dialog
{
    /// <summary>
    /// 交易地址结构体
    /// </summary>
    public class TradeAddressClass
    {
        /// <summary>
        /// 地址文件名常量
        /// </summary>
        private static string AddressFileName
        {
            get
            {
                return "address.xml";
            }
        }
        /// <summary>
        /// 地址文件路径常量
        /// </summary>
        private static string AddressFilePath
        {
            get
            {
                // Read on every access, so a later change of working directory sends later reads
                // and writes to a different file.
                return Directory.GetCurrentDirectory().ToString();
            }
        }
        /// <summary>
        /// 地址文件完整路径
        /// </summary>
        private static string AddressFileFullPath
        {
            get
            {
                // Joined with a literal backslash, so a working directory of D:\shop gives
                // D:\shop\address.xml.
                return AddressFilePath + "\\" + AddressFileName;
            }
        }

        private string addressAlias;

        public string AddressAlias
        {
            get { return addressAlias; }
            set { addressAlias = value; }
        }

        private string receiverName;

        public string ReceiverName
        {
            get { return receiverName; }
            set { receiverName = value; }
        }

        private string receiverMobile;

        public string ReceiverMobile
        {
            get { return receiverMobile; }
            set { receiverMobile = value; }
        }

        private string receiverProvince;
        /// <summary>
        /// 省份
        /// </summary>
        public string ReceiverProvince
        {
            get { return receiverProvince; }
            set { receiverProvince = value; }
        }

        private string receiverCity;
        /// <summary>
        /// 城市
        /// </summary>
        public string ReceiverCity
        {
            get { return receiverCity; }
            set { receiverCity = value; }
        }

        private string receiverDistrict;
        /// <summary>
        /// 区、县
        /// </summary>
        public string ReceiverDistrict
        {
            get { return receiverDistrict; }
            set { receiverDistrict = value; }
        }

        private string receiverAddress;
        /// <summary>
        /// 详细地址
        /// </summary>
        public string ReceiverAddress
        {
            get { return receiverAddress; }
            set { receiverAddress = value; }
        }

        /// <summary>
        /// 检查地址文件是否存在
        /// </summary>
        /// <returns>返回值：是否存在，如果存在，返回true；否则返回false。</returns>
        public static bool IsAddressFileExist()
        {
            return File.Exists(AddressFileFullPath) ? true : false;
        }

        /// <summary>
        /// 检查该地址是否已经存在于文件
        /// </summary>
        /// <param name="address">地址类</param>
        /// <returns>返回文件中是否已经存在该地址。如果文件中存在，则返回true；否则返回false</returns>
        public static bool IsAddressExistInFile(TradeAddressClass address)
        {
            // A null argument or a missing file gives false without reading anything.
            if (null == address || !IsAddressFileExist())
                return false;

            // Each comparison calls Element(...).Value directly, so an address element lacking any
            // of the seven children throws NullReferenceException here rather than being skipped.
            // A null property on the argument never equals an element value, so it cannot match.
            var root = XElement.Load(AddressFileFullPath);
            var fileAddr = from addr in root.Elements("address")
                           where 
                           (addr.Element("AddressAlias").Value == address.AddressAlias) &&
                           (addr.Element("ReceiverName").Value == address.ReceiverName) &&
                           (addr.Element("ReceiverMobile").Value == address.ReceiverMobile) &&
                           (addr.Element("ReceiverProvince").Value == address.ReceiverProvince) &&
                           (addr.Element("ReceiverCity").Value == address.ReceiverCity) &&
                           (addr.Element("ReceiverDistrict").Value == address.ReceiverDistrict) &&
                           (addr.Element("ReceiverAddress").Value == address.ReceiverAddress) 
                           select addr;

            // Count walks every entry, so any number of identical matches, including duplicates,
            // yields true.
            return fileAddr.Count() > 0 ? true : false;
        }

        /// <summary>
        /// 从文件读取保存的地址
        /// </summary>
        /// <returns>从文件读取出来的地址列表</returns>
        public static List<TradeAddressClass> LoadAddressesFromFile()
        {
            // A missing file yields an empty list, never null, so callers can enumerate the result
            // directly.
            if (!IsAddressFileExist())
                return new List<TradeAddressClass>();

            var addresses = new List<TradeAddressClass>();
            var root = XElement.Load(AddressFileFullPath);
            // Missing children become string.Empty instead of throwing, so partly filled entries
            // still load, in file order.
            root.Elements("address").ToList().ForEach(addr =>
            {
                addresses.Add(new TradeAddressClass()
                {
                    AddressAlias = addr.Element("AddressAlias") != null ? addr.Element("AddressAlias").Value : string.Empty,
                    ReceiverName = addr.Element("ReceiverName") != null ? addr.Element("ReceiverName").Value : string.Empty,
                    ReceiverMobile = addr.Element("ReceiverMobile") != null ? addr.Element("ReceiverMobile").Value : string.Empty,
                    ReceiverProvince = addr.Element("ReceiverProvince") != null ? addr.Element("ReceiverProvince").Value : string.Empty,
                    ReceiverCity = addr.Element("ReceiverCity") != null ? addr.Element("ReceiverCity").Value : string.Empty,
                    ReceiverDistrict = addr.Element("ReceiverDistrict") != null ? addr.Element("ReceiverDistrict").Value : string.Empty,
                    ReceiverAddress = addr.Element("ReceiverAddress") != null ? addr.Element("ReceiverAddress").Value : string.Empty
                });
            });

            return addresses;
        }

        /// <summary>
        /// 保存新地址
        /// </summary>
        /// <param name="newTradeAddress">要保存的地址</param>
        public static void SaveNewAddress(TradeAddressClass newTradeAddress)
        {
            if (null == newTradeAddress)
                return;

            // A null property becomes an empty child element, which reads back as an empty string.
            // A stored entry therefore no longer equals an object that still holds null in that
            // field.
            XElement addr = new XElement("address", 
                new XElement("AddressAlias", newTradeAddress.AddressAlias), 
                new XElement("ReceiverName", newTradeAddress.ReceiverName),
                new XElement("ReceiverMobile", newTradeAddress.ReceiverMobile),
                new XElement("ReceiverProvince", newTradeAddress.ReceiverProvince),
                new XElement("ReceiverCity", newTradeAddress.ReceiverCity),
                new XElement("ReceiverDistrict", newTradeAddress.ReceiverDistrict),
                new XElement("ReceiverAddress", newTradeAddress.ReceiverAddress)
            );

            // The first save creates the file with a single entry. Later saves append at the end
            // without checking for an identical entry, so repeated saves of the same address leave
            // duplicates.
            if (!IsAddressFileExist()) // 不存在
            {
                XElement root = new XElement("addresses", addr);
                root.Save(AddressFileFullPath);
            }
            else // 已经存在
            {
                XElement root = XElement.Load(AddressFileFullPath);
                root.Add(addr);
                root.Save(AddressFileFullPath);
            }
        }

        /// <summary>
        /// 修改地址
        /// </summary>
        /// <param name="originalAddress">要修改的原有地址</param>
        /// <param name="newAddress">修改后的新地址</param>
        public static void UpdateAddress(TradeAddressClass originalAddress, TradeAddressClass newAddress)
        {
            // Returns silently if either argument is null, the file is missing, or no entry equals
            // the original. That existence check is what gives Find below a match to replace.
            if (null == originalAddress || null == newAddress || !IsAddressFileExist() || !IsAddressExistInFile(originalAddress))
                return;

            var root = XElement.Load(AddressFileFullPath);
            // Find returns the first entry in document order whose seven children equal the
            // original's. ReplaceWith swaps in a fresh element at the same position, so the
            // entry's place in the file and in LoadAddressesFromFile's list is kept.
            root.Elements("address").ToList().Find(addr =>
                    (addr.Element("AddressAlias").Value == originalAddress.AddressAlias) &&
                    (addr.Element("ReceiverName").Value == originalAddress.ReceiverName) &&
                    (addr.Element("ReceiverMobile").Value == originalAddress.ReceiverMobile) &&
                    (addr.Element("ReceiverProvince").Value == originalAddress.ReceiverProvince) &&
                    (addr.Element("ReceiverCity").Value == originalAddress.ReceiverCity) &&
                    (addr.Element("ReceiverDistrict").Value == originalAddress.ReceiverDistrict) &&
                    (addr.Element("ReceiverAddress").Value == originalAddress.ReceiverAddress)
            ).ReplaceWith(new XElement("address", 
                                    new XElement("AddressAlias", newAddress.AddressAlias),
                                    new XElement("ReceiverName", newAddress.ReceiverName), 
                                    new XElement("ReceiverMobile", newAddress.ReceiverMobile),
                                    new XElement("ReceiverProvince", newAddress.ReceiverProvince),
                                    new XElement("ReceiverCity", newAddress.ReceiverCity),
                                    new XElement("ReceiverDistrict", newAddress.ReceiverDistrict),
                                    new XElement("ReceiverAddress", newAddress.ReceiverAddress)
                                )
            );
            // Rewrites the whole file from the modified tree.
            root.Save(AddressFileFullPath);
        }

        /// <summary>
        /// 删除地址
        /// </summary>
        /// <param name="tradeAddress">要删除的地址</param>
        public static void DeleteExistAddress(TradeAddressClass tradeAddress)
        {
            // Unlike UpdateAddress there is no prior existence check. An address that is not found
            // is handled by the Count test below, with no exception.
            if (null == tradeAddress || !IsAddressFileExist())
                return;

            var root = XElement.Load(AddressFileFullPath);
            var addr = from a in root.Elements("address")
                       where
                       (a.Element("AddressAlias").Value == tradeAddress.AddressAlias) &&
                       (a.Element("ReceiverName").Value == tradeAddress.ReceiverName) &&
                       (a.Element("ReceiverMobile").Value == tradeAddress.ReceiverMobile) &&
                       (a.Element("ReceiverProvince").Value == tradeAddress.ReceiverProvince) &&
                       (a.Element("ReceiverCity").Value == tradeAddress.ReceiverCity) &&
                       (a.Element("ReceiverDistrict").Value == tradeAddress.ReceiverDistrict) &&
                       (a.Element("ReceiverAddress").Value == tradeAddress.ReceiverAddress)
                       select a;

            // The file is saved only when something was removed, so deleting an absent address
            // leaves the file untouched.
            if (addr.Count() > 0)
            {
                // First enumerates the deferred query again and removes only the earliest match,
                // so with duplicates one identical entry remains per call.
                addr.First().Remove();
                root.Save(AddressFileFullPath);
            }
        }
    }
}
