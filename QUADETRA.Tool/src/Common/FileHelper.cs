/*
 * Local file helpers. They cover recursive folder size, emptying a directory, whole-file text read
 * and write, and reading and cleaning the version text file. They also get a remote resource's
 * content length and read and write length-prefixed strings in .dat files. The methods share no
 * state; GetWpfVersionNum is built on ReadFile and WriteFile.
 */
using LorveZo.Tool.Config;using System;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using LorveZo.Tool.TraceManager;
using ThoughtWorks.QRCode;

namespace LorveZo.Tool.Common
{
	public class FileHelper
	{
		/// <summary>
		/// Sums file lengths in this directory and, by recursion, in every subdirectory. With no
		/// exception handling, a missing or unreadable directory throws to the caller.
		/// </summary>
		public static long FolderSize(DirectoryInfo dir)
		{
			long size = 0;
			foreach (FileInfo fi in dir.GetFiles())
			{
				size += fi.Length;
			}
			DirectoryInfo[] subDir = dir.GetDirectories();
			foreach (DirectoryInfo di in subDir)
			{
				size += FolderSize(di);
			}
			return size;
		}

		/// <summary>
		/// 清空指定目录
		/// </summary>
		public static bool DelFiles(DirectoryInfo dir)
		{
			try
			{
				// An existing directory is deleted with all contents and recreated empty, and only
				// this path returns true. A missing one is created and false is returned.
				if(dir!=null&&dir.Exists)
				{
					try
					{
						dir.Delete(true);
						dir.Create();
						return true;
					}
					catch (Exception ex)
					{
						SysLogsManager.Instance.AddLogs(ex.ToString());
						return false;
					}
				}
				else if(dir!=null)
				{
					Directory.CreateDirectory(dir.FullName);
				}
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 读取本地文件
		/// </summary>
		/// <param name="fileName"></param>
		public static string ReadFile(string fileName)
		{
			// A missing file and an empty file both return "", so callers cannot tell them apart.
			if (!File.Exists(fileName))
			{
				return string.Empty;
			}
			else
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Open))
				{
					return new StreamReader(fs).ReadToEnd();
				}
			}
		}

		/// <summary>
		/// 写入文字到文件
		/// </summary>
		/// <param name="text">内容</param>
		/// <param name="filePath">文件路径</param>
		public static void WriteFile(string text, string filePath)
		{
			try
			{
				// StreamWriter overwrites existing content. Only FileNotFoundException is
				// swallowed; other I/O errors propagate.
				if (!File.Exists(filePath))
				{
					File.Create(filePath).Close();
				}
				using (StreamWriter sw = new StreamWriter(filePath))
				{
					sw.Write(text);
					sw.Flush();
				}
			}
			catch (FileNotFoundException)
			{
			}
		}

		#region Wpf当前版本
		public static string GetWpfVersionNum()
		{
			string filepath = string.Format("{0}\\wpfVersion.txt", Environment.CurrentDirectory);
			string content = ReadFile(filepath);
			if(string.IsNullOrEmpty(content))
				return content;
			// The check ignores case and strips every "PHP" from the uppercased text, then saves
			// it back. Example: "1.2.3php" becomes "1.2.3" in the file and the result.
			if (content.ToUpper().EndsWith("PHP"))
			{
				content = content.ToUpper().Replace("PHP", string.Empty);
				WriteFile(content, filepath);
			}
			return content;
		}
		#endregion

		#region Wpf下载文件长度
		public static long GetLength(string uri)
		{
			// Uses a full request and returns the response's ContentLength, which is -1 when the
			// server sends no length.
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			long length = response.ContentLength;
			response.Close();
			return length;
		}
		
		#endregion	

		#region Dat文件处理
		/// <summary>
		/// 保存本地数据文件
		/// </summary>
		/// <param name="filePath">文件路径</param>
		/// <param name="content">写入内容</param>
		public static void WriteDatFile(string filePath, string content)
		{
			// BinaryWriter writes the string with a length prefix, which ReadDatFile reads back
			// with ReadString. OpenOrCreate does not truncate, but only the prefixed length is
			// read.
			FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			BinaryWriter writer = new BinaryWriter(fileStream);
			writer.Write(content);
			writer.Close();
			fileStream.Close();
		}

		/// <summary>
		/// 读dat本地数据文件
		/// </summary>
		public static string ReadDatFile(string fileName)
		{
			if(!File.Exists(fileName))
				return "";
			string text = "";
			FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			BinaryReader reader = new BinaryReader(fileStream);
			// PeekChar returns -1 on an empty file, so "" is returned without reading.
			if(reader.PeekChar()!=-1)
			{
				text = reader.ReadString();
			}
			reader.Close();
			fileStream.Close();
			return text;
		}
		#endregion

	}
}
