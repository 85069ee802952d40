/*
 * Keeps four lists of records that several threads share: single-barcode entries, multi-barcode
 * entries, SubCode/ParentCode groupings, and entries for printing. Each class wraps a private List
 * and takes lock(this) around every single operation, so each call is atomic but a sequence of
 * calls is not. Items are addressed by position. An index taken from Count() or an earlier call
 * can therefore point to a different item, or past the end, if another thread removes an item in
 * between, and the List indexer then throws ArgumentOutOfRangeException. Getters hand out the
 * stored objects themselves, not copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaZa
{
    /// <summary>
    /// 条码缓存类
    /// </summary>
    public class BarcodeLockList
    {
        /// <summary>
        /// Every member locks on this instance, so outside code that locks the same object is
        /// serialized with these calls.
        /// </summary>
        private readonly List<Param> paramList = new List<Param>();

        /// <summary>
        /// An entry with one barcode string plus a Message. OrderInfo is a public field initialised
        /// to a new OrderModel, so a new Param never has it null unless a caller replaces it.
        /// </summary>
        public class Param
        {
            public int DeviceId { get; set; }
            public int GroupFlag { get; set; }
            public string Barcode { get; set; }
            public string Message { get; set; }
            public DateTime RecordTime { get; set; }
            public OrderModel OrderInfo = new OrderModel();
        }

        /// <summary>
        /// Returns a new array ordered by DeviceId and leaves the list order untouched. OrderBy is
        /// stable, so entries with DeviceIds 3, 1, 3 come back as 1, 3, 3, with the two 3s in
        /// insertion order. The array holds the same Param objects as the list.
        /// </summary>
        public Param[] SortBy()
        {
            // Sorted under the lock, so an Add, RemoveAt or Clear on another thread waits for it.
            lock (this)
            {
                return paramList.OrderBy(x => x.DeviceId).ToArray();
            }
        }

        /// <summary>
        /// Zero on an empty list, and then every index-based call in this class throws.
        /// </summary>
        public int Count()
        {
            lock (this)
            {
                return paramList.Count;
            }
        }

        public void Clear()
        {
            lock (this)
            {
                paramList.Clear();
            }
        }

        public void Add(Param info)
        {
            lock (this)
            {
                paramList.Add(info);
            }
        }

        /// <summary>
        /// Shifts every later entry down by one, so after RemoveAt(0) the former index 1 is index
        /// 0. When removing several entries, go from the highest index down so the remaining
        /// indexes stay valid.
        /// </summary>
        public void RemoveAt(int index)
        {
            lock (this)
            {
                paramList.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns the stored Param itself, so setting its properties afterwards happens outside
        /// this lock, unlike Set_Barcode.
        /// </summary>
        public Param Get_Param(int index)
        {
            lock (this)
            {
                return paramList[index];
            }
        }

        public int Get_GroupId(int index)
        {
            lock (this)
            {
                return paramList[index].GroupFlag;
            }
        }

        public int Get_ImageDeviceId(int index)
        {
            lock (this)
            {
                return paramList[index].DeviceId;
            }
        }

        public string Get_Barcode(int index)
        {
            lock (this)
            {
                return paramList[index].Barcode;
            }
        }

        /// <summary>
        /// Replaces the barcode under the lock, but the index must still name the intended entry
        /// after any removals since it was obtained.
        /// </summary>
        public void Set_Barcode(int index, string data)
        {
            lock (this)
            {
                paramList[index].Barcode = data;
            }
        }

        public DateTime Get_RecordTime(int index)
        {
            lock (this)
            {
                return paramList[index].RecordTime;
            }
        }
    }

    /// <summary>
    /// 条码缓存类
    /// </summary>
    public class BarcodeDataList
    {
        private readonly List<Param> paramList = new List<Param>();

        /// <summary>
        /// Like BarcodeLockList.Param, except the barcode is an array of strings and there is no
        /// Message.
        /// </summary>
        public class Param
        {
            public int DeviceId { get; set; }
            public int GroupFlag { get; set; }
            public string[] Barcode { get; set; }
            public DateTime RecordTime { get; set; }
            public OrderModel OrderInfo = new OrderModel();
        }

        public Param[] SortBy()
        {
            // Sorted under the lock, as in BarcodeLockList.SortBy.
            lock (this)
            {
                return paramList.OrderBy(x => x.DeviceId).ToArray();
            }
        }

        public int Count()
        {
            lock (this)
            {
                return paramList.Count;
            }
        }

        public void Clear()
        {
            lock (this)
            {
                paramList.Clear();
            }
        }

        public void Add(Param info)
        {
            lock (this)
            {
                paramList.Add(info);
            }
        }

        public void RemoveAt(int index)
        {
            lock (this)
            {
                paramList.RemoveAt(index);
            }
        }

        public Param Get_Param(int index)
        {
            lock (this)
            {
                return paramList[index];
            }
        }

        public int Get_GroupId(int index)
        {
            lock (this)
            {
                return paramList[index].GroupFlag;
            }
        }

        public int Get_ImageDeviceId(int index)
        {
            lock (this)
            {
                return paramList[index].DeviceId;
            }
        }

        /// <summary>
        /// The stored array is returned as is, so changing its elements changes the cached entry
        /// without taking the lock.
        /// </summary>
        public string[] Get_Barcode(int index)
        {
            lock (this)
            {
                return paramList[index].Barcode;
            }
        }

        /// <summary>
        /// Stores the caller's array reference, so later edits the caller makes to that array show
        /// up in the list.
        /// </summary>
        public void Set_Barcode(int index, string[] data)
        {
            lock (this)
            {
                paramList[index].Barcode = data;
            }
        }

        public DateTime Get_RecordTime(int index)
        {
            lock (this)
            {
                return paramList[index].RecordTime;
            }
        }
    }

    /// <summary>
    /// 组合锁定缓存类
    /// </summary>
    public class RelationLockList
    {
        private readonly List<Param> paramList = new List<Param>();

        /// <summary>
        /// One SubCode array under a ParentCode, with an index flag, group flag and free text. This
        /// class has no sorting or field getters, so callers read fields through Get_Param.
        /// </summary>
        public class Param
        {
            public int IndexFlag { get; set; }
            public int GroupFlag { get; set; }
            public string[] SubCode { get; set; }
            public string ParentCode { get; set; }
            public string Info { get; set; }
        }

        public int Count()
        {
            lock (this)
            {
                return paramList.Count;
            }
        }

        public void Clear()
        {
            lock (this)
            {
                paramList.Clear();
            }
        }

        public void Add(Param info)
        {
            lock (this)
            {
                paramList.Add(info);
            }
        }

        public void RemoveAt(int index)
        {
            lock (this)
            {
                paramList.RemoveAt(index);
            }
        }

        public Param Get_Param(int index)
        {
            lock (this)
            {
                return paramList[index];
            }
        }
    }

    /// <summary>
    /// 打印任務缓存列表
    /// </summary>
    public class PrinterLockList
    {
        private readonly List<Param> paramList = new List<Param>();

        /// <summary>
        /// The Count property belongs to a single entry and is unrelated to the list's Count()
        /// method. KeyValues is not created here, so it stays null until a caller sets it.
        /// </summary>
        public class Param
        {
            /// <summary>
            /// 请求打印次数
            /// </summary>
            public int Count { get; set; }
            /// <summary>
            /// 有序ICR编码
            /// </summary>
            public string[] Value { get; set; }
            /// <summary>
            /// ICR编码关键字键值对
            /// </summary>
            public Dictionary<string, string> KeyValues { get; set; }
        }

        public int Count()
        {
            lock (this)
            {
                return paramList.Count;
            }
        }

        public void Clear()
        {
            lock (this)
            {
                paramList.Clear();
            }
        }

        public void Add(Param info)
        {
            lock (this)
            {
                paramList.Add(info);
            }
        }

        public void RemoveAt(int index)
        {
            lock (this)
            {
                paramList.RemoveAt(index);
            }
        }

        public Param Get_Param(int index)
        {
            lock (this)
            {
                return paramList[index];
            }
        }
    }
}
