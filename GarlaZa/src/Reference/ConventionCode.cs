/*
 * Builds printable serial codes and random check codes from the clock, random sources and
 * counters. The four blend-code methods share one layout, and each keeps its own pair of static
 * counters that live only in memory and start at zero in every process. The pure-code, RFID and
 * daily-increment methods instead keep a counter file under Helpers.AppDataPath that is read,
 * advanced and rewritten on each call, so their sequences continue across restarts. The salt and
 * check codes draw on the private helpers near the end, which use a Random seeded from a Guid, raw
 * Guid bytes, or one shared cryptographic generator guarded by a lock.
 */
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using HandyFrame;
using System.Windows.Forms;


namespace GarlaZa.Reference
{
    /// <summary>
    /// 生成编码的助手类
    /// </summary>
    public class ConventionCode
    {
        #region 关于打印机编码

        /// <summary>
        /// -----------------级混合编码总线1---------------------
        /// </summary>
        static int tn1 = 0;
        /// <summary>
        /// sn1 runs from 0 to 5 and is placed in front of the two day digits, while tn1 counts up
        /// to 1295 and then wraps. Both are static, so every GetLevelBlendCode1 call in the process
        /// advances the same pair.
        /// </summary>
        static int sn1 = 0;

        /// <summary>
        /// 级混合编码
        /// 公式OA日期+类别+[机器步号的65进制值]++[秒的65进制值的个位数重复时替换成随机数]+年份国标(2010为起始)+[秒的65进制值的十位数重复时替换成随机数]+[机器轮询的65进制值]+[秒的65进制值的个位数重复时替换成随机数]+月份国标(1到12月)+[秒的65进制值的十位数重复时替换成随机数]
        /// </summary>
        public static string GetLevelBlendCode1(string lineCode)
        {
            //获取当前时间
            DateTime dt = DateTime.Now;

            //生成各步

            //年代
            string year = blendChar[dt.Year - 2010].ToString();

            //月份
            string month = blendChar[dt.Month].ToString();

            //日
            string day = dt.Day.ToString().PadLeft(2, '0');

            //小时
            string hour = blendChar[dt.Hour].ToString();

            //分
            string minute = dt.Minute.ToString().PadLeft(2, '0');

            //秒
            string second = dt.Second.ToString().PadLeft(2, '0');


            //36进制总线1
            string code = "";
            // charLength is 36, the size of blendChar, so each pair of blendChar lookups below
            // writes a value from 0 to 1295 as two base-36 digits.
            int charLength = blendChar.Length;

            //循环计数
            tn1++;
            // tn1 is raised before use and wraps to 0 at 1296, so the first call gives 1 and the
            // sequence runs 1..1295, 0, 1 and so on; a larger value would need a third digit.
            if (tn1 >= charLength * charLength) tn1 = 0;

            //第一位
            int tempValue = tn1 / charLength;
            // This is the high base-36 digit of the counter: tn1 = 100 gives 100 / 36 = 2, so '2'.
            code += blendChar[tempValue];

            //第二位
            tempValue = tn1 % charLength;
            // This is the low digit: 100 % 36 = 28, which is 'S'. Then lineCode and the digit '1'
            // follow, so codes from the four blend methods differ in that position.
            code += blendChar[tempValue] + lineCode + "1";

            //分秒
            tempValue = int.Parse(second.Substring(0, 1) + minute);
            // The tens digit of the second goes in front of the two-digit minute, so second 47 and
            // minute 05 make "405" = 405, written as 405 / 36 = 11 ('B') and 405 % 36 = 9 ('9').
            // The largest value, 559, stays below 1296.
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            ////小时
            code += hour;

            //年替换字符随机数
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                // Random.Next excludes its upper bound, so RandNum(0, 2) gives "0" or "1" and the
                // index is 6..19 when the ones digit is 6 to 9. For example, ones digit 7 with "1"
                // gives 17, which is 'H'.
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                // For ones digits 0 to 5, RandNum(0, 3) puts 0, 1 or 2 in front, so the index
                // ranges 0..25 and stays inside blendChar.
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            // The year character needs dt.Year from 2010 to 2045, the 36 positions of blendChar;
            // outside that range the earlier lookup throws.
            code += year;
            // A char plus a string concatenates here, so the random character comes first and then
            // the month digit: 1..9, or A..C for months 10 to 12.
            code += blendChar[tempValue] + month;

            //按秒
            tempValue = int.Parse(sn1 + day);
            // sn1 (0..5) is concatenated in front of the two-digit day, so sn1 = 3 and day "09"
            // give 309, written as '8' 'L'. The maximum, 531, gives 'E' 'R'.
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            //月值替换
            second = dt.Second.ToString().PadLeft(2, '0');
            // second is rebuilt from the same dt, so its digits match the earlier ones; only the
            // new random draw can make this character differ from the earlier replacement.
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            // This character ends the code, which is 12 characters plus the length of lineCode.
            code += blendChar[tempValue];

            sn1++;
            // sn1 is advanced after use, so the first call uses 0. It wraps from 5 back to 0,
            // giving six values before it repeats.
            if (sn1 > 5) sn1 = 0;

            return code;
        }

