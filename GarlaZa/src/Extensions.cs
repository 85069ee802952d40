/*
 * Adds string extensions that turn text into a hex string of its UTF-16 little-endian bytes and
 * back. It also adds a DSkinGridList extension that inserts a coloured row from any thread by
 * running the work through the control's Invoke, and keeps at most 1000 rows.
 */
using DSkin.Controls;
using System;
using System.Drawing;
using System.Text;

namespace GarlaZa
{
    public static class Extensions
    {
        /// <summary> 
        /// 字符串转16进制字符串 
        /// </summary> 
        /// <param name="content"></param> 
        /// <returns></returns> 
        public static string GetUnicodeByString(this string content)
        {
            // Encoding.Unicode gives two little-endian bytes per UTF-16 unit, so "AB" becomes 41
            // 00 42 00 and the result is "41004200".
            byte[] unicodeBytes = Encoding.Unicode.GetBytes(content);

            string result = "";
            for (int i = 0; i < unicodeBytes.Length; i++)
            {
                result += unicodeBytes[i].ToString("X2");
            }
            return result;
        }

        /// <summary> 
        /// 16进制字符串转字符串 
        /// </summary> 
        /// <param name="content"></param> 
        /// <returns></returns> 
        public static string GetStringByUnicode(this string content)
        {

            // Expects an even number of hex digits, two per byte, as GetUnicodeByString produces;
            // "41004200" gives four bytes and so "AB" again.
            byte[] bytes = new byte[content.Length / 2];

            int j = 0;
            for (int i = 0; i < content.Length; i += 2)
            {
                bytes[j] = (byte)int.Parse(content.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                j++;
            }

            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);

        }

        /// <summary>
        /// 向DSkinGridList中插入一行数据
        /// </summary>
        /// <param name="control">DSkinGridList对象</param>
        /// <param name="values">为DSkinGridListRow赋的值</param>
        /// <param name="color">颜色</param>
        public static void InvokeData(this DSkinGridList control, string[] values, object color = null)
        {
            // The default is applied here because a Color can't be a compile-time parameter
            // default; any non-null color must hold a boxed Color for the cast below.
            if (color == null) color = Color.Black;
            control.Invoke((Action)(() =>
            {
                DSkinGridListRow item = new DSkinGridListRow();
                DSkinGridListCell[] cells = new DSkinGridListCell[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    cells[i] = new DSkinGridListCell()
                    {
                        Text = values[i],
                        ForeColor = (Color)color,
                    };
                }
                item.Cells.AddRange(cells);
                // New rows go on top; once there are more than 1000, the bottom row, which is the
                // oldest, is removed.
                control.Rows.Insert(0, item);
                if (control.Rows.Count > 1000)
                {
                    control.Rows.RemoveAt(control.Rows.Count - 1);
                }
            }));
        }
    }
}
