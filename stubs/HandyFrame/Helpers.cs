// Stand-in for HandyFrame's Helpers, ClipboardHelpers, HandyResources, TextFileStream and the
// GetDescription() extension on Enum.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HandyFrame
{
    public static class Helpers
    {
        /// <summary>
        /// Folder of the counter files, beside the program.
        /// </summary>
        public static string AppDataPath = GetAbsolutePath("AppData");

        /// <summary>
        /// A relative path is taken from the program's folder.
        /// </summary>
        public static string GetAbsolutePath(string path)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }
    }

    public static class ClipboardHelpers
    {
        public static void CopyText(string text)
        {
            Clipboard.SetText(text);
        }
    }

    public static class HandyResources
    {
        public static Icon Icon => SystemIcons.Application;
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// The member's [Description] text, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }

    /// <summary>
    /// Holds a text file open: reads all its lines, and appends lines flushed at once.
    /// </summary>
    public class TextFileStream : IDisposable
    {
        private readonly FileStream stream;

        public TextFileStream(string path, FileMode mode, FileAccess access)
        {
            stream = new FileStream(path, mode, access, FileShare.ReadWrite | FileShare.Delete);
        }

        public string[] ReadAllLines()
        {
            stream.Position = 0;
            var reader = new StreamReader(stream, Encoding.UTF8, true, 4096);
            var lines = new List<string>();
            for (string line; (line = reader.ReadLine()) != null;)
                lines.Add(line);
            stream.Seek(0, SeekOrigin.End);
            return lines.ToArray();
        }

        public void WriteLine(string text)
        {
            stream.Seek(0, SeekOrigin.End);
            var bytes = Encoding.UTF8.GetBytes(text + Environment.NewLine);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