        /// <summary>
        /// -----------------级混合编码总线2---------------------
        /// </summary>
        static int tn2 = 0;
        /// <summary>
        /// This is the bus-2 pair: sn2 runs 0..5 and tn2 wraps at 1296. Only GetLevelBlendCode2
        /// touches them.
        /// </summary>
        static int sn2 = 0;

        /// <summary>
        /// 级混合编码
        /// 公式OA日期+类别+[机器步号的65进制值]++[秒的65进制值的个位数重复时替换成随机数]+年份国标(2010为起始)+[秒的65进制值的十位数重复时替换成随机数]+[机器轮询的65进制值]+[秒的65进制值的个位数重复时替换成随机数]+月份国标(1到12月)+[秒的65进制值的十位数重复时替换成随机数]
        /// </summary>
        public static string GetLevelBlendCode2(string lineCode)
        {
            //获取当前时间
            DateTime dt = DateTime.Now;

            //生成各步

            //年代
            string year = blendChar[dt.Year - 2010].ToString();

            //月份
            string month = blendChar[dt.Month].ToString();

            //日
            string day = dt.Day.ToString().PadLeft(2, '0');

            //小时
            string hour = blendChar[dt.Hour].ToString();

            //分
            string minute = dt.Minute.ToString().PadLeft(2, '0');

            //秒
            string second = dt.Second.ToString().PadLeft(2, '0');


            //36进制总线2
            string code = "";
            // The steps match GetLevelBlendCode1 exactly; only the counters tn2/sn2 and the bus
            // digit '2' differ.
            int charLength = blendChar.Length;

            //循环计数
            tn2++;
            // tn2 is raised first and reset at 36 * 36, so the first call encodes 1.
            if (tn2 >= charLength * charLength) tn2 = 0;

            //第一位
            int tempValue = tn2 / charLength;
            code += blendChar[tempValue];

            //第二位
            tempValue = tn2 % charLength;
            // The bus digit '2' follows lineCode, which separates this sequence from the other
            // three buses.
            code += blendChar[tempValue] + lineCode + "2";

            //分秒
            tempValue = int.Parse(second.Substring(0, 1) + minute);
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            ////小时
            code += hour;

            //年替换字符随机数
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            code += year;
            code += blendChar[tempValue] + month;

            //按秒
            tempValue = int.Parse(sn2 + day);
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            //月值替换
            second = dt.Second.ToString().PadLeft(2, '0');
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            code += blendChar[tempValue];

            sn2++;
            // sn2 cycles through 0..5 and feeds the day pair on the next call.
            if (sn2 > 5) sn2 = 0;

            return code;
        }

        /// <summary>
        /// -----------------级混合编码总线3---------------------
        /// </summary>
        static int tn3 = 0;
        /// <summary>
        /// This is the bus-3 pair: sn3 runs 0..5 and tn3 wraps at 1296. Only GetLevelBlendCode3
        /// touches them.
        /// </summary>
        static int sn3 = 0;

