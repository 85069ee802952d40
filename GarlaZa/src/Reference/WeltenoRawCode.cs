/*
 * Builds fixed-length codes from 'S', the line code, four date-and-hour characters and a
 * zero-padded counter. Each of the three methods keeps its own counter file under
 * Helpers.AppDataPath, which is read, advanced and rewritten on every call, so numbering survives
 * restarts and the three sequences run separately. Year, month, day and hour each map to one
 * character through three lookup tables that leave out 0 and several letters.
 */
using System;
using System.IO;
using System.Text;
using HandyFrame;
using System.Windows.Forms;


namespace GarlaZa.Reference
{
    public class WeltenoRawCode
    {
        /// <summary>
        /// This table has 31 characters: one per day of the month (day 31 is 'Y') and one per year
        /// from 2021 to 2051. Other years make the lookup throw.
        /// </summary>
        private static readonly char[] DataChar1 = { '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y' };
        /// <summary>
        /// These 12 characters are indexed by month - 1: month 1 is '1', month 10 is 'A' and month
        /// 12 is 'E'.
        /// </summary>
        private static readonly char[] DataChar2 = { '1', '2', '3', '4', '5', '6', '7', '8', '9','A', 'C','E' };
        /// <summary>
        /// These 24 characters are indexed by hour 0..23, so hour 0 is '1' and hour 23 is 'R'.
        /// </summary>
        private static readonly char[] DataChar3 = { '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A','C','D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N','P','Q','R'};

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode1(string lineCode, int length)
        {
            DateTime dt = DateTime.Now;
            // Year 2021 maps to index 0, which is '1'.
            string year = DataChar1[dt.Year - 2021].ToString();
            string month = DataChar2[dt.Month - 1].ToString(); 
            string day = DataChar1[dt.Day - 1].ToString();
            string hour = DataChar3[dt.Hour].ToString();

            // This is the counter width: length minus lineCode, minus the 'S' and the four date
            // characters, so the result is exactly length long. For example, length 16 with
            // lineCode "01" leaves 9 digits. length has no default here and must leave room for at
            // least one digit.
            int charLength = length - lineCode.Length - 5;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "WeltenoLevelPure1.dat");
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                    {
                        // The file stores only the last number; unreadable content becomes 0, so
                        // the next code uses 1.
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

                // A number wider than charLength restarts at 1; with width 3, 999 + 1 becomes 1.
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
                // On the first call with no file, the number 1 is issued and saved.
                number++;
                using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
                {
                    sw.Write(number);
                    sw.Close();
                    sw.Dispose();
                }
            }

            // With lineCode "01", year offset 0 ('1'), month 10 ('A'), day 31 ('Y'), hour 23
            // ('R'), counter 42 and width 9, the result is "S011AYR000000042".
            return $"S{lineCode}{year}{month}{day}{hour}{number.ToString().PadLeft(charLength, '0')}";
        }

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode2(string lineCode, int length)
        {
            DateTime dt = DateTime.Now;
            string year = DataChar1[dt.Year - 2021].ToString();
            string month = DataChar2[dt.Month - 1].ToString();
            string day = DataChar1[dt.Day - 1].ToString();
            string hour = DataChar3[dt.Hour].ToString();

            // The logic is the same as GetLevelPureCode1, but the counter lives in
            // WeltenoLevelPure2.dat, so it advances independently.
            int charLength = length - lineCode.Length - 5;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "WeltenoLevelPure2.dat");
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

                // The counter wraps to 1 once it outgrows its field.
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

            return $"S{lineCode}{year}{month}{day}{hour}{number.ToString().PadLeft(charLength, '0')}";
        }

        /// <summary>
        /// 级纯编码号
        /// 公式为2020675级码+生产线4位编号+production.level_code+168900（纯数字依次增加1）
        /// </summary>
        public static string GetLevelPureCode3(string lineCode, int length)
        {
            DateTime dt = DateTime.Now;
            string year = DataChar1[dt.Year - 2021].ToString();
            string month = DataChar2[dt.Month - 1].ToString();
            string day = DataChar1[dt.Day - 1].ToString();
            string hour = DataChar3[dt.Hour].ToString();

            // The logic is the same as GetLevelPureCode1, with WeltenoLevelPure3.dat as the
            // counter file.
            int charLength = length - lineCode.Length - 5;

            if (!Directory.Exists(Helpers.AppDataPath))
                Directory.CreateDirectory(Helpers.AppDataPath);

            int number = 0;
            string file = Path.Combine(Helpers.AppDataPath, "WeltenoLevelPure3.dat");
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

                // The counter wraps to 1 once it outgrows its field.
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

            return $"S{lineCode}{year}{month}{day}{hour}{number.ToString().PadLeft(charLength, '0')}";
        }
    }
}
