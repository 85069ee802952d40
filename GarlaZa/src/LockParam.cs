/*
 * Holds values and lists shared between threads; each member takes lock(this) for exactly one
 * read, write or list operation. The single-value classes guard one field. The list classes keep
 * entries in insertion order and hand out the stored Param objects themselves, so edits to a
 * returned Param happen outside the lock. A sequence such as Count then Get_Param can see another
 * thread's change between the calls; because the lock object is the instance, a caller can wrap
 * several calls in lock(instance) to keep them together.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;

namespace GarlaZa
{
    /// <summary>
    /// 锁[整数]
    /// </summary>
    public class IntLockPara
    {
        /// <summary>
        /// Each get or set is whole, but a read followed by a write, such as Value++, takes the
        /// lock twice and is not one atomic step.
        /// </summary>
        private int _int = 0;
        public int Value
        {
            get { lock (this) { return _int; } }
            set { lock(this){ _int=value; } }
        }
    }

    /// <summary>
    /// 锁[整数]
    /// </summary>
    public class LongLockPara
    {
        /// <summary>
        /// The lock also keeps 64-bit reads and writes whole in a 32-bit process, where a plain
        /// long access is not guaranteed to be atomic.
        /// </summary>
        private long _long = 0;
        public long Value
        {
            get { lock (this) { return _long; } }
            set { lock (this) { _long = value; } }
        }
    }

    /// <summary>
    /// 锁[布尔]
    /// </summary>
    public class BoolLockPara
    {
        private bool _bool = false;
        public bool Value
        {
            get { lock (this) { return _bool; } }
            set { lock (this) { _bool = value; } }
        }
    }

    /// <summary>
    /// 锁[列表]
    /// </summary>
    public class IntLockList
    {
        public class Param
        {
            public int Value { get; set; }
        }
        /// <summary>
        /// Only this class touches the list, and every member does so inside lock(this).
        /// </summary>
        private readonly List<Param> paramList = new List<Param>();

        /// <summary>
        /// 排序取回数组
        /// </summary>
        /// <returns></returns>
        public Param[] SortBy()
        {
            // Sorted under the lock, so a concurrent Add or RemoveAt waits for it.
            lock (this)
            {
                // Returns a new array sorted by Value in ascending order; OrderBy is stable, so
                // equal values keep insertion order, and the list itself stays unsorted.
                return paramList.OrderBy(x => x.Value).ToArray();
            }
        }
        /// <summary>
        /// 取List 锁中的值
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            lock (this) { return paramList.Count; }
        }
        /// <summary>
        /// 清空 List 锁
        /// </summary>
        public void Clear()
        {
            lock (this) { paramList.Clear(); }
        }
        /// <summary>
        /// 增加值到 List 锁
        /// </summary>
        /// <param name="info"></param>
        public void Add(Param info)
        {
            // Adding the same Param twice stores it twice, since nothing checks for duplicates.
            lock (this) { paramList.Add(info);}
        }
        public void RemoveAt(int index)
        {
            lock (this) { paramList.RemoveAt(index); }
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public Param Get_Param(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0 to Count() - 1, as List
            // does.
            lock (this) { return paramList[index];}
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public int Get_Value(int index)
        {
            lock (this) { return paramList[index].Value; }
        }
    }
    /// <summary>
    /// 锁[列表]
    /// </summary>
    public class ImageLockList
    {
        /// <summary>
        /// Entries are identified by the Index, Group and Value triple; Result, Byte and Data are
        /// the payload.
        /// </summary>
        public class Param
        {
            public int Index { get; set; }
            public int Group { get; set; }
            public int Value { get; set; }
            public int Result { get; set; }
            public byte[] Byte { get; set; }
            public string[] Data { get; set; }
        }
        private readonly List<Param> _ParamList = new List<Param>();

        /// <summary>
        /// 取List 锁中的值
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            lock (this) { return _ParamList.Count; }
        }
        /// <summary>
        /// 清空 List 锁
        /// </summary>
        public void Clear()
        {
            lock (this) { _ParamList.Clear(); }
        }
        /// <summary>
        /// 增加值到 List 锁
        /// </summary>
        /// <param name="info"></param>
        public void Add(Param info)
        {
            lock (this) { _ParamList.Add(info); }
        }
        public void RemoveAt(int index)
        {
            lock (this) { _ParamList.RemoveAt(index); }
        }
        /// <summary>
        /// Removes only the first entry matching the triple; with no match, the list is unchanged.
        /// </summary>
        public void RemoveAt(Param para)
        {
            lock (this)
            {
                // Reading count once is enough because the loop returns right after its single
                // removal.
                int count = _ParamList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (_ParamList[i].Index == para.Index &&
                        _ParamList[i].Group == para.Group &&
                        _ParamList[i].Value == para.Value)
                    {
                        _ParamList.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public Param Get_Param(int index)
        {
            // Returns the stored object, so setting Result on it bypasses the lock, while
            // Set_Param changes it under the lock.
            lock (this) { return _ParamList[index]; }
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public Param[] Get_Params(int index)
        {
            // Collects every entry with this Index in list order, ignoring Group and Value; no
            // match gives an empty array.
            lock (this) 
            {
                List<Param> Params = new List<Param>();
                int count = _ParamList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (_ParamList[i].Index == index)
                    {
                        Params.Add(_ParamList[i]);
                    }
                }
                return Params.ToArray();
            }
        }
        /// <summary>
        /// 设置 List 锁中的值
        /// </summary>
        /// <param name="para"></param>
        public void Set_Param(Param para)
        {
            // Copies Result and Data into the first entry matching the triple and leaves Byte
            // alone; an unmatched para is not added. For entries (1,0,5) and (1,1,5), a para of
            // (1,1,5) updates only the second.
            lock (this)
            {
                int count = _ParamList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (_ParamList[i].Index==para.Index &&
                        _ParamList[i].Group==para.Group &&
                        _ParamList[i].Value==para.Value)
                    {
                        _ParamList[i].Result = para.Result;
                        _ParamList[i].Data = para.Data;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nests entries as Index, then Groups, then Values. The lock covers only the outer list, so
    /// once a Param is returned, its Groups and Values lists are used without the lock.
    /// </summary>
    public class TotalLockList
    {
        public class Param
        {
            public int Index { get; set; }
            public List<GroupParam> Groups { get; set; }
        }
        public class GroupParam
        {
            public int Group { get; set; }
            public List<ValueParam> Values { get; set; }
        }
        public class ValueParam 
        {
            public int Value { get; set; }
            public int Result { get; set; }
            public byte[] Byte { get; set; }
            public string[] Data { get; set; }
        }

        private readonly List<Param> _ParamList = new List<Param>();

        /// <summary>
        /// 取List 锁中的值
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            lock (this) { return _ParamList.Count; }
        }
        /// <summary>
        /// 清空 List 锁
        /// </summary>
        public void Clear()
        {
            lock (this) { _ParamList.Clear(); }
        }
        /// <summary>
        /// 增加值到 List 锁
        /// </summary>
        /// <param name="info"></param>
        public void Add(Param info)
        {
            lock (this) { _ParamList.Add(info); }
        }
        public void RemoveAt(int index)
        {
            lock (this) { _ParamList.RemoveAt(index); }
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public Param Get_Param(int index)
        {
            lock (this) { return _ParamList[index]; }
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public Param[] Get_Params(int index)
        {
            // Uses the same filter as ImageLockList: all entries with this Index, in list order,
            // or an empty array.
            lock (this)
            {
                List<Param> Params = new List<Param>();
                int count = _ParamList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (_ParamList[i].Index == index)
                    {
                        Params.Add(_ParamList[i]);
                    }
                }
                return Params.ToArray();
            }
        }
    }
    /// <summary>
    /// 锁[列表]
    /// </summary>
    public class ImageSaveList
    {
        /// <summary>
        /// One image record holding its bytes, its file name and its format, which is JPEG unless
        /// set.
        /// </summary>
        public class Param
        {
            /// <summary>
            /// 缓存数据
            /// </summary>
            public byte[] ImageData { get; set; }
            /// <summary>
            /// 文件名
            /// </summary>
            public string FileName { get; set; }
            /// <summary>
            /// 文件格式
            /// </summary>
            public ImageFormat SaveFormat { get; set; } = ImageFormat.Jpeg;
        }
        /// <summary>
        /// Entries stay in Add order, so Get_Param(0) and RemoveAt(0) read and drop the oldest
        /// entry.
        /// </summary>
        private readonly List<Param> paramList = new List<Param>();

        /// <summary>
        /// 取List 锁中的值
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            lock (this) { return paramList.Count; }
        }
        /// <summary>
        /// 清空 List 锁
        /// </summary>
        public void Clear()
        {
            lock (this) { paramList.Clear(); }
        }
        /// <summary>
        /// 增加值到 List 锁
        /// </summary>
        /// <param name="info"></param>
        public void Add(Param info)
        {
            lock (this) { paramList.Add(info); }
        }
        public void RemoveAt(int index)
        {
            // Removes by position, so each later entry's index shifts down by one.
            lock (this) { paramList.RemoveAt(index); }
        }
        /// <summary>
        /// 读取 List 锁中的值
        /// </summary>
        /// <param name="index"></param>
        public Param Get_Param(int index)
        {
            lock (this) { return paramList[index]; }
        }
    }
}