        /// <summary>
        /// 级混合编码
        /// 公式OA日期+类别+[机器步号的65进制值]++[秒的65进制值的个位数重复时替换成随机数]+年份国标(2010为起始)+[秒的65进制值的十位数重复时替换成随机数]+[机器轮询的65进制值]+[秒的65进制值的个位数重复时替换成随机数]+月份国标(1到12月)+[秒的65进制值的十位数重复时替换成随机数]
        /// </summary>
        public static string GetLevelBlendCode3(string lineCode)
        {
            //获取当前时间
            DateTime dt = DateTime.Now;

            //生成各步

            //年代
            string year = blendChar[dt.Year - 2010].ToString();

            //月份
            string month = blendChar[dt.Month].ToString();

            //日
            string day = dt.Day.ToString().PadLeft(2, '0');

            //小时
            string hour = blendChar[dt.Hour].ToString();

            //分
            string minute = dt.Minute.ToString().PadLeft(2, '0');

            //秒
            string second = dt.Second.ToString().PadLeft(2, '0');


            //36进制总线3
            string code = "";
            // The layout is the same as GetLevelBlendCode1, using tn3/sn3 and the bus digit '3'.
            int charLength = blendChar.Length;

            //循环计数
            tn3++;
            if (tn3 >= charLength * charLength) tn3 = 0;

            //第一位
            int tempValue = tn3 / charLength;
            code += blendChar[tempValue];

            //第二位
            tempValue = tn3 % charLength;
            // The bus digit '3' follows lineCode.
            code += blendChar[tempValue] + lineCode + "3";

            //分秒
            tempValue = int.Parse(second.Substring(0, 1) + minute);
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            ////小时
            code += hour;

            //年替换字符随机数
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            code += year;
            code += blendChar[tempValue] + month;

            //按秒
            tempValue = int.Parse(sn3 + day);
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            //月值替换
            second = dt.Second.ToString().PadLeft(2, '0');
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            code += blendChar[tempValue];

            sn3++;
            // sn3 wraps from 5 back to 0.
            if (sn3 > 5) sn3 = 0;

            return code;
        }

        /// <summary>
        /// -----------------级混合编码总线4---------------------
        /// </summary>
        static int tn4 = 0;

        /// <summary>
        /// 级混合编码
        /// 公式OA日期+类别+[机器步号的65进制值]++[秒的65进制值的个位数重复时替换成随机数]+年份国标(2010为起始)+[秒的65进制值的十位数重复时替换成随机数]+[机器轮询的65进制值]+[秒的65进制值的个位数重复时替换成随机数]+月份国标(1到12月)+[秒的65进制值的十位数重复时替换成随机数]
        /// </summary>
        public static string GetLevelBlendCode4(string lineCode)
        {
            //获取当前时间
            DateTime dt = DateTime.Now;

            //生成各步

            //年代
            string year = blendChar[dt.Year - 2010].ToString();

            //月份
            string month = blendChar[dt.Month].ToString();

            //日
            string day = dt.Day.ToString().PadLeft(2, '0');

            //小时
            string hour = blendChar[dt.Hour].ToString();

            //分
            string minute = dt.Minute.ToString().PadLeft(2, '0');

            //秒
            string second = dt.Second.ToString().PadLeft(2, '0');


            //36进制总线4
            string code = "";
            // The layout is the same as GetLevelBlendCode1, using tn4 and sn4; sn4 is declared
            // among the fields at the end of the class.
            int charLength = blendChar.Length;

            //循环计数
            tn4++;
            if (tn4 >= charLength * charLength) tn4 = 0;

            //第一位
            int tempValue = tn4 / charLength;
            code += blendChar[tempValue];

            //第二位
            tempValue = tn4 % charLength;
            // The bus digit '4' follows lineCode.
            code += blendChar[tempValue] + lineCode + "4";

            //分秒
            tempValue = int.Parse(second.Substring(0, 1) + minute);
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            ////小时
            code += hour;

            //年替换字符随机数
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            code += year;
            code += blendChar[tempValue] + month;

            //按秒
            tempValue = int.Parse(sn4 + day);
            code += blendChar[tempValue / charLength].ToString() + blendChar[tempValue % charLength];

            //月值替换
            second = dt.Second.ToString().PadLeft(2, '0');
            if (int.Parse(second.Substring(1, 1)) > 5)
            {
                tempValue = int.Parse(RandNum(0, 2) + second.Substring(1, 1));
            }
            else
            {
                tempValue = int.Parse(RandNum(0, 3) + second.Substring(1, 1));
            }
            code += blendChar[tempValue];

            sn4++;
            // sn4 cycles through 0..5 like the other buses.
            if (sn4 > 5) sn4 = 0;

            return code;
        }

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode1(string lineCode, int length = 20)
        {
            // dt is used only for the first 5 characters of its OLE Automation date string at the
            // end. These are the whole-day count while that count has five digits.
            DateTime dt = DateTime.Now;

            // This gives the digits left for the counter: length minus lineCode, minus the 5 date
            // characters and the 1 category digit, so the result is exactly length long. For
            // example, length 20 with a 4-character lineCode leaves 10 digits. length must exceed
            // lineCode.Length + 6, since PadLeft throws on a negative width.
            int charLength = length - lineCode.Length - 6;

            // The directory is created first so that the read and write below have a folder to
            // use.
            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "LevelPureCode1.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        // The file holds only the last number issued, as decimal text. An empty or
                        // non-numeric file makes Convert throw, and the catch turns that into 0,
                        // so numbering restarts at 1.
                        number = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    number = 0;
                }

