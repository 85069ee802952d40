/*
 * Tests CheckingRepeatObject, which keeps codes in a text file in the program's base directory,
 * and the code generators ConventionCode, WeltenoRawCode and TransitionCode. The duplicate-check
 * tests give each object a new GUID file name, so no run sees codes saved by another. A check
 * object needs Loading before Checking or InsertData succeed, and a second object on the same file
 * reads back what the first one saved. The generator tests derive expected lengths and positions
 * from the line code, and seed the counter files under Helpers.AppDataPath to force roll-overs and
 * daily restarts.
 */
using GarlaZa.Reference;
using HandyFrame;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 8 (duplicate-code check) and job 9 (code generators).
    /// </summary>
    public class CodeTests
    {
        [Fact]
        public void DuplicateCheckKeepsSavedCodesAcrossRestart()
        {
            string name = "Repeat" + Guid.NewGuid().ToString("N") + ".txt";
            using (var check = new CheckingRepeatObject(name))
            {
                Assert.True(check.Loading());
                // A new code passes and is saved; checking it again fails with "验证失败,已存在".
                Assert.True(check.Checking("C100", out string info));
                Assert.False(check.Checking("C100", out info));
                Assert.Equal("验证失败,已存在", info);
                // With false as the third argument, the code is held only in a temporary set:
                // EnptyTemp clears it, and it is not kept across the restart below.
                Assert.True(check.Checking("T1", out info, false));
                Assert.False(check.Checking("T1", out info, false));
                check.EnptyTemp();
                Assert.True(check.Checking("T1", out info, false));
                // Passing 4 as the fourth argument makes the three-character "ABC" fail.
                Assert.False(check.Checking("ABC", out info, true, 4));
                // InsertData saves without a prior Checking, and fails for a code already saved.
                Assert.True(check.InsertData("B200", out info));
                Assert.False(check.InsertData("B200", out info));
                check.InsertData(new[] { "A300", "A301" });
                check.DeleteCode(new[] { "A301" });
                // Saved codes are C100, B200, A300 and A301; removing A301 leaves 3. The temporary
                // T1 is not counted.
                Assert.Contains("CodeArrayCount:3", check.Status);
            }
            // A new object on the same file: B200 and A300 are still known, the deleted A301 and
            // the temporary T1 pass, and EmptyCode clears everything so C100 passes again.
            using (var check = new CheckingRepeatObject(name))
            {
                Assert.True(check.Loading());
                Assert.False(check.Checking("B200", out _));
                Assert.False(check.Checking("A300", out _));
                Assert.True(check.Checking("A301", out _));
                Assert.True(check.Checking("T1", out _, false));
                check.EmptyCode();
                Assert.True(check.Checking("C100", out _));
            }
        }

        [Fact]
        public void LoadingKeepsOnlyTheNewestMaxRecords()
        {
            string name = "Repeat" + Guid.NewGuid().ToString("N") + ".txt";
            // Three saved codes with MaxRecords 2: loading keeps the newest two, so K1 passes and
            // K3 is a duplicate.
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), new[] { "K1", "K2", "K3" });
            using (var check = new CheckingRepeatObject(name) { MaxRecords = 2 })
            {
                Assert.True(check.Loading());
                Assert.True(check.Checking("K1", out _, false));
                Assert.False(check.Checking("K3", out _, false));
            }
            // After the object is disposed, the file holds only the two kept codes.
            Assert.Equal(new[] { "K2", "K3" }, File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name)));
        }

        [Fact]
        public void FailedLoadsAndSavesAreReportedAndLeaveNoLockBehind()
        {
            string name = "Repeat" + Guid.NewGuid().ToString("N") + ".txt";
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            using (var check = new CheckingRepeatObject(name))
            {
                // Before Loading, Checking fails with a message starting "验证出现问题:".
                Assert.False(check.Checking("N1", out string info));
                Assert.StartsWith("验证出现问题:", info);
                // A directory in the file's place makes Loading fail. After it is removed, Loading
                // and InsertData succeed, so the failed load left nothing locked.
                Directory.CreateDirectory(path);
                Assert.False(check.Loading());
                Directory.Delete(path);
                Assert.True(check.Loading());
                Assert.True(check.InsertData("N2", out info));
            }

            // 300 lines so that the load is still filling its lists when the queued UI call runs.
            File.WriteAllLines(path, Enumerable.Range(0, 300).Select(i => "L" + i));
            using (var check = new CheckingRepeatObject(name))
            using (var pump = new System.Windows.Forms.Control())
            {
                // BeginInvoke needs a window handle, so the control is created first.
                pump.CreateControl();
                bool? saved = null;
                string info = null;
                // A UI event that the load pumps saves a code while the load still fills the lists.
                pump.BeginInvoke((Action)(() => saved = check.InsertData("NEW", out info)));
                Assert.True(check.Loading());
                // The insert made during the load fails with "插入失败,". Once the load ends, the same
                // code saves, and the last file line, L299, is known.
                Assert.False(saved);
                Assert.StartsWith("插入失败,", info);
                Assert.True(check.InsertData("NEW", out info));
                Assert.False(check.Checking("L299", out info));
            }
        }

        [Fact]
        public void GeneratorsGiveCodesOfTheirLayout()
        {
            // 12 generated characters plus the 3-character line code.
            Assert.Equal(12 + 3, ConventionCode.GetLevelBlendCode1("L01").Length);
            // At position 2 the code holds the line code followed by its level digit: L01 then 2
            // for GetLevelBlendCode2.
            Assert.Equal("L012", ConventionCode.GetLevelBlendCode2("L01").Substring(2, 4));
            Assert.Equal("L013", ConventionCode.GetLevelBlendCode3("L01").Substring(2, 4));
            Assert.Equal("L014", ConventionCode.GetLevelBlendCode4("L01").Substring(2, 4));
            string first = ConventionCode.GetLevelPureCode1("L01", 20);
            string second = ConventionCode.GetLevelPureCode1("L01", 20);
            Assert.Equal(20, second.Length);
            // Two calls in a row: the counter part from position 9 onward rises by exactly 1.
            Assert.Equal(long.Parse(first.Substring(9)) + 1, long.Parse(second.Substring(9)));
            // In pure codes the level digit comes before the line code, at position 5.
            Assert.Equal("2L01", ConventionCode.GetLevelPureCode2("L01").Substring(5, 4));
            Assert.Equal("3L01", ConventionCode.GetLevelPureCode3("L01").Substring(5, 4));
            Assert.Equal("4L01", ConventionCode.GetLevelPureCode4("L01").Substring(5, 4));
            Assert.Equal(22 + 3, ConventionCode.GetLevelPureRFIDCode("L01").Length);
            // 19 generated characters plus the 2-character "S1".
            Assert.Equal(19 + 2, ConventionCode.GetSaltHexCode("S1").Length);
            string check = ConventionCode.GenerateCheckCode(12);
            Assert.Matches("^[0-9A-Z]{12}$", check);
            // 3000 characters drawn from 0-9 and A-Z use all 36 symbols.
            Assert.Equal(36, ConventionCode.GenerateCheckCode(3000).Distinct().Count());
            foreach (var code in new[] { WeltenoRawCode.GetLevelPureCode1("W1", 16), WeltenoRawCode.GetLevelPureCode2("W1", 16), WeltenoRawCode.GetLevelPureCode3("W1", 16) })
            {
                // Each Welteno code has the requested length 16 and starts with "S" followed by
                // the line code.
                Assert.Equal(16, code.Length);
                Assert.StartsWith("SW1", code);
            }
        }

        [Fact]
        public void SaltBoxCodeEndsWithItsCheckDigit()
        {
            string code = ConventionCode.GetSaltBoxCode("7");
            // For the one-character "7", the length is 1 + 5 + 8 + 1, the last character being the
            // check digit.
            Assert.Equal(1 + 5 + 8 + 1, code.Length);
            // The check digit is the sum of the character codes of all earlier characters, modulo
            // 10.
            int sum = code.Substring(0, code.Length - 1).Sum(c => (int)c);
            Assert.Equal((sum % 10).ToString(), code.Substring(code.Length - 1));
        }

        [Fact]
        public void CountersRollOverAndRestartEachDay()
        {
            Directory.CreateDirectory(Helpers.AppDataPath);
            File.WriteAllText(Path.Combine(Helpers.AppDataPath, "LevelPureCode4.dat"), "9999");
            // length 10 with a 0-character line code leaves 4 counter digits: 10000 rolls to 1.
            Assert.EndsWith("40001", ConventionCode.GetLevelPureCode4("", 10));
            // A stored count from a past day makes the counter restart at 1, then 2.
            File.WriteAllText(Path.Combine(Helpers.AppDataPath, "IncreaseCode.dat"), "2000-01-01|57");
            Assert.Equal(1, ConventionCode.GetIncreaseCode());
            Assert.Equal(2, ConventionCode.GetIncreaseCode());
            // A stored 99 is followed by a code that ends in 01.
            File.WriteAllText(Path.Combine(Helpers.AppDataPath, "WeltenoLevelPure1.dat"), "99");
            Assert.EndsWith("01", WeltenoRawCode.GetLevelPureCode1("", 7));
        }

        [Fact]
        public void TransitionCodeKeepsItsCounterInTheRegistry()
        {
            var transition = new TransitionCode();
            Assert.True(transition.Open("D"));
            string code = transition.GetCode();
            // Ten characters: the prefix "D", with a numeric counter from position 4 onward.
            Assert.Equal(10, code.Length);
            Assert.StartsWith("D", code);
            Assert.True(transition.Close());

            var again = new TransitionCode();
            Assert.True(again.Open("E"));
            // Ini after Open replaces the prefix "E" with "F" for the codes that follow.
            Assert.True(again.Ini("F"));
            string next = again.GetCode();
            Assert.StartsWith("F", next);
            // The counter continues from the closed instance and wraps after 999999: a previous
            // 999999 would give 1.
            Assert.Equal(int.Parse(code.Substring(4)) % 999999 + 1, int.Parse(next.Substring(4)));
            again.Close();
        }
    }
}
