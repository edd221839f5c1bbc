using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Bravinia.Logger
{
	/// <summary>
	/// Log plug-in that logs all high level events to file.
	/// Possible directory settings:
	/// - %TEMP%	Default path for this application.
	/// - .\
	/// - .\_Logs\
	/// - c:\Temp\
	/// </summary>
	internal class FilePlugin : ILogPlugin
	{
		private const string LOG_FILE_PREFIX = "PLF_";
		private bool m_Enable;
		private int m_MinimalSeverity;
		private string m_Directory;
		private int m_MaxFileSize;
		private int m_MaxDirectorySize;
		private StreamWriter m_Writer;
		private string m_CurrentFileName;
		private bool m_IsInit;
		private bool m_FolderSet;

		#region Properties
		/// <summary>
		/// On/off switch.
		/// Only execute Init() when enabling the logger. After that, the plug-in is ready for use.
		/// Exit() must be executed when shutting down the logger.
		/// </summary>
		public bool Enable
		{
			get { return m_Enable; }
			set
			{
				// Setting Enable also runs Init or Exit, so assigning true opens the file
				// immediately.
				m_Enable = value;

				if (value)
					Init();
				else
					Exit();
			}
		}

		/// <summary>
		/// The lower bounds of the range of log messages
		/// </summary>
		public int MinimalSeverity
		{
			get { return m_MinimalSeverity; }
			set { m_MinimalSeverity = value; }
		}

		/// <summary>
		/// Directory where the log files are stored.
		/// </summary>
		public string Directory
		{
			get { return m_Directory; }
			set { m_Directory = value; m_FolderSet = false; }
		}

		/// <summary>
		/// Maximum size of a single log file.
		/// </summary>
		public int MaxFileSize
		{
			get { return m_MaxFileSize; }
			set { 
				m_MaxFileSize = value;
			}
		}

		/// <summary>
		/// Maximum file size allowed in logging folder.
		/// </summary>
		public int MaxDirectorySize
		{
			get { return m_MaxDirectorySize; }
			set { m_MaxDirectorySize = value; }
		}
		#endregion Public Properties

		/// <summary>
		/// Log plug-in that logs all high level events to file.
		/// </summary>
		/// <param name="enable">On/off switch.</param>
		/// <param name="minimalSeverity">The lower bounds of the range of log messages</param>
		/// <param name="directory">Directory where the log files are stored.</param>
		/// <param name="maxFileSize">Maximum file size for a single log file.</param>
		/// <param name="maxDirectorySize">Maximum file size for the log directory. This is a soft limit. The old log files will be deleted if this limit is reached.</param>
		public FilePlugin(bool enable, int minimalSeverity, string directory, int maxFileSize, int maxDirectorySize)
		{
			LogManager.OutputDebug("BraviniaLogger: IN ctor: FilePlugin");

			// set options
			m_Enable = enable;
			m_MinimalSeverity = minimalSeverity;
			// setFolderLocation later places the configured folder under a base directory.
			m_Directory = directory;
			m_MaxFileSize = maxFileSize;
			m_MaxDirectorySize = maxDirectorySize;
			m_IsInit = false;
		}

		/// <summary>
		/// Initialize the logger.
		/// Execute this method before calling the Report method.
		/// </summary>
		public bool Init()
		{
			// setFolderLocation prefixes m_Directory on every call, and returning here keeps a
			// second Init from prefixing it again.
			if (m_IsInit)
			{
				return true;
			}
			bool blnSuccess = false;
			// takes care of the Server path formatting
			setFolderLocation();

			LogManager.OutputDebug("BraviniaLogger: m_Directory: " + m_Directory);
			try
			{
				if (!System.IO.Directory.Exists(m_Directory))
				{
					LogManager.OutputDebug("BraviniaLogger: Creating logs directory");
					System.IO.Directory.CreateDirectory(m_Directory);
				}
				else
				{
					// An existing folder is trimmed at startup. A newly created one is empty and
					// needs no trimming.
					handleDirectory();
				}
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to initialize FilePlugin. Ex: " + ex.Message);
				return false;
			}

			// Set and open file
			m_CurrentFileName = createFilePath();
			bool logopen = openFile();

			// Check whether file has been opened and exists
            if (logopen && File.Exists(m_CurrentFileName))
            {
			    m_IsInit = true;
				blnSuccess = true;
			}
            return blnSuccess;
		}

		/// <summary>
		/// Write message to file log
		/// </summary>
		/// <param name="message">The message event</param>
		public void Report(MessageEventInfo message)
		{
			// Check on/off switch
			if (!m_Enable)
				return;
			if (!m_IsInit)
			{
				LogManager.OutputDebug("Bravinia [Error]: Unable to write message to file because plugin is not initialized yet. call the Init() method.");
				return;
			}

			// Check whether the message severity is high enough
			if (m_MinimalSeverity <= System.Convert.ToInt32(message.Severity))
			{
				try
				{
					// Flush first so the on-disk length includes buffered text before the size
					// check.
					m_Writer.Flush();

					// Check if the file is too big
					if (getCurrentFileSize() >= m_MaxFileSize)
					{
						// Trimming runs before the new name is chosen. Only the lowest index is
						// deleted, so the highest index used for numbering survives.
						handleDirectory();

						// Create new file name and open file
						string newFileName = createFilePath();

						// when file name changes create new file
						if (m_CurrentFileName != newFileName)
						{
							// The old writer is closed before the new file opens. If openFile
							// fails, m_Writer stays null and later writes fail inside the catch.
							m_Writer.Close();
							m_Writer = null;
							m_CurrentFileName = newFileName;
							openFile();
						}
					}

					m_Writer.WriteLine(message.ToString());
					m_Writer.Flush();
				}
				catch (Exception ex)
				{
					LogManager.OutputDebug("Unable to write message to file log. Ex: " + ex.Message);
				}
			}
		}

		public void Exit()
		{
			LogManager.OutputDebug("Bravinia Logger - Stopping FilePlugin...");
			try
			{
				// This is cleared before closing so that Report stops writing even if Close
				// throws.
				m_IsInit = false;
				if (m_Writer != null)
					m_Writer.Close();
				if (m_Writer != null)
					m_Writer.Dispose();
				m_Writer = null;
				LogManager.OutputDebug("Bravinia Logger - FilePlugin stopped successfully.");
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("FilePlugin unable to close all underlying objects. Ex: " + ex.Message);
			}
		}


		private void setFolderLocation()
		{
			if (m_FolderSet)
				return;
			try
			{
				// If run at server side
				string baseDir = "";
				// MapPath returns null when there is no ASP.NET hosting environment, which sends
				// desktop processes to the branches below.
				baseDir = System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/");
				if (baseDir != null && baseDir.Length > 0)
				{
					m_Directory = baseDir + "/" + m_Directory;
				}
				// If run at client side
				else if (m_Directory.ToLower().Equals("%temp%"))
				{
					// The literal setting "%TEMP%" (any case) maps to a fixed folder under the
					// user's temp path.
					m_Directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), @"Bravinia\Logs");
				}
				else
				{
					string assemblyLocation = Assembly.GetExecutingAssembly().Location;
					FileInfo fi = new FileInfo(assemblyLocation);
					// Any other value is treated as relative to the folder of this assembly.
					m_Directory = fi.DirectoryName + @"\" + m_Directory;
				}
				LogManager.OutputDebug("Logger FilePlugin folder location: " + m_Directory);
				m_FolderSet = true;
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to retrieve current locaiton. Ex: " + ex.Message);
			}
		}

		/// <summary>
		///  Creates a log file path
		/// </summary>
		/// <returns>the path.</returns>
		private string createFilePath()
		{
			long index;
			string filepath = getLastFilePath(out index);

			// Check if last file path is blank
			if (filepath == null)
			{
				// The new file takes the next index after the highest one found. An empty or
				// unreadable directory leaves index at 0, so the first file is PLF_1.log.
				index++;
				filepath = m_Directory + @"\" + LOG_FILE_PREFIX + index.ToString() + ".log";
			}

			return filepath;
		}

		/// <summary>
		/// Open the current file for write access
		/// </summary>
		/// <returns>True if the file was opened successfully, and false if it was not.</returns>
		private bool openFile()
		{
			try
			{
				//Open file stream and writer
				m_Writer = new StreamWriter(m_CurrentFileName, true, System.Text.Encoding.Default);
				return true;
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to open file. Ex: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Get the path of the last log file from the logging directory
		/// </summary>
		/// <returns>Last file path if exist. Null otherwise</returns>
		private string getLastFilePath(out long lastIndex)
		{
			#region Init
			string lastFile = null;
			lastIndex = 0;
			long lastFileSize = 0;
			long index = 0;
			long lastLogFileIndex = 0;
			#endregion Init

			try
			{
				DirectoryInfo directory = new DirectoryInfo(m_Directory);
				foreach (FileInfo file in directory.GetFiles(LOG_FILE_PREFIX + "*.log"))
				{
					string name = Path.GetFileNameWithoutExtension(file.FullName); //name will be = PLF_indx
					// The index is the text after the four-character "PLF_" prefix, so "PLF_12"
					// gives 12. When parsing fails, TryParse leaves index at 0 and the file is
					// still compared as index 0.
					if (!long.TryParse(name.Substring(4), out index))
						LogManager.OutputDebug("Error while parsing file index");
					// With >=, a file that ties the highest index replaces the earlier match, so
					// the last one listed wins.
					if (index >= lastLogFileIndex)
					{
						lastLogFileIndex = index;
						lastFile = file.FullName;
						lastFileSize = file.Length;
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to get last file path. Ex: " + ex.Message);
			}

			// last file has reached the maximum size, do not return it, create new one
			if ((lastFileSize / 1048576) >= m_MaxFileSize)
				lastFile = null;

			lastIndex = lastLogFileIndex;
			return lastFile;
		}

		/// <summary>
		/// Makes sure the directory is within valid size range.
		/// Will delete the oldest file if required.
		/// </summary>
		private void handleDirectory()
		{
			int counter = 0;
			// caluculate maximum attempt allowed
			while (getDirectorySize() >= m_MaxDirectorySize && (++counter) <= 100 )
			{
				deleteOldestFile();
			}
		}

		/// <summary>
		/// Deletess the oldest file.
		/// </summary>
		private void deleteOldestFile()
		{
			string lastFile = null;
			long index = 0;
			// Starting at Int64.MaxValue makes the first file always selected. With <=, a tie goes
			// to the file listed later.
			long lastLogFileIndex = Int64.MaxValue; // is greater than zero so that first comparison works 

			try
			{
				DirectoryInfo directory = new DirectoryInfo(m_Directory);
				foreach (FileInfo file in directory.GetFiles(LOG_FILE_PREFIX + "*.log"))
				{
					string name = Path.GetFileNameWithoutExtension(file.FullName);
					if (!long.TryParse(name.Substring(4), out index))
						LogManager.OutputDebug("Error while parsing file index");

					if (index <= lastLogFileIndex)
					{
						lastLogFileIndex = index;
						lastFile = file.FullName;
					}
				}

				// delete file
				if (lastFile != null)
				{
					File.Delete(lastFile);
				}
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to delete oldest file. Ex: " + ex.Message);
			}
		}

		/// <summary>
		/// Gets the size of the directory.
		/// </summary>
		/// <returns>In MB the size of the log files in the directory</returns>
		private int getDirectorySize()
		{
			int directorySize = 0;
			try
			{
				// Get all the log files from the directory and calculate the total size
				DirectoryInfo directory = new DirectoryInfo(m_Directory);
				foreach (FileInfo file in directory.GetFiles(LOG_FILE_PREFIX + "*.log"))
				{
					// Each file is truncated to whole megabytes before summing, so files under 1
					// MB add 0. Only PLF_*.log files count toward the limit.
					directorySize += Convert.ToInt32(file.Length / 1048576); //convert bytes to MB
				}
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to get directory size. Ex: " + ex.Message);
			}
			return directorySize;
		}

		/// <summary>
		/// Gets the size of the current log file.
		/// </summary>
		/// <returns>In MB the size of the current log file.</returns>
		private int getCurrentFileSize()
		{
			int currentFileSize = 0;
			try
			{
				FileInfo fileInfo = new FileInfo(m_CurrentFileName);
				currentFileSize = Convert.ToInt32(fileInfo.Length / 1048576);
			}
			catch (Exception ex)
			{
				LogManager.OutputDebug("Unable to get current file size. Ex: " + ex.Message);
			}
			return currentFileSize;
		}
	}
}
