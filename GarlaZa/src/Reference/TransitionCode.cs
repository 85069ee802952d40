using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 专用于色箔产品切割后套印打印，当色箔产品切换时已经打印数字过渡防止物理随机数生成相同
    /// </summary>
    public class TransitionCode
    {
        /// <summary>
        /// 单号封装注册表
        /// </summary>
        private readonly string myKey = "TransitionCode";
        /// <summary>
        /// The OA day is captured once in Open and reused for every code until Open runs again.
        /// </summary>
        private string dateOA = "";
        private int number;
        private string prodId = "D";

        /// <summary>
        /// 开启接口
        /// </summary>
        /// <param name="prodid">表示改生产的产品属性，如D系列一个字母</param>
        /// <returns></returns>
        public bool Open(string prodid)
        {
            // Exactly one character is required because GetCode takes only the first character of
            // prodId.
            if (prodid == "" || prodid.Length != 1)
            {
                MessageBox.Show("首位不能为空，长度只能为1位，请检查！");
                return false;
            }
            else
            {
                prodId = prodid;
            }

            // Open must run before GetCode, because only Open sets dateOA.
            dateOA = DateTime.Now.ToOADate().ToString().Substring(0, 5);
            //从注册表读取值
            var registerValue = ReadRegister(myKey);

            try
            {
                // A non-numeric registry value resets the counter to 0 and writes that 0 back.
                number = Convert.ToInt32(registerValue);
            }
            catch (Exception)
            {
                number = 0;
                WriteRegister(myKey, number.ToString());
            }
            return true;
        }

        /// <summary>
        /// 仅仅是自身写入数据，不存在其它机台共用
        /// </summary>
        /// <param name="prodid"></param>
        /// <returns></returns>
        public bool Ini(string prodid)
        {
            if (prodid == "" || prodid.Length != 1)
            {
                MessageBox.Show("首位不能为空，长度只能为1位，请检查！");
                return false;
            }
            else
            {
                // Ini changes only the prefix. The counter and dateOA keep their current values.
                prodId = prodid;
            }

            return true;
        }

        /// <summary>
        /// 关闭接口
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            //数单结束要写入注册表值
            WriteRegister(myKey, number.ToString());

            return true;
        }

        /// <summary>
        /// 获取编码
        /// </summary>
        /// <returns></returns>
        public string GetCode()
        {
            number++;
            // The counter has six digits, so 999999 is followed by 1.
            if (number > 999999)
            {
                number = 1;
            }

            // The code is 1 prefix character, then the last 3 digits of the OA day, then 6 counter
            // digits, for 10 in all. Example: "D", dateOA "44927" and number 42 give "D927000042".
            var code = prodId.Substring(0, 1) + dateOA.Substring(2, 3) + number.ToString().PadLeft(6, '0');

            // The counter is saved after every code, so a crash loses at most the code in hand.
            WriteRegister(myKey, number.ToString());

            return code.Substring(0, 10);
        }

        /// <summary>
        /// 读取注册表信息
        /// </summary>
        /// <param name="keyName">键管理值键名称</param>
        /// <returns>返回值</returns>
        private string ReadRegister(string keyName)
        {
            RegistryKey rkRoot = Registry.LocalMachine;
            // CreateSubKey opens the key or creates it, and the value lives under
            // HKEY_LOCAL_MACHINE, which needs write access there.
            RegistryKey rkSubKey = rkRoot.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion");
            Object obj = rkSubKey.GetValue(keyName);
            rkSubKey.Close();

            //数据处理
            if (obj == null)
            {
                // When the value is missing, it is created from the current counter and reading
                // proceeds from "0".
                WriteRegister(myKey, number.ToString());
                return "0";
            }
            else
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// 将数据写入注册表
        /// </summary>
        /// <param name="keyName">键名</param>
        /// <param name="keyValue">键值</param>
        /// <returns>返回成功失败</returns>
        private bool WriteRegister(string keyName, string keyValue)
        {
            RegistryKey rkRoot = Registry.LocalMachine;
            RegistryKey rkSubKey = rkRoot.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion");
            rkSubKey.SetValue(keyName, keyValue);

            //注册表操作完成关闭接口
            rkSubKey.Close();
            // Both handles are closed after each write.
            rkRoot.Close();

            return true;
        }
    }
}
