using HandyFrame;
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
	/// <summary>
	/// Tracks saved codes in two lists: codeArrayList keeps file order and is capped at maxRecords,
	/// dataArrayList holds the same codes sorted for binary search. tempArrayList holds codes
	/// checked without saving.
	/// </summary>
	public class CheckingRepeatObject : IDisposable
	{
		private TextFileStream fileStream;

		private readonly string fileName;

		private readonly string filePath;

		/// <summary>
		/// Upper bound on stored codes; once exceeded, the oldest entries are dropped first.
		/// </summary>
		private int maxRecords = 5000000;

		/// <summary>
		/// Capacity of the unsaved-check list; beyond it the oldest temp entry is removed.
		/// </summary>
		private int linRecords = 100;

		private readonly ArrayList codeArrayList = new ArrayList();

		private readonly ArrayList dataArrayList = new ArrayList();

		private readonly ArrayList tempArrayList = new ArrayList();

		private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();

		public int MaxRecords
		{
			set
			{
				this.maxRecords = value;
			}
		}

		public int LinRecords
		{
			set
			{
				this.linRecords = value;
			}
		}

		public string Message
		{
			get;
			private set;
		}

		public string Status
		{
			get
			{
				return string.Format("CheckingRepeat:{0},CodeArrayCount:{1},DataArrayCount:{2},TempArrayCount:{3}",
					this.fileName,
					this.codeArrayList.Count,
					this.dataArrayList.Count,
					this.tempArrayList.Count);
			}
		}

		public CheckingRepeatObject(string name = "RepeatCode.txt")
		{
			this.fileName = name;
			this.filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.fileName);
		}

		/// <summary>
		/// Reads the file into both lists, keeping only the newest maxRecords non-blank lines. When
		/// the file held more, it is deleted and rewritten with the kept lines. Returns false and
		/// sets Message on any exception, with no lock left held. The lists are filled under the
		/// write lock, so a save made while the load pumps messages fails instead of being taken.
		/// </summary>
		public bool Loading()
		{
			bool result;
			bool trimmed = false;
			// Whether this call holds the write lock, so only its own lock is released on error.
			bool locked = false;
			try
			{
				this.lockSlim.EnterWriteLock();
				locked = true;
				if (this.fileStream == null)
				{
					this.fileStream = new TextFileStream(this.filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				}
				this.codeArrayList.Clear();
				this.dataArrayList.Clear();
				if (File.Exists(this.filePath))
				{
					string[] lines = this.fileStream.ReadAllLines();
					int start = 0;
					// Example: 5,000,010 lines with maxRecords 5,000,000 start reading at index
					// 10, so the first 10 lines are dropped.
					if (lines.Length > this.maxRecords)
					{
						start = lines.Length - this.maxRecords;
						trimmed = true;
					}
					for (int i = start; i < lines.Length; i++)
					{
						// Pumps the UI message loop every 100 lines so a long load does not freeze
						// the form.
						if ((i + 1) % 100 == 0)
						{
							Application.DoEvents();
						}
						string code = lines[i].Trim();
						if (code.Length > 0)
						{
							this.dataArrayList.Add(code);
							this.codeArrayList.Add(code);
							if (this.codeArrayList.Count > this.maxRecords)
							{
								this.codeArrayList.RemoveAt(0);
							}
						}
					}
					// Lookup depends on this ordering; any insert into dataArrayList has to keep
					// it sorted.
					this.dataArrayList.Sort();
				}
				// The lock is released before the file is disposed and deleted; the rewrite takes it
				// again.
				this.lockSlim.ExitWriteLock();
				locked = false;
				if (trimmed)
				{
					if (this.fileStream != null)
					{
						this.fileStream.Dispose();
					}
					// Short pause after disposing the stream, before the file is deleted.
					Thread.Sleep(5);
					if (File.Exists(this.filePath))
					{
						File.Delete(this.filePath);
					}
					this.lockSlim.EnterWriteLock();
					locked = true;
					this.fileStream = new TextFileStream(this.filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
					this.dataArrayList.Clear();
					foreach (string code in this.codeArrayList)
					{
						if (this.fileStream != null)
						{
							this.fileStream.WriteLine(code);
						}
						this.dataArrayList.Add(code);
					}
					this.dataArrayList.Sort();
					this.lockSlim.ExitWriteLock();
					locked = false;
				}
				result = true;
			}
			catch (Exception ex)
			{
				this.Message = ex.Message;
				result = false;
			}
			finally
			{
				if (locked)
				{
					this.lockSlim.ExitWriteLock();
				}
			}
			return result;
		}

		public void Dispose()
		{
			if (this.fileStream != null)
			{
				this.fileStream.Dispose();
			}
			this.lockSlim.Dispose();
		}

		/// <summary>
		/// With length &gt; 0, the code has to have exactly that many characters. Returns true only
		/// when the code is new. With save false, the code is remembered only in the temp list.
		/// </summary>
		public bool Checking(string data, out string info, bool save = true, int length = 0)
		{
			if (length > 0 && data.Length != length)
			{
				info = string.Format("长度有误,应为{0}位。", length);
				return false;
			}
			int index = this.Checking(data, save);
			bool result;
			if (index > -1)
			{
				// Non-negative means a duplicate was found, either in the saved list or in the
				// temp list.
				info = "验证失败,已存在";
				result = false;
			}
			else if (index == -1)
			{
				info = "验证通过";
				result = true;
			}
			else
			{
				// -2 signals an exception inside the private Checking, with its text in Message.
				info = "验证出现问题:" + this.Message;
				result = false;
			}
			return result;
		}

		public bool InsertData(string data, out string info)
		{
			int index = this.Lookup(data, out bool found);
			bool result;
			if (found)
			{
				info = "插入失败,已存在。";
				result = false;
			}
			else
			{
				// Insert gives -1 for the first code of an empty list, and -2 only on error.
				if (this.Insert(data, index) == -2)
				{
					info = "插入失败," + this.Message;
					result = false;
				}
				else
				{
					// Once the code is saved permanently, its earlier temp entry is no longer
					// needed.
					if (this.tempArrayList.Contains(data))
					{
						this.tempArrayList.Remove(data);
					}
					info = "插入成功。";
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Appends codes without checking for duplicates, then rewrites the whole file. Returns
		/// true when Reload fails.
		/// </summary>
		public bool InsertData(string[] data)
		{
			foreach (string value in data)
			{
				this.codeArrayList.Add(value);
				if (this.codeArrayList.Count > this.maxRecords)
				{
					this.codeArrayList.RemoveAt(0);
				}
			}
			return !this.Reload(false);
		}

		/// <summary>
		/// Removes only the first occurrence of each code, then rewrites the file. Returns true
		/// when Reload fails.
		/// </summary>
		public bool DeleteCode(string[] data)
		{
			foreach (string value in data)
			{
				int index = this.codeArrayList.IndexOf(value);
				if (index > -1)
				{
					this.codeArrayList.RemoveAt(index);
				}
			}
			return !this.Reload(false);
		}

		/// <summary>
		/// Clears every saved code and truncates the file. Returns true when the reload fails.
		/// </summary>
		public bool EmptyCode()
		{
			return !this.Reload(true);
		}

		public void EnptyTemp()
		{
			lock (this.tempArrayList)
			{
				this.tempArrayList.Clear();
			}
		}

		/// <summary>
		/// Returns an index &gt;= 0 for a duplicate, -1 for a new code, and -2 on error.
		/// </summary>
		private int Checking(string data, bool save = false)
		{
			int result;
			try
			{
				int index = this.Lookup(data, out bool found);
				if (found)
				{
					result = index;
				}
				else if (save)
				{
					// A code that could not be saved is reported as an error, not as new.
					result = this.Insert(data, index) == -2 ? -2 : -1;
				}
				else
				{
					if (this.tempArrayList.Contains(data))
					{
						result = this.tempArrayList.IndexOf(data);
					}
					else
					{
						result = -1;
						this.tempArrayList.Add(data);
						if (this.tempArrayList.Count > this.linRecords)
						{
							this.tempArrayList.RemoveAt(0);
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.Message = ex.Message;
				result = -2;
			}
			return result;
		}

		/// <summary>
		/// Binary search over the sorted dataArrayList. It sets found to true with the match
		/// index, or returns the insertion point that keeps the list sorted. On an empty list it
		/// returns -1.
		/// </summary>
		private int Lookup(string data, out bool found)
		{
			found = false;
			if (this.dataArrayList.Count <= 0)
			{
				return -1;
			}
			int low = 0;
			int middle = 0;
			int high = this.dataArrayList.Count - 1;
			while (low <= high)
			{
				// Exits early when data falls before the current window or after it. Example:
				// for ["b","d"], "a" returns 0 and "e" returns 2.
				if (data.CompareTo(this.dataArrayList[low]) < 0)
				{
					return low;
				}
				if (data.CompareTo(this.dataArrayList[high]) > 0)
				{
					return high + 1;
				}
				middle = (low + high) / 2;
				if (data == this.dataArrayList[middle].ToString())
				{
					found = true;
					return middle;
				}
				if (data.CompareTo(this.dataArrayList[middle]) > 0)
				{
					low = middle + 1;
				}
				else
				{
					high = middle - 1;
				}
			}
			// Loop ended without a match: the insertion point is next to the last midpoint.
			if (data.CompareTo(this.dataArrayList[middle]) < 0)
			{
				return middle;
			}
			return middle + 1;
		}

		/// <summary>
		/// Puts the code into the sorted list at index, appends it to the file, and adds it to
		/// codeArrayList. Returns index, or -2 on error, with the code taken out of the sorted list
		/// again.
		/// </summary>
		private int Insert(string data, int index)
		{
			int result;
			bool locked = false;
			try
			{
				if (index >= 0)
				{
					if (index < this.dataArrayList.Count)
					{
						this.dataArrayList.Insert(index, data);
					}
					else
					{
						this.dataArrayList.Add(data);
					}
				}
				else
				{
					this.dataArrayList.Add(data);
				}
				// The sorted-list insert above runs outside the write lock. Only the file write
				// and codeArrayList are covered by it.
				this.lockSlim.EnterWriteLock();
				locked = true;
				this.fileStream.WriteLine(data);
				this.codeArrayList.Add(data);
				if (this.codeArrayList.Count > this.maxRecords)
				{
					this.codeArrayList.RemoveAt(0);
				}
				result = index;
			}
			catch (Exception ex)
			{
				this.Message = ex.Message;
				this.dataArrayList.Remove(data);
				result = -2;
			}
			finally
			{
				if (locked)
				{
					this.lockSlim.ExitWriteLock();
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the file and the sorted list from codeArrayList. With clear true, every code is
		/// discarded first.
		/// </summary>
		private bool Reload(bool clear = false)
		{
			bool result;
			bool locked = false;
			try
			{
				if (clear)
				{
					this.codeArrayList.Clear();
				}
				this.dataArrayList.Clear();
				if (this.fileStream != null)
				{
					this.fileStream.Dispose();
				}
				// Short pause after disposing the stream, before the file is deleted.
				Thread.Sleep(6);
				if (File.Exists(this.filePath))
				{
					File.Delete(this.filePath);
				}
				this.lockSlim.EnterWriteLock();
				locked = true;
				this.fileStream = new TextFileStream(this.filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				foreach (string code in this.codeArrayList)
				{
					if (this.fileStream != null)
					{
						this.fileStream.WriteLine(code);
					}
					this.dataArrayList.Add(code);
				}
				this.dataArrayList.Sort();
				result = true;
			}
			catch (Exception ex)
			{
				this.Message = ex.Message;
				result = false;
			}
			finally
			{
				if (locked)
				{
					this.lockSlim.ExitWriteLock();
				}
			}
			return result;
		}
	}
}