                // The stored value is advanced before it is saved and returned.
                number++;

                if (number > int.MaxValue)
                {
                    number = 1;
                }

                // When the number needs more digits than charLength allows, it restarts at 1. For
                // example, with charLength 3 the stored 999 becomes 1000, which has four digits,
                // so 1 is issued instead.
                if (number.ToString().Length > charLength)
                {
                    number = 1;
                }

                // Passing false to StreamWriter overwrites the file, so it keeps a single value:
                // the number returned by this call.
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                // With no file yet, the sequence starts at 1, and that value is written at once so
                // the next call continues from it.
                number++;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }

            //级-点-OA日期（截取前5位）-类别-生产线号-数量
            return dt.ToOADate().ToString().Substring(0, 5) + "1" + lineCode + number.ToString().PadLeft(charLength, '0');
        }

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode2(string lineCode, int length = 20)
        {
            DateTime dt = DateTime.Now;

            // The logic is the same as GetLevelPureCode1, but the counter file is
            // LevelPureCode2.dat and the category digit is '2', so this category numbers on its
            // own.
            int charLength = length - lineCode.Length - 6;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "LevelPureCode2.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        number = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    number = 0;
                }

                number++;

                if (number > int.MaxValue)
                {
                    number = 1;
                }

                // The wrap to 1 happens once the counter outgrows its charLength-digit field.
                if (number.ToString().Length > charLength)
                {
                    number = 1;
                }

                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                number++;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }

            //级-点-OA日期（截取前5位）-类别-生产线号-数量
            return dt.ToOADate().ToString().Substring(0, 5) + "2" + lineCode + number.ToString().PadLeft(charLength, '0');
        }

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode3(string lineCode, int length = 20)
        {
            DateTime dt = DateTime.Now;

            // The logic is the same as GetLevelPureCode1, with LevelPureCode3.dat and the category
            // digit '3'.
            int charLength = length - lineCode.Length - 6;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "LevelPureCode3.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        number = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    number = 0;
                }

                number++;

                if (number > int.MaxValue)
                {
                    number = 1;
                }

                // The wrap to 1 happens once the counter outgrows its field.
                if (number.ToString().Length > charLength)
                {
                    number = 1;
                }

                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                number++;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }

            //级-点-OA日期（截取前5位）-类别-生产线号-数量
            return dt.ToOADate().ToString().Substring(0, 5) + "3" + lineCode + number.ToString().PadLeft(charLength, '0');
        }

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode4(string lineCode, int length = 20)
        {
            DateTime dt = DateTime.Now;

            // The logic is the same as GetLevelPureCode1, with LevelPureCode4.dat and the category
            // digit '4'.
            int charLength = length - lineCode.Length - 6;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "LevelPureCode4.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        number = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    number = 0;
                }

                number++;

                if (number > int.MaxValue)
                {
                    number = 1;
                }

                // The wrap to 1 happens once the counter outgrows its field.
                if (number.ToString().Length > charLength)
                {
                    number = 1;
                }

                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                number++;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }

            //级-点-OA日期（截取前5位）-类别-生产线号-数量
            return dt.ToOADate().ToString().Substring(0, 5) + "4" + lineCode + number.ToString().PadLeft(charLength, '0');
        }
        /// <summary>
        /// The result is the 5-character OA day, lineCode, the time as yyyyMMddHHmm and a 5-digit
        /// counter: 22 characters plus lineCode, with no category digit. The time text comes from a
        /// second read of the clock, not from dt.
        /// </summary>
        public static string GetLevelPureRFIDCode(string lineCode)
        {
            DateTime dt = DateTime.Now;

            // The counter field is fixed at five digits, independent of lineCode.
            int charLength = 5;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "LevelPureRFIDCode.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        number = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    number = 0;
                }

                number++;

                if (number > int.MaxValue)
                {
                    number = 1;
                }

                // With a five-digit field, the number after 99999 is 1.
                if (number.ToString().Length > charLength)
                {
                    number = 1;
                }

                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                number++;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }

            //级-点-OA日期（截取前5位）-类别-生产线号-yyyyMMddHHmm-数量
            return string.Format("{0}{1}{2:yyyyMMddHHmm}{3}", dt.ToOADate().ToString().Substring(0, 5), lineCode, DateTime.Now, number.ToString().PadLeft(5, '0'));
        }
        #endregion

        #region 有盐字符
        /// <summary>
        /// 生成防伪标或盐标系列化编码
        /// 公式为OA日期（取小数点前面的数）+特征号+数量
        /// </summary>
        public static string GetSaltBoxCode(string lineNo)
        {
            // The code is lineNo, the 5-character OA day and 8 random digits from the
            // cryptographic helper.
            string code = lineNo + DateTime.Now.ToOADate().ToString().Substring(0, 5) + GenerateCheckCodeNum(8);
            int checkSum = 0;//校验和
            for (int i = 0; i < code.Length; i++)
            {
                // Convert.ToInt32 on a char gives its UTF-16 code, so the digits '1' and '2' add
                // 49 + 50 = 99.
                checkSum += Convert.ToInt32(code[i]);//累加所有byte值
            }
            // Only the last decimal digit of the sum is appended (9 in that example), so the code
            // is lineNo plus 14 characters.
            code += checkSum.ToString().Substring(checkSum.ToString().Length - 1, 1);
            return code;
        }

        /// <summary>
        /// 生成防伪标或盐标字符
        /// 公式为OA日期（取小数点前面的数）+特征号+数量
        /// </summary>
        public static string GetSaltHexCode(string level)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(level);
            sb.Append(DateTime.Now.ToString("yyMMdd"));
            // This appends 11 characters from 0-9 and A-Z, built from two Guids as chunks of 8 and
            // 3.
            sb.Append(GenerateUniqueText(11));
            // RandNum(00, 99) gives 0..98 because the upper bound is excluded, and padding keeps
            // it at two digits. The result is level plus 19 characters.
            sb.Append(RandNum(00, 99).ToString().PadLeft(2, '0'));

            return sb.ToString();
        }

        #endregion

        #region 自增值操作

        /// <summary>
        /// 生产共用流水号我们这边文件也要用到
        /// </summary>
        /// <returns></returns>
        public static int GetIncreaseCode()
        {
            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            // The file holds the day as yyyy-MM-dd, then '|', then the count for that day.
            string file = Path.Combine(Helpers.AppDataPath, "IncreaseCode.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        string[] strResult = sr.ReadToEnd().Split('|');
                        // The stored count is reused only when its day is today; otherwise number
                        // stays 0, so each new day starts again at 1.
                        if (strResult[0] == DateTime.Now.ToString("yyyy-MM-dd"))
                        {
                            number = Convert.ToInt32(strResult[1]);
                        }
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    // Parse errors, such as a non-numeric count, fall back to 0, so the next
                    // number is 1.
                    number = 0;
                }

                number++;

                if (number > int.MaxValue)
                {
                    number = 1;
                }

                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    // Today's day is written with the count. A stored count of 41 for today yields
                    // 42, while a count from an earlier day yields 1.
                    sw.Write(DateTime.Now.ToString("yyyy-MM-dd") + "|" + number.ToString());
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                // A missing file starts the day at 1.
                number = 1;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(DateTime.Now.ToString("yyyy-MM-dd") + "|" + number.ToString());
                    sw.Close();
                    sw.Dispose();
                }
            }

            return number;
        }

        #endregion

        #region 测试字符集合
        /// <summary>
        /// 产生指定长度的不重复ID7以固定字长8进行拆分，利用byte的自身优势随机取数65进制进行
        /// </summary>
        /// <param name="num">字符的长度</param>
        /// <returns>带字母与数字的字符串对象</returns>
        private static string GenerateUniqueText(int num)
        {
            // num is cut into 8-character chunks plus a shorter last one: 11 gives one chunk of 8
            // and one of 3, 16 gives two of 8, and 0 gives an empty string.
            int fullChunks = num / 8;
            int remainder = num % 8;
            int chunks = remainder > 0 ? fullChunks + 1 : fullChunks;

            string str = String.Empty;
            for (int i = 0; i < chunks; i++)
            {
                // Only the extra last chunk takes the remainder; when num divides by 8 there is no
                // such chunk.
                int chunkLength = (i + 1) > fullChunks ? remainder : 8;
                string current = String.Empty;

                string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                char[] chunk = new char[chunkLength];
                Guid guid = Guid.NewGuid();//产生随机数
                // A Guid yields 16 bytes. Because chunkLength is never above 8,
                // bytes[chunkLength + j] stays at index 15 or below.
                byte[] bytes = guid.ToByteArray();

                for (int j = 0; j < chunkLength; j++)
                {
                    // Each character sums two Guid bytes and takes the result modulo 36, which
                    // selects any of the 36 chars.
                    chunk[j] = chars[(bytes[j] + bytes[chunkLength + j]) % 36];//为了更改随机数
                }
                // Aggregate appends the chars to the empty string, so each chunk adds exactly
                // chunkLength characters and the result is num long.
                str += chunk.Aggregate(current, (acc, r) => acc + r);
            }
            return str;
        }

        /// <summary>
        /// 随机数
        /// </summary>
        /// <param name="startVal">起始值</param>
        /// <param name="endVal">结束值</param>
        /// <returns></returns>
        private static string RandNum(int startVal, int endVal)
        {
            // A new Random is made per call, seeded from a Guid hash instead of the clock. Next
            // excludes endVal, so the result lies from startVal to endVal - 1, returned as text
            // for the string splicing in the blend codes.
            Random random = new Random(Guid.NewGuid().GetHashCode());
            return random.Next(startVal, endVal).ToString();
        }

        /// <summary>
        /// 安全随机数
        /// </summary>
        /// <returns>非负整数</returns>
        private static int NextSecureInt()
        {
            byte[] bytes = new byte[4];
            // secureRandom is one static instance shared by all callers; the lock lets only one
            // thread fill bytes at a time.
            lock (secureRandom)
            {
                secureRandom.GetBytes(bytes);
            }
            // Masking with int.MaxValue clears the sign bit, so the result is 0..int.MaxValue and
            // the % steps in the callers never see a negative value.
            return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
        }

        /// <summary>
        /// This builds codeCount decimal digits: 48 is '0', so num % 10 maps to '0'..'9'. A
        /// codeCount of 0 gives an empty string.
        /// </summary>
        private static string GenerateCheckCodeNum(int codeCount)
        {
            string str = string.Empty;
            //产生随机数
            for (int i = 0; i < codeCount; i++)
            {
                int num = NextSecureInt();
                char symbol;
                symbol = Convert.ToChar(48 + (ushort)(num % (10)));
                str += symbol.ToString();
            }
            return str;
        }

        /// <summary>
        /// 产生使用大小写字母与数字组成的防伪码
        /// </summary>
        /// <param name="codeCount">防伪码字长</param>
        /// <returns></returns>
        public static string GenerateCheckCode(int codeCount)
        {
            // Each of the codeCount characters is a digit or an uppercase letter; no lowercase
            // letters are produced.
            string str = string.Empty;
            //产生随机数
            for (int i = 0; i < codeCount; i++)
            {
                char symbol;
                int num = NextSecureInt();
                // The parity of the random value chooses between a digit and an uppercase letter,
                // and the rest of it (num / 2) picks which one. 65 is 'A', so num / 2 % 26 maps to
                // 'A' to 'Z'.
                if (num % 2 == 0)
                {
                    //数字Chr（48+Rnd（1-10）内的值）
                    symbol = Convert.ToChar(48 + (ushort)(num / 2 % (10)));
                }
                else
                {
                    //字母Chr（65+Rnd（1-26）内的值）
                    symbol = Convert.ToChar(65 + (ushort)(num / 2 % (26)));
                }
                str += symbol.ToString();
            }
            return str;
        }
        #endregion
        /// <summary>
        /// These are 36 symbols, digits then A-Z, so an index is a base-36 digit value. Every
        /// lookup in the blend methods must stay within 0..35.
        /// </summary>
        private static readonly char[] blendChar = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
        /// <summary>
        /// This is the bus-4 sn counter (0..5), used only by GetLevelBlendCode4.
        /// </summary>
        static int sn4 = 0;
        /// <summary>
        /// This is the single cryptographic generator that NextSecureInt shares among its callers.
        /// </summary>
        private static readonly RandomNumberGenerator secureRandom = RandomNumberGenerator.Create();


    }
}
