using System;
using System.ServiceProcess;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.IO;


namespace eStatsService
{
	/// <summary>
	/// Windows Service that analyzes log files.
	/// </summary>
	internal class eStats : System.ServiceProcess.ServiceBase
	{
		/// <summary>
		/// Values 1 to 12 line up with DateTime.Month, so a month number casts directly to its
		/// three-letter name for Jet date literals.
		/// </summary>
		public enum Month
		{
			JAN=1,
			FEB=2,
			MAR=3,
			APR=4,
			MAY=5,
			JUN=6,
			JUL=7,
			AUG=8,
			SEP=9,
			OCT=10,
			NOV=11,
			DEC=12
		};

		#region Private Class Fields
		private System.ComponentModel.IContainer components;
		private System.Diagnostics.EventLog eLog;
		/// <summary>
		/// Timer that is called at set time intervals
		/// </summary>
		protected System.Timers.Timer tm;
		private String connStr;
		private String dbPath;
		
		private OleDbConnection conn;
		private OleDbCommand comm;
		
		private Hashtable ip_addresses;
		private OleDbDataAdapter oda;
		private int log_count;
		private int log_processed;
		private int domain_processed;
		private bool running;
		private DateTime last_run;
		private bool debug;
		private System.Configuration.AppSettingsReader configurationAppSettings;
		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Releases unused resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Initializes components used by eStatsXtreme service
		/// </summary>
		private void InitializeComponent()
		{
			this.eLog = new System.Diagnostics.EventLog();
			this.tm = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.eLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tm)).BeginInit();
			// 
			// eLog
			// 
			this.eLog.Log = "Application";
			this.eLog.Source = "eStats Xtreme";
			// 
			// tm
			// 
			this.tm.Enabled = true;
			this.tm.Interval = 1000;
			this.tm.Elapsed += new System.Timers.ElapsedEventHandler(this.tm_Elapsed);
			// 
			// eStats
			// 
			this.AutoLog = false;
			this.ServiceName = "eStats Xtreme";
			((System.ComponentModel.ISupportInitialize)(this.eLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tm)).EndInit();

		}
		#endregion

		#region Main
		/// <summary>
		/// The main entry point for the service
		/// </summary>
		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun = new System.ServiceProcess.ServiceBase[] { new eStats() };
			System.ServiceProcess.ServiceBase.Run(ServicesToRun);		
		}
		#endregion

		#region Public Event Handlers
		/// <summary>
		/// Analysis of log files initiated by timer at set time.
		/// </summary>
		protected void tm_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			DateTime dt = DateTime.Now;
			if (!this.running) {
				
				int hour = 0;
				int minute = 0;
				StreamReader f = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\settings.dat");
				try 
				{
					// The first line of settings.dat holds the start time as 24-hour "H:m", e.g.
					// "02:30" gives hour 2 and minute 30. If it is missing or unparsable, the
					// error is logged and hour and minute stay 0, so the run happens at midnight.
					string[] vals = f.ReadLine().Trim().Split(":".ToCharArray());
					hour = int.Parse(vals[0]);
					minute = int.Parse(vals[1]);
				}
				catch (Exception ex) 
				{
					WriteToLog("Error: " + ex.Message, System.Diagnostics.EventLogEntryType.Information);
				}
				finally 
				{
					f.Close();
				}

				// "HH" is the 24-hour clock, so it compares directly with the hour read from
				// settings.dat.
				int i_hour = int.Parse(dt.ToString("HH"));
				// The timer ticks every second, so this matches on up to three ticks in the
				// configured minute. The running flag blocks re-entry while a run is in progress,
				// and last_run keeps a run that finishes inside the window from starting again.
				if (i_hour == hour && dt.Minute == minute && dt.Second < 3 && dt.Subtract(this.last_run).TotalMinutes >= 1)
				{
					this.Start();
				}
			
			}
		}
		
		#endregion

		#region Protected Methods
		/// <summary>
		/// Handles the starting of the eStatsXtreme Service 
		/// </summary>
		/// <param name="args"></param>
		protected override void OnStart(string[] args)
		{
			eLog.WriteEntry("eStatsXtreme Service Started");
			// A log row keeps processed=No until UpdateLogInfo marks it Yes at the end of a file.
			// Rows still No at startup belong to a file that did not finish, or to one marked
			// invalid. Deleting them lets DateExists report the date as absent, so that file is
			// read again on the next run.
			this.ClearIncompleteLogs();
		}

		/// <summary>
		/// Handles the stopping of the Service
		/// </summary>
		protected override void OnStop()
		{
			eLog.WriteEntry("eStatsXtreme Service Stopped");
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Clears incomplete logs from the database.
		/// </summary>
		private void ClearIncompleteLogs()
		{
			// Jet Yes/No literal. It matches rows left unfinished by an earlier run.
			comm.CommandText = "DELETE FROM log WHERE processed=No";
			try 
			{
				conn.Open();
				comm.ExecuteNonQuery();
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Clear Incomplete Logs: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			finally 
			{
				conn.Close();
			}
		}
		
		/// <summary>
		/// Writes a debug message to the windows event log of eStatsXtreme
		/// </summary>
		/// <param name="message">Message to be logged</param>
		/// <param name="type">Message logging type</param>
		private void WriteToLog(string message, System.Diagnostics.EventLogEntryType type) 
		{
			// always write information
			if (type == System.Diagnostics.EventLogEntryType.Information) {
				eLog.WriteEntry(message, type);
				return;
			}
			// then write rest depending on debug flag
			if (debug)
				eLog.WriteEntry(message, type);
		}

		/// <summary>
		/// Gets a log of web domains to be processed from the database and 
		/// calls the ProcessLog function to analyze each valid log file in
		/// the log directory of the web domains.
		/// </summary>
		private void ProcessDomains() 
		{
			this.WriteToLog("Processing Started", System.Diagnostics.EventLogEntryType.Information);
			// The status goes to processing.dat, not the database. "true" is written before any
			// domain is read and "false" only after compaction.
			this.SetProcessingStatus("true");
			// The IP-to-country cache is cleared once per run, so changes to the range table take
			// effect on the next run.
			ip_addresses.Clear();
			this.log_count = 0;
			this.log_processed = 0;
			this.domain_processed = 0;

			DateTime start_time = DateTime.Now;

			/* Get Domains from Database*/
			DataTable domains = new DataTable();
			// Domains are processed in id order. A domain whose directory cannot be listed is
			// logged in ProcessDomain, and the loop continues with the next one.
			oda.SelectCommand.CommandText = "SELECT * FROM [domain] WHERE active=Yes ORDER BY id ASC";
			try 
			{
				conn.Open();
				oda.Fill(domains);
				this.WriteToLog("Get Domains", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("ProcessDomains: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			finally 
			{
				conn.Close();
			}
			// ***************************************************
			
			/* Process Each Domain */
			for (int i=0 ; i < domains.Rows.Count; i++) 
			{
				int domain_id = int.Parse(domains.Rows[i]["id"].ToString());
				string name = domains.Rows[i]["name"].ToString().Trim();
				string path = domains.Rows[i]["path"].ToString().Trim();
				this.ProcessDomain(domain_id, name, path);
				this.WriteToLog("Processed " + name + " Successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);
			}// *******************************
			
			 
			DateTime end_time = DateTime.Now;
			UpdateProcessingInfo(start_time, end_time);
			this.WriteToLog("Processing Complete", System.Diagnostics.EventLogEntryType.Information);

			// Compaction needs the database closed. Every step before this point closes conn in
			// its own finally block.
			this.CompactAccessDB(this.connStr, this.dbPath);

			this.SetProcessingStatus("false");

		}

		/// <summary>
		/// Updates the app_log table with the new entry processing time, number of domains processed, 
		/// number of log processed and the finish time.
		/// </summary>
		/// <param name="start_time"></param>
		/// <param name="end_time"></param>
		private void UpdateProcessingInfo(DateTime start_time, DateTime end_time)
		{
			// DateSerial(y,m,d)+TimeSerial(h,n,s) builds the Jet date from numbers, so the insert
			// does not depend on how Jet parses date text. For example, 09:05:07 becomes
			// TimeSerial(09,05,07).
			comm.CommandText = @"INSERT INTO app_log 
            (start_time, domain_count, log_count, end_time) 
            VALUES (DateSerial(" +
				start_time.ToString("yyyy,MM,dd")
				+ ")+TimeSerial(" +
				start_time.ToString("HH,mm,ss")
				+ "), "
				+ this.domain_processed.ToString()
				+ ", "
				+ this.log_processed + ", DateSerial ("
				+ end_time.ToString("yyyy,MM,dd")
				+ ")+TimeSerial("
				+ end_time.ToString("HH,mm,ss")
				+") )";
			try 
			{
				conn.Open();
				comm.ExecuteNonQuery();
			} 
			catch (Exception e) 
			{
				this.WriteToLog("UpdateProcessingInfo: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			finally 
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Process the contents within the log directories of a web domain.
		/// </summary>
		/// <param name="domain_id">Primary Key of the domain</param>
		/// <param name="name">Name of the domain</param>
		/// <param name="path">path of the log files of the domain</param>
		private void ProcessDomain(int domain_id, string name, string path)
		{
			try 
			{		
				// Every file in the directory is attempted regardless of extension. Files without
				// a #Date line end up skipped.
				string[] logs = Directory.GetFiles(path);
				for (int i = 0; i < logs.Length; i++)
				{				
					this.log_count ++;
					//**** PROCESS LOG ********
					ProcessLog(path, logs[i], domain_id, name);
					this.WriteToLog(logs[i] + " processed successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);
				}
				// last_processed is set even when every file in the directory was skipped.
				this.UpdateDomainProcess(domain_id);
				this.domain_processed ++;

			} 
			catch (Exception e)
			{
				this.WriteToLog("Error: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Updates a web domain with the last processed date 
		/// </summary>
		/// <param name="domain_id">Primary key of the domain</param>
		private void UpdateDomainProcess(int domain_id) 
		{
			comm.CommandText = "UPDATE [domain] SET last_processed=Now() WHERE id=" + domain_id;
			try 
			{
				conn.Open();
				comm.ExecuteNonQuery();
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Error: " + e.Message, System.Diagnostics.EventLogEntryType.Error);	
			}
			finally 
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Checks log if date is already inserted
		/// </summary>
		/// <param name="filename">path of the log file</param>
		/// <param name="domain_id">Primary key of the domain</param>
		/// <returns>True if log already exists otherwise false</returns>
		private bool CheckDate(string filename, int domain_id)
		{
			StreamReader f = null;
			try
			{
				f = new StreamReader(filename);
				while (f.Peek() > -1) 
				{
					string line = f.ReadLine();
					if (line.StartsWith("#Date")) 
					{
						// "#Date: " is 7 characters, so this takes the 10-character "yyyy-MM-dd"
						// that follows it. Only the first #Date line decides.
						string[] date = line.Substring(7,10).Trim().Split("-".ToCharArray());
						int day = int.Parse(date[2]);
						int month = int.Parse(date[1]);
						int year = int.Parse(date[0]);
						bool okay = this.isValid(day, month, year, domain_id);
						f.Close();
						return okay;
					}
				}
			} 
			catch (Exception e) 
			{
				this.WriteToLog("CheckDate: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			finally 
			{
				if (f != null)
					f.Close();
			}
			// Returns true when no #Date line exists or reading fails. ProcessLog then opens the
			// file anyway, but without a #Date no log row is created and every data line is
			// ignored.
			return true;
		}
			
		/// <summary>
		/// Process each the log files contained in the log directory of the web domain.
		/// </summary>
		/// <param name="path">Path of the directory log files</param>
		/// <param name="filename">Name of the log file</param>
		/// <param name="domain_id">Primary Key of a web domain</param>
		/// <param name="domain_name">Name of the domain</param>
		private void ProcessLog(string path, string filename, int domain_id, string domain_name) {
			int log_id=-1;
			StreamReader f = null;
			try 
			{
				// The connection opened here stays open for the whole file. NewLogEntry,
				// insertRawData, the insertTop methods, UpdateLogInfo, SetLogInvalid and
				// clearTempData all depend on it and never open it themselves.
				conn.Open();
				DateTime start_time = DateTime.Now;
						
				if (!this.CheckDate(filename, domain_id)) return;
			
				f = new StreamReader(filename);
				bool valid = false;
				bool table_ok = false;
				int year = 0;
				while (f.Peek() > -1) 
				{
					/* Retrieve Next Line */
					string line = f.ReadLine();
					//******************
					
					/* Process Line */
					if (line.StartsWith("#")) 
					{
						if (line.StartsWith("#Date")) 
						{
						
							// A file can repeat #Date lines, for example after a server restart.
							// Only the first one creates the log row; later ones are ignored.
							if (log_id == -1) 
							{
								string[] date = line.Substring(7,10).Trim().Split("-".ToCharArray());
								int day = int.Parse(date[2]);
								int month = int.Parse(date[1]);
								year = int.Parse(date[0]);
								valid = this.isValid(day, month, year, domain_id);
								if (valid) 
								{
									log_id = this.NewLogEntry(domain_id, day, month, year);

								}
								else
								{
									// A file whose date is already stored, or is today, is
									// abandoned here. The finally block still closes the
									// file and the connection.
									return;
								}
							}
						} 
						else if (line.StartsWith("#Fields")) 
						{
							if(valid) 
							{
								// "#Fields: " is 9 characters. The remaining space-separated names
								// map each field name to its column index. For example, "#Fields:
								// date c-ip" maps c-ip to 1.
								string[] f_headers = line.Substring(9,line.Length - 9).Trim().Split(" ".ToCharArray());
								// fields is a shared instance field. It is rebuilt on every
								// #Fields line, so data lines are always split against the most
								// recent header.
								fields.Clear();
								for (int c = 0; c < f_headers.Length; c++)
								{
									fields.Add(f_headers[c],c);
								}
								table_ok = this.ValidateFields();
							}
						}
					} 
					else if (line.Trim().Length > 0) 
					{
						// Data lines are stored only after a valid #Date and an accepted #Fields
						// header. Lines seen before those are dropped.
						if ((table_ok == true) && log_id != -1) 
						{
							try 
							{
								// A failing line is logged and skipped, so one malformed entry
								// does not abandon the file.
								this.insertRawData(log_id, domain_name, filename, line.Split(" ".ToCharArray()), fields);
								this.WriteToLog("Line Entry Saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
							} 
							catch (Exception ex) 
							{
								this.WriteToLog("Inserting Raw Data: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
							}
						}
					}
				}
				this.WriteToLog("Processing lines completed", System.Diagnostics.EventLogEntryType.SuccessAudit);
				
				// The summaries and UpdateLogInfo all read the entry rows for this log.
				// clearTempData deletes those rows, so it has to run last.
				if (table_ok == true && log_id != -1) 
				{
					this.insertTopPages(log_id);
					this.WriteToLog("insertTopPages successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopNonPages(log_id);
					this.WriteToLog("insertTopNonPages successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopReferers(log_id, domain_name);
					this.WriteToLog("insertTopReferers successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopSEs(log_id);
					this.WriteToLog("insertTopSEs successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopCountries(log_id);
					this.WriteToLog("insertTopCountries successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopOSs(log_id);
					this.WriteToLog("insertTopOSs successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopBrowsers(log_id);
					this.WriteToLog("insertTopBrowsers successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					this.insertTopErrors(log_id);
					this.WriteToLog("insertTopErrors successfully", System.Diagnostics.EventLogEntryType.SuccessAudit);

					DateTime end_time = DateTime.Now;
					FileInfo fi = new FileInfo(filename);

					UpdateLogInfo(domain_id, log_id, start_time, end_time, fi.Length, year);					
					this.WriteToLog("Log Summary Updated", System.Diagnostics.EventLogEntryType.SuccessAudit);

					clearTempData(log_id);
					this.WriteToLog("Log Temp Data cleared", System.Diagnostics.EventLogEntryType.SuccessAudit);
					this.log_processed ++;
				}
				else if (table_ok == false && log_id != -1) 
				{
					SetLogInvalid(log_id);
					this.WriteToLog("Log set as invalid", System.Diagnostics.EventLogEntryType.SuccessAudit);
				}
				else
				{
					this.WriteToLog("Log skipped", System.Diagnostics.EventLogEntryType.SuccessAudit);
				}
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Process Log: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			} 
			finally 
			{
				if (f != null) f.Close();
				conn.Close();
				this.WriteToLog("Log closed.", System.Diagnostics.EventLogEntryType.SuccessAudit);
			}
			// Runs once per file, after the file's tables and reader are released.
			GC.Collect();
		} //end ProcessLog

		/// <summary>
		/// Formats the integer to a string in the following format, ###,###0
		/// </summary>
		/// <param name="count">the integer to be formatted</param>
		/// <returns>A string containing the formatted integer</returns>
		public string FormatCount(int count) 
		{
			System.Globalization.NumberFormatInfo info = new System.Globalization.NumberFormatInfo();
			info.NumberDecimalDigits = 0;
			info.NumberGroupSeparator = ",";
			// Format "n" with zero decimals and "," grouping, e.g. 1234567 gives "1,234,567".
			string result = count.ToString("n", info);
			return result;
		}

		/// <summary>
		/// Changes a is_valid from Yes to No in the log database table.
		/// </summary>
		/// <param name="log_id">Primary key value of a log entry</param>
		private void SetLogInvalid(int log_id)
		{
			comm.CommandText = "UPDATE log SET is_valid=No WHERE id = " + log_id;
			try 
			{
				// Uses the connection that ProcessLog already opened.
				comm.ExecuteNonQuery();
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Set Log Invalid: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Returns the number of lines in a log file
		/// </summary>
		/// <param name="file">path of the log file</param>
		/// <returns>Number of lines in the log file</returns>
		private int getNoOfLines(string file) 
		{
			this.WriteToLog("About to open " + file, System.Diagnostics.EventLogEntryType.SuccessAudit);
			StreamReader f = new StreamReader(file);
			this.WriteToLog("Pointer created", System.Diagnostics.EventLogEntryType.SuccessAudit);
			int count = 0;
			try 
			{
				// Counts non-blank lines that are not "#" headers. A failed read is logged and
				// counting continues.
				while (f.Peek() > -1) 
				{
					try 
					{
						string line = f.ReadLine();
						if (!line.StartsWith("#") && line.Trim().Length > 0) 
						{
							count ++;
						}
					} 
					catch (Exception e) 
					{
						this.WriteToLog("getNoOfLine read line: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
					}
				}
			} 
			catch (Exception e) 
			{
				this.WriteToLog("getNoOfLine:" + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			finally 
			{
				f.Close();
			}
			this.WriteToLog("Get No of Lines successfull", System.Diagnostics.EventLogEntryType.SuccessAudit);
			return count;
		}
		
		/// <summary>
		/// Deletes log entries from the database based on the log_id value.
		/// </summary>
		/// <param name="log_id">Primary key value of the log table</param>
		private void clearTempData(int log_id)
		{
			// entry holds one log's raw lines only while its summaries are built. Deleting them
			// keeps the table limited to the file in progress.
			comm.CommandText = "DELETE FROM entry WHERE log_id = " + log_id;
			try 
			{
				comm.ExecuteNonQuery();
			} 
			catch (Exception e) 
			{
				this.WriteToLog("clearTempData: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Inserts a new log in the database by the supplied date values. Returns the new
		/// primary key value.
		/// </summary>
		/// <param name="domain_id">Primary key values of domain</param>
		/// <param name="day">Day of the date</param>
		/// <param name="month">Month of the date</param>
		/// <param name="year">Year of the date</param>
		/// <returns>Primary key value of the inserted log</returns>
		private int NewLogEntry(int domain_id, int day, int month, int year) 
		{
			Month mnth = (Month)(month);
			// The month is written by name, e.g. day 5 month 3 becomes "#5-MAR-yyyy#". This keeps
			// the literal from being read as month-first.
			comm.CommandText = "INSERT INTO log (domain_id, [date]) VALUES (" 
				+ domain_id.ToString() 
				+ ",#" 
				+ day.ToString()
				+ "-"
				+ mnth.ToString()
				+ "-"
				+ year.ToString()
				+ "#)";
			int log_id = 0;
			try 
			{
				comm.ExecuteNonQuery();
				// The new id is taken as the highest id for this domain. Inserts are assumed to be
				// serial on this one connection.
				comm.CommandText = "SELECT id FROM log WHERE domain_id = " + domain_id.ToString() + " ORDER BY id DESC";
				log_id = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("New Log Entry Inserted: " + log_id.ToString(), System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("NewLogId: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}			
			// Returns 0 if the insert or the lookup fails. ProcessLog treats any value other than
			// -1 as a created log.
			return log_id;
		}
				

		
		/// <summary>
		/// Updates the log information including no of entries, total data in and out, start and finish time, etc.
		/// </summary>
		/// <param name="domain_id">Primary Key of the domain</param>
		/// <param name="log_id">PrimaryKey of the log table</param>
		/// <param name="start_time">Start time of the log processing</param>
		/// <param name="end_time">End time of the log processing</param>
		/// <param name="file_size">size of the log file</param>
		/// <param name="year">year of the log</param>
		private void UpdateLogInfo(int domain_id, int log_id, DateTime start_time, DateTime end_time, long file_size, int year) 
		{
			/* ENTRY COUNT*/
			comm.CommandText = "SELECT Count(*) AS Expr1 FROM entry WHERE (((entry.log_id)=" + log_id + "))";
			int entry_count = 0;
			try 
			{
				entry_count = int.Parse(comm.ExecuteScalar().ToString());
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Entry Count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// ***********
			
			/* MAXIMUM NO OF PAGES */
			comm.CommandText = @"Select MAX(page_count) FROM 
				(SELECT entry.[c-ip], Count(entry.[c-ip]) AS page_count
				FROM entry
				GROUP BY entry.[c-ip], entry.log_id
				HAVING (((entry.log_id)=" + log_id + ")))";
			int max_pages = 0;
			try 
			{
				max_pages = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("max page count saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Max Page Count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// *********
			
			/* DATA OUT */
			comm.CommandText = "SELECT SUM(entry.[sc-bytes]) AS [data_sum] FROM entry GROUP BY entry.log_id HAVING (((entry.log_id)=" + log_id + "))";
			long bytes_out = 0;
			try 
			{
				
				bytes_out = long.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Total data out saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Data Out: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// **********
			
			/* DATA IN */
			comm.CommandText = "SELECT SUM(entry.[cs-bytes]) AS [data_sum] FROM entry GROUP BY entry.log_id HAVING (((entry.log_id)=" + log_id + "))";
			long bytes_in = 0;
			try 
			{
				bytes_in = long.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Total Data in saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Data In" + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			//  ********
			
			/* TOTAL TIME TAKEN */
			comm.CommandText = "SELECT SUM(entry.[time-taken]) AS [data_sum] FROM entry GROUP BY entry.log_id HAVING (((entry.log_id)=" + log_id + "))";
			long time_taken = 0;
			try 
			{
				time_taken = long.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Total Time Taken saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Total Time Taken: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			//  ************** END TOTAL TIME TAKEN

			/* PAGE COUNT */
			comm.CommandText = "SELECT Count(*) AS Expr1 FROM entry WHERE (((entry.log_id)=" + log_id + ") AND ((entry.is_page)=Yes))";
			int page_count = 0;
			try 
			{
				page_count = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Page count saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Page Count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			//  ***********
			
			/* NON PAGES COUNT */
			comm.CommandText = "SELECT Count(*) AS Expr1 FROM entry WHERE (((entry.log_id)=" + log_id + ") AND ((entry.is_page)=No))";
			int nonpage_count = 0;
			try 
			{
				nonpage_count = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Non page count saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Non-page count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// *********
			
			/* ERROR COUNT */
			comm.CommandText = "SELECT Count(*) AS Expr1 FROM entry WHERE (((entry.log_id)=" + log_id + ") AND ((entry.is_error)=Yes))";
			int error_count = 0;
			try 
			{
				error_count = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Error count saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Error count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// ***********
			
			
			/* SEARCH ENGINE HITS */
			string se_hits_query = @"SELECT COUNT(*) FROM
			(SELECT entry.se_id, entry.[c-ip], Count(entry.[c-ip]) AS [CountOfc-ip]
			FROM entry
			GROUP BY entry.log_id, entry.se_id, entry.[c-ip]
			HAVING (((entry.log_id)=" + log_id + ") AND ((entry.se_id)<>5)))";
			comm.CommandText = se_hits_query;
			int se_count = 0;
			try 
			{
				se_count = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("SE count saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("SE count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// ******************
			
			/* SESSIONS */
			string session_count_query = @"SELECT Count(*) FROM
			(SELECT entry.[c-ip]
			FROM entry
			GROUP BY entry.log_id, entry.[c-ip]
			HAVING (((entry.log_id)=" + log_id + ")))";
			comm.CommandText = session_count_query;
			int session_count = 0;
			try 
			{
				session_count = int.Parse(comm.ExecuteScalar().ToString());
				this.WriteToLog("Session count saved", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("SE count: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// SESSIONS ******
			
			/* UPDATE LOG */
			comm.CommandText = "UPDATE log SET log.file_size = " + file_size
				+ ", log.time_taken = " + time_taken
				+ ", log.data_out = " + bytes_out
				+ ", log.data_in = " + bytes_in
				+ ", log.entry_count = " + entry_count
				+ ", log.page_count = " + page_count
				+ ", log.session_count = " + session_count
				+ ", log.se_count = " + se_count
				+ ", log.error_count = " + error_count
				+ ", log.max_pages = " + max_pages
				+ ", log.nonpage_count = " + nonpage_count
				+ ", log.processed = Yes"
				+ ", log.start_time = #" + start_time.ToString("dd-MMM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#"
				+ ", log.end_time = #" + end_time.ToString("dd-MMM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#"
				+ " WHERE (((log.id) = " + log_id + "))";
			try 
			{
				comm.ExecuteNonQuery();
				this.WriteToLog("Log updated", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("UpdateLogInfo: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// *********
			
			/* Update IP Address List */
			DataTable ips = new DataTable();
			// Per-address totals for this log. Each row is then merged into the yearly [address]
			// row for this domain.
			oda.SelectCommand.CommandText = @"SELECT entry.[c-ip] as ip_address, Sum(entry.[sc-bytes]) AS data_out, Sum(entry.[cs-bytes]) AS data_in, entry.country, Count(entry.[c-ip]) AS hits
			FROM log INNER JOIN entry ON log.id = entry.log_id
			GROUP BY log.id, entry.[c-ip], entry.country
			HAVING (((log.id)=" + log_id + "))";
			try 
			{
				oda.Fill(ips);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("Get Addresses: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			for (int i= 0; i < ips.Rows.Count; i++) 
			{
				string address = ips.Rows[i]["ip_address"].ToString();
				string country = ips.Rows[i]["country"].ToString();
				long address_bytes_in = long.Parse(ips.Rows[i]["data_in"].ToString());
				long address_bytes_out = long.Parse(ips.Rows[i]["data_out"].ToString());
				int hits = int.Parse(ips.Rows[i]["hits"].ToString());
				this.UpdateAddressList(domain_id, address, country, address_bytes_in, address_bytes_out, hits, year);
			}
		}//end
		
		/// <summary>
		/// Inserts the top 10 most visited pages.
		/// </summary>
		/// <param name="log_id">Primary Key of the log </param>
		private void insertTopPages(int log_id) 
		{
			DataTable tops = new DataTable();
			// Jet's TOP can return extra rows on ties, so the loop below also caps at 10.
			oda.SelectCommand.CommandText = @"SELECT TOP 10 entry.[cs-uri-stem] AS stem, Count(entry.[cs-uri-stem]) AS stem_count, Avg(entry.[time-taken]) AS avg_time, Avg(entry.[sc-bytes]) AS avg_bytes, Sum(entry.is_error) AS error_count
			FROM entry
			GROUP BY entry.[cs-uri-stem], entry.log_id, entry.is_page
			HAVING (((entry.log_id)=" + log_id 
				+ ") AND ((entry.is_page)=Yes)) "
				+ "ORDER BY Count(entry.[cs-uri-stem]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Top pages inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopPages: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string stem = tops.Rows[i]["stem"].ToString();
				int stem_count = int.Parse(tops.Rows[i]["stem_count"].ToString());
				double avg_time = double.Parse(tops.Rows[i]["avg_time"].ToString());
				double avg_bytes = double.Parse(tops.Rows[i]["avg_bytes"].ToString());
				// Jet sums Yes/No values as -1 each, so the total is negative. Removing the sign
				// turns -3 into 3.
				double error_count = double.Parse(tops.Rows[i]["error_count"].ToString().Replace("-", ""));
				cmd.CommandText = "INSERT INTO top_page (log_id, page, hits, time_taken, [size], error_count) VALUES ("
					+ log_id + ",@stem, "
					+ stem_count + ", @avg_time, @avg_bytes, @error_count)";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@stem", stem);
				cmd.Parameters.AddWithValue("@avg_time", avg_time);
				cmd.Parameters.AddWithValue("@avg_bytes", avg_bytes);
				cmd.Parameters.AddWithValue("@error_count", error_count);
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top page inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopPages: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}

		/// <summary>
		/// Inserts the top 10 most visited non page-files.
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		private void insertTopNonPages(int log_id) 
		{
			DataTable tops = new DataTable();
			oda.SelectCommand.CommandText = @"SELECT TOP 10 entry.[cs-uri-stem] AS stem, Count(entry.[cs-uri-stem]) AS stem_count, Avg(entry.[time-taken]) AS avg_time, Avg(entry.[sc-bytes]) AS avg_bytes, Sum(entry.is_error) AS error_count
			FROM entry
			GROUP BY entry.[cs-uri-stem], entry.log_id, entry.is_page
			HAVING (((entry.log_id)=" + log_id 
				+ ") AND ((entry.is_page)=No)) "
				+ "ORDER BY Count(entry.[cs-uri-stem]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Top non pages inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopNonPages: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string stem = tops.Rows[i]["stem"].ToString();
				int stem_count = int.Parse(tops.Rows[i]["stem_count"].ToString());
				double avg_time = double.Parse(tops.Rows[i]["avg_time"].ToString());
				double avg_bytes = double.Parse(tops.Rows[i]["avg_bytes"].ToString());
				double error_count = double.Parse(tops.Rows[i]["error_count"].ToString().Replace("-", ""));
				cmd.CommandText = "INSERT INTO top_nonpage (log_id, page, hits, time_taken, [size], error_count) VALUES ("
					+ log_id + ", @stem, "
					+ stem_count + ", @avg_time, @avg_bytes, @error_count)";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@stem", stem);
				cmd.Parameters.AddWithValue("@avg_time", avg_time);
				cmd.Parameters.AddWithValue("@avg_bytes", avg_bytes);
				cmd.Parameters.AddWithValue("@error_count", error_count);
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top non page inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopNonPages: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}

		/// <summary>
		/// Inserts the top-10 error pages.
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		private void insertTopErrors(int log_id) 
		{
			DataTable tops = new DataTable();
			
			oda.SelectCommand.CommandText = @"SELECT TOP 10 entry.[cs-uri-stem] AS stem, entry.[sc-status] AS error_code, Count(entry.id) AS hits
			FROM entry
			GROUP BY entry.[cs-uri-stem], entry.[sc-status], entry.is_error, entry.[sc-status], entry.log_id
			HAVING (((entry.[sc-status])>=400 And (entry.[sc-status])<500) AND ((entry.is_error)=Yes) AND ((entry.log_id)=" 
				+ log_id 
				+ ")) ORDER BY Count(entry.id) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
                // Both queries fill the same table, so 4xx rows come first and 5xx rows are
                // appended. The cap of 10 below keeps 4xx rows ahead of 5xx rows.
                this.WriteToLog("Top Errors 400 Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
                // 500 errors
                 oda.SelectCommand.CommandText = @"SELECT TOP 10 entry.[cs-uri-stem] AS stem, entry.[sc-status] AS error_code, Count(entry.id) AS hits
			FROM entry
			GROUP BY entry.[cs-uri-stem], entry.[sc-status], entry.is_error, entry.[sc-status], entry.log_id
			HAVING (((entry.[sc-status])>=500 And (entry.[sc-status])<600) AND ((entry.is_error)=Yes) AND ((entry.log_id)=" 
                + log_id + ")) ORDER BY Count(entry.id) DESC";
                oda.Fill(tops);
                this.WriteToLog("Top Errors 500 Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);

            } 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopErrors: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string stem = tops.Rows[i]["stem"].ToString();
				int hits = int.Parse(tops.Rows[i]["hits"].ToString());
                int error_code = int.Parse(tops.Rows[i]["error_code"].ToString());
                cmd.CommandText = "INSERT INTO top_error (log_id, page, error_code, hits) VALUES ("
					+ log_id + ", @stem, "
					+ error_code + ", "
					+ hits + ")";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@stem", stem);
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top Error Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopErrors: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}
		
		/// <summary>
		/// Inserts the top-10 referer urls.
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		/// <param name="name">The name of the domain</param>
		private void insertTopReferers(int log_id, string name) 
		{
			DataTable tops = new DataTable();
			oda.SelectCommand.Connection = conn;
			oda.SelectCommand.CommandText = @"SELECT entry.[cs(Referer)] AS referer_url,
            entry.[cs-host] AS cs_host, Count(entry.[cs(Referer)]) AS referer_count
            FROM entry
            GROUP BY entry.[cs(Referer)], entry.[cs-host], entry.log_id
            HAVING (((entry.log_id)=" + log_id + @"))
            ORDER BY Count(entry.[cs(Referer)]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Get Referers", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopReferers: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			for (int i=0; i < tops.Rows.Count; i++)
			{
				string referer_url = tops.Rows[i]["referer_url"].ToString();
				string cs_host = tops.Rows[i]["cs_host"].ToString();
				int referer_count = int.Parse(tops.Rows[i]["referer_count"].ToString());
				// "-" marks a request with no referer. Referers that start with the request's own
				// host are internal navigation and are left out. Every remaining row is stored, in
				// descending count order.
				if (referer_url != "-" && !referer_url.StartsWith("http://" + cs_host)) 
				{
					cmd.CommandText = "INSERT INTO top_referer (log_id, referer, hits) VALUES (" + log_id + ",@stem, " + referer_count + ")";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@stem", referer_url);
					try 
					{
						cmd.ExecuteNonQuery();
						this.WriteToLog("Top Referer Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
					} 
					catch (Exception e) 
					{
						this.WriteToLog("insertTopReferers: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
					}
				}
			}
			tops.Dispose();
		}

		/// <summary>
		/// Inserts the top-10 search engines.
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		private void insertTopSEs(int log_id)
		{
			DataTable tops = new DataTable();
			// Inner query counts requests per address within each search-engine id. Outer query
			// sums those counts into hits and counts the addresses as sessions. For example, three
			// addresses with 4, 2 and 1 requests give hits 7 and sessions 3.
			oda.SelectCommand.CommandText = @"SELECT TOP 10 se_id, Sum([session_count]) AS total_hits, Count([c-ip]) AS total_sessions FROM 
            (SELECT entry.log_id, entry.se_id, Count(entry.[c-ip]) AS session_count, entry.[c-ip]
            FROM entry
            GROUP BY entry.log_id, entry.se_id, entry.[c-ip]
            HAVING (((entry.log_id)=" + log_id + ")) ORDER BY Count(entry.[c-ip]) DESC) GROUP BY se_id ORDER BY Sum([session_count]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Top SEs Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopSEs: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string se = tops.Rows[i]["se_id"].ToString();
				int hits = int.Parse(tops.Rows[i]["total_hits"].ToString());
				int sessions = int.Parse(tops.Rows[i]["total_sessions"].ToString());
				// se_id comes from the numeric column and is inserted unquoted as a number.
				cmd.CommandText = "INSERT INTO top_sengine (log_id, se_id, hits, sessions) VALUES (" + log_id + "," + se + ", " + hits + "," + sessions + ")";
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top SE Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopSEs: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}
		
		/// <summary>
		/// Inserts the top-10 client countries.
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		private void insertTopCountries(int log_id) 
		{
			DataTable tops = new DataTable();
			
			// Same hits and sessions calculation as insertTopSEs, grouped by country text instead.
			oda.SelectCommand.CommandText = @"SELECT TOP 10 country, Sum([session_count]) AS total_hits, Count([c-ip]) AS total_sessions FROM 
            (SELECT entry.log_id, entry.country, Count(entry.[c-ip]) AS session_count, entry.[c-ip]
            FROM entry
            GROUP BY entry.log_id, entry.country, entry.[c-ip]
            HAVING (((entry.log_id)=" + log_id + "))ORDER BY Count(entry.[c-ip]) DESC) GROUP BY country ORDER BY Sum([session_count]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Top Countries Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopCountries: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string country = tops.Rows[i]["country"].ToString();
				int hits = int.Parse(tops.Rows[i]["total_hits"].ToString());
				int sessions = int.Parse(tops.Rows[i]["total_sessions"].ToString());
				cmd.CommandText = "INSERT INTO top_country (log_id, country, hits, sessions) VALUES (" + log_id + ", @country, " + hits + ", " + sessions + ")";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@country", country);
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top Country Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopCountries: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}

		/// <summary>
		/// Inserts top-10 operating systems
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		private void insertTopOSs(int log_id) 
		{
			DataTable tops = new DataTable();
			
			// Same hits and sessions calculation as insertTopSEs, grouped by os_id.
			oda.SelectCommand.CommandText = @"SELECT TOP 10 os_id, Sum([session_count]) AS total_hits, Count([c-ip]) AS total_sessions FROM 
            (SELECT entry.log_id, entry.os_id, Count(entry.[c-ip]) AS session_count, entry.[c-ip]
            FROM entry
            GROUP BY entry.log_id, entry.os_id, entry.[c-ip]
            HAVING (((entry.log_id)=" + log_id + ")) ORDER BY Count(entry.[c-ip]) DESC) GROUP BY os_id ORDER BY Sum([session_count]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Top OSs Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopOSs: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string os = tops.Rows[i]["os_id"].ToString();
				int hits = int.Parse(tops.Rows[i]["total_hits"].ToString());
				int sessions = int.Parse(tops.Rows[i]["total_sessions"].ToString());
				cmd.CommandText = "INSERT INTO top_os (log_id, os_id, hits, sessions) VALUES (" + log_id + "," + os + ", " + hits + "," + sessions + ")";
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top OS Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopOSs: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}
		
		/// <summary>
		/// Inserts top-10 browsers.
		/// </summary>
		/// <param name="log_id">Primary key of the log</param>
		private void insertTopBrowsers(int log_id) 
		{
			DataTable tops = new DataTable();
			
			// Same hits and sessions calculation as insertTopSEs, grouped by browser_id.
			oda.SelectCommand.CommandText = @"SELECT TOP 10 browser_id, Sum([session_count]) AS total_hits, Count([c-ip]) AS total_sessions FROM 
            (SELECT entry.log_id, entry.browser_id, Count(entry.[c-ip]) AS session_count, entry.[c-ip]
            FROM entry
            GROUP BY entry.log_id, entry.browser_id, entry.[c-ip]
            HAVING (((entry.log_id)=" + log_id + ")) ORDER BY Count(entry.[c-ip]) DESC) GROUP BY browser_id ORDER BY Sum([session_count]) DESC";
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			try 
			{
				oda.Fill(tops);
				this.WriteToLog("Top Browsers Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertTopBrowsers: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			int no = 10;
			if (tops.Rows.Count < no) 
				no = tops.Rows.Count;
			for (int i=0; i < no; i++) 
			{
				string browser = tops.Rows[i]["browser_id"].ToString();
				int hits = int.Parse(tops.Rows[i]["total_hits"].ToString());
				int sessions = int.Parse(tops.Rows[i]["total_sessions"].ToString());
				cmd.CommandText = "INSERT INTO top_browser (log_id, browser_id, hits, sessions) VALUES (" + log_id + "," + browser + ", " + hits + "," + sessions + ")";
				try 
				{
					cmd.ExecuteNonQuery();
					this.WriteToLog("Top Browser Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
				} 
				catch (Exception e) 
				{
					this.WriteToLog("insertTopBrowsers: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			tops.Dispose();
		}

		/// <summary>
		/// Inserts/Updates IP Address List
		/// </summary>
		/// <param name="domain_id">Primary key of the domain</param>
		/// <param name="address">IP address</param>
		/// <param name="country">Country of the IP address originated from</param>
		/// <param name="bytes_in">total data in</param>
		/// <param name="bytes_out">total data out</param>
		/// <param name="hits">Total number of hits</param>
		/// <param name="year">Year</param>
		private void UpdateAddressList(int domain_id, string address, string country, long bytes_in, long bytes_out, int hits, int year) 
		{
		
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			
			// When no row exists for the domain, address and year, ExecuteScalar returns null and
			// ToString throws. The catch leaves check_hits at 0, which selects the insert branch
			// below.
			cmd.CommandText = @"SELECT hits FROM [address] 
            WHERE domain_id=" + domain_id + @" AND ip_address=@address AND year=" + year;
			cmd.Parameters.Clear();
			cmd.Parameters.AddWithValue("@address", address);
			int check_hits = 0;
			long check_data_in = 0;
			long check_data_out = 0;
				
			try 
			{
				check_hits = int.Parse(cmd.ExecuteScalar().ToString());
				cmd.CommandText = @"SELECT data_out FROM [address] 
                WHERE domain_id=" + domain_id +@" AND ip_address=@address AND year=" + year;
				check_data_out = long.Parse(cmd.ExecuteScalar().ToString());
				cmd.CommandText = @"SELECT data_in FROM [address] 
                WHERE domain_id=" + domain_id +@" AND ip_address=@address AND year=" + year;
				check_data_in = long.Parse(cmd.ExecuteScalar().ToString());
			} 
			catch (Exception e) 
			{
				this.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			// The log's bytes are added to the stored yearly totals. For example, a stored value
			// of 1000 plus 250 from this log gives 1250.
			check_data_out += bytes_out;
			check_data_in += bytes_in;
			if (check_hits > 0) 
			{
				// data_in and data_out are written as quoted text and read back with long.Parse,
				// so they must stay numeric strings.
				cmd.CommandText = @"UPDATE [address] SET hits= " + (check_hits + hits) + ", country=@country, data_in='" + check_data_in.ToString() + @"', data_out='" + check_data_out.ToString() + @"'
                WHERE domain_id=" + domain_id +@" AND ip_address=@address AND year=" + year;
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@country", country);
				cmd.Parameters.AddWithValue("@address", address);
				try 
				{
					cmd.ExecuteNonQuery();
				} 
				catch (Exception e) 
				{
					this.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
			else
			{
				cmd.CommandText = @"INSERT INTO [address] (domain_id, ip_address, country, [year], [hits], data_in, data_out) VALUES (" 
					+ domain_id.ToString() +@", @address, @country," 
					+ year.ToString() + @"," + hits.ToString() + @",'" 
					+ check_data_in.ToString() + @"','" + check_data_out.ToString() + @"')";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@address", address);
				cmd.Parameters.AddWithValue("@country", country);
				try 
				{
					cmd.ExecuteNonQuery();
				} 
				catch (Exception e) 
				{
					this.WriteToLog(e.Message, System.Diagnostics.EventLogEntryType.Error);
				}
			}
		}

		/// <summary>
		/// Inserts data parsed from a log file into the database.
		/// </summary>
		/// <param name="log_id">Primary Key of the log</param>
		/// <param name="domain">Name of the domain</param>
		/// <param name="filename">Path of the log file</param>
		/// <param name="data">contents of a log file</param>
		/// <param name="fields">Arrangement of columns within the log file</param>
		private void insertRawData(int log_id, string domain, string filename, String[] data, Hashtable fields) 
		{
			// fields maps header names to column positions. Every lookup here needs its name
			// present in the current #Fields line, or the cast of a missing entry throws.
			String cip = data[(int)fields["c-ip"]];
			String country = getCountry(cip, domain);
			string user_agent = data[(int)fields["cs(User-Agent)"]];
			
			int browser_id = StatsLib.Browsers.getBrowserId(user_agent);
			int os_id = StatsLib.OSS.getOSId(user_agent);
			int se_id = StatsLib.SearchEngines.getSEId(user_agent);
			string stem = data[(int)fields["cs-uri-stem"]];
			
			string host = data[(int)fields["cs-host"]];
			int ispage = CheckStem(stem);
			
			int status_code = int.Parse(data[(int)fields["sc-status"]]);
			int iserror = 0;
			// Any 4xx or 5xx status marks the entry as an error. For example, 404 and 503 set iserror
			// to 1, and 302 leaves it 0.
			if (status_code.ToString().StartsWith("4") || status_code.ToString().StartsWith("5")) 
			{
				iserror = 1;
			}
			
			string referer_url = data[(int)fields["cs(Referer)"]];
			// Referer and stem are cut to 255 characters and the query to 50.
			if (referer_url.Length > 255) 
			{
				referer_url = referer_url.Substring(0, 255);
			}
			string query = data[(int)fields["cs-uri-query"]];
			if (query.Length > 50) 
			{
				query = query.Substring(0, 50);
			}
			// Single quotes are stripped from query and stem even though both are passed as
			// parameters.
			query = query.Replace("'","");
			stem = stem.Replace("'","");
			if (stem.Length > 255) 
			{
				stem = stem.Substring(0, 255);
			}

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			// OleDb binds parameters by position, not name, so the AddWithValue calls must follow
			// the order of the @ placeholders in the VALUES list.
			cmd.CommandText = 
				@"INSERT INTO entry ([c-ip], [cs-uri-stem], [cs-uri-query], [sc-bytes], [time-taken], [cs-host], [cs(Referer)], [cs-bytes], [sc-status], [is_page], [is_error], [log_id], [country], [os_id], [browser_id], [se_id]) VALUES (@cip, @stem, @query, @sc_bytes, @time_taken, @host, @referer, @cs_bytes, " 
				+ status_code 
				+ @", " + ispage + "," + iserror + "," + log_id + @", @country, " 
				+ os_id + ", " + browser_id + ", " + se_id 
				+ ")";
			cmd.Parameters.AddWithValue("@cip", cip);
			cmd.Parameters.AddWithValue("@stem", stem);
			cmd.Parameters.AddWithValue("@query", query);
			cmd.Parameters.AddWithValue("@sc_bytes", int.Parse(data[(int)fields["sc-bytes"]]));
			cmd.Parameters.AddWithValue("@time_taken", int.Parse(data[(int)fields["time-taken"]]));
			cmd.Parameters.AddWithValue("@host", host);
			cmd.Parameters.AddWithValue("@referer", referer_url);
			cmd.Parameters.AddWithValue("@cs_bytes", int.Parse(data[(int)fields["cs-bytes"]]));
			cmd.Parameters.AddWithValue("@country", country);
			
			try 
			{
				cmd.ExecuteNonQuery();
				this.WriteToLog("Raw Data Inserted", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("insertRawData: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Checks if a log entry is a page file or not.
		/// </summary>
		/// <param name="stem">The file where the http request is pointed.</param>
		/// <returns>1 if page file otherwise 0</returns>
		private int CheckStem(string stem) 
		{
			// The extension match is case-sensitive, so ".HTM" counts as a non-page file.
			if (stem.EndsWith(".htm") || stem.EndsWith(".html") || stem.EndsWith(".php") || stem.EndsWith(".aspx") || stem.EndsWith(".asp")
				|| stem.EndsWith(".jsp") || stem.EndsWith(".pl") || stem.EndsWith(".cgi") || stem.EndsWith(".cfm") || stem.EndsWith(".ascx")
				|| stem.EndsWith(".xml")) 
			{
				return 1;
			} 
			else 
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets the country of origin based on the IP Address
		/// </summary>
		/// <param name="ip_address">IP Address</param>
		/// <param name="domain">Name of the domain</param>
		/// <returns>Country of the IP Address</returns>
		private string getCountry(string ip_address, string domain) 
		{
			string[] ip_split = ip_address.Split(".".ToCharArray());
			long ip_to_long = long.Parse(ip_split[3]) + long.Parse(ip_split[2]) * 256 + long.Parse(ip_split[1]) * 256 * 256 + long.Parse(ip_split[0]) * 256 * 256 * 256;
			string result="";
			if (ip_addresses.ContainsKey(ip_to_long))
			{
				result = ip_addresses[ip_to_long].ToString();
			} 
			else 
			{	
				// start_ip and end_ip are compared as integers, inclusive at both ends.
				comm.CommandText = "SELECT country FROM range WHERE (Int(start_ip) <= " + ip_to_long.ToString() + ") AND (Int(end_ip) >= " + ip_to_long.ToString() + ")";
				try 
				{
					object o = comm.ExecuteScalar();
					if (o != null)
						result = o.ToString().Trim();
					else
						result = "UNKNOWN";
					// Lookups that find no range are cached as "UNKNOWN". Lookups that throw
					// return "UNKNOWN" without caching, so they are retried next time.
					ip_addresses.Add(ip_to_long, result);
				}
				catch 
				{
					result = "UNKNOWN";
				}
			}
			this.WriteToLog("Get Country", System.Diagnostics.EventLogEntryType.SuccessAudit);
			return result;
		}		

		/// <summary>
		/// Checks and date if is valid meaning the date exists within the log and is not a present date. 
		/// </summary>
		/// <param name="day">Day of the date</param>
		/// <param name="month">Month of the date</param>
		/// <param name="year">Year of the date</param>
		/// <param name="domain_id">Primary key of the domain</param>
		/// <returns>True if date is valid otherwise false.</returns>
		private bool isValid(int day, int month, int year, int domain_id) 
		{
			// A date is accepted only if this domain has no log row for it and it is not the
			// current UTC day. The current day's file is normally still being written.
			if (!this.DateExists(day, month, year, domain_id) && !this.isToday(day, month, year)) 
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if a date is the current UTC date
		/// </summary>
		/// <returns>true if date provided has the same day, month, year as the current UTC date</returns>
		private bool isToday(int day, int month, int year) 
		{
			// UTC is used here, while the run time in tm_Elapsed uses local time.
			DateTime now = DateTime.UtcNow;
			if (now.Day == day && now.Month == month && now.Year == year) 
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}
		/// <summary>
		/// Checks log if date is already inserted
		/// </summary>
		/// <param name="day">Day of the log date</param>
		/// <param name="month">Month of the log date</param>
		/// <param name="year">Year of the log date</param>
		/// <param name="domain_id">Primary Key of a web domain.</param>
		/// <returns>True if log already exists otherwise false.</returns>
		private bool DateExists(int day, int month, int year, int domain_id) 
		{
			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = conn;
			cmd.CommandText = "SELECT COUNT(*) FROM log WHERE domain_id=" 
				+ domain_id.ToString() 
				+ " AND Year([date])=" + year.ToString() 
				+ " AND Month([date])=" + month.ToString() 
				+ " AND Day([date]) = " + day.ToString();
			int count = 0;
			try 
			{
				count = int.Parse(cmd.ExecuteScalar().ToString());
				this.WriteToLog("Date Checked", System.Diagnostics.EventLogEntryType.SuccessAudit);
			} 
			catch (Exception e) 
			{
				this.WriteToLog("DateExists:" + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			if (count > 0) 
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}
		
		/// <summary>
		/// Checks if log file fields are recognized.
		/// </summary>
		/// <returns>True if all fields are recognized by the system otherwise false.</returns>		
		private bool ValidateFields() 
		{
			// These eight fields are required for a file to count as valid. cs-host and
			// cs(User-Agent) are also read per line, and a line that lacks them fails on its own.
			if (fields.ContainsKey("c-ip") &&
				fields.ContainsKey("cs-uri-stem") &&
				fields.ContainsKey("cs-uri-query") &&
				fields.ContainsKey("sc-bytes") &&
				fields.ContainsKey("time-taken") &&
				fields.ContainsKey("cs(Referer)") &&
				fields.ContainsKey("cs-bytes") &&
				fields.ContainsKey("sc-status")) 
			{

				return true;
			}
			else
			{
				return false;
			}
			
		}

		/// <summary>
		/// Starts the process of analysing log files.
		/// </summary>
		private void Start() 
		{
			this.running = true;
			this.last_run = DateTime.Now;
			try
			{
				this.ProcessDomains();
			}
			finally
			{
				this.running = false;
			}
		}

		private void SetProcessingStatus(string status) 
		{
			StreamWriter f = new StreamWriter(System.Windows.Forms.Application.StartupPath + "\\processing.dat", false);
			try 
			{
				f.WriteLine(status);
				f.Flush();
			}
			catch (Exception e) 
			{
				this.WriteToLog("Error: " + e.Message, System.Diagnostics.EventLogEntryType.Error);
			}
			finally 
			{
				f.Close();
			}
		}

		public void CompactAccessDB(string connectionString,string mdwfilename) 
		{
			bool bpass=false;

			try
			{
				// JRO writes a compacted copy to "<path>.new". The original is then deleted and
				// the copy renamed into its place.
				object[] oParams = new object[]{connectionString,@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdwfilename + @".new;Jet OLEDB:Engine Type=5"};
				object oJRO = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
				oJRO.GetType().InvokeMember("CompactDatabase",System.Reflection.BindingFlags.InvokeMethod, null, oJRO, oParams);

				File.Delete(mdwfilename);
				File.Move(mdwfilename + ".new",mdwfilename);

				System.Runtime.InteropServices.Marshal.ReleaseComObject(oJRO);
				oJRO=null;
				bpass = true;

			}
			catch(Exception)
			{
			}      

			// Only Information entries are written while debug is off, so Warning and the per-step
			// SuccessAudit messages are dropped.
			if (bpass)
			{
				this.WriteToLog("Database Compacted", System.Diagnostics.EventLogEntryType.Information);

			}
			else
			{
				this.WriteToLog("Database Not Compacted", System.Diagnostics.EventLogEntryType.Warning);
			}

		}		


		/// <summary>
		/// Initialise variables and objects used by the service.
		/// </summary>
		private void InitializeEstats() 
		{
			configurationAppSettings = new System.Configuration.AppSettingsReader();
			// debugmode is fixed to "Off", so debug is always false and WriteToLog records only
			// Information entries.
			String debugmode = "Off";
			
			if (debugmode == "On") {
				debug = true;
			} else {
				debug = false;
			}
			
			this.dbPath = (string)configurationAppSettings.GetValue("dbPath", typeof(string));
			// Share Exclusive opens the database for this process alone while a connection is
			// open.
			this.connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Mode=Share Exclusive;Data Source=" + this.dbPath;
			
			this.ip_addresses = new Hashtable();
			this.conn = new OleDbConnection(this.connStr);
			this.comm = new OleDbCommand();
			this.comm.Connection = this.conn;
			this.oda = new OleDbDataAdapter();
			this.oda.SelectCommand = new OleDbCommand();
			this.oda.SelectCommand.Connection = this.conn;
		}
		#endregion		
		
		public eStats()
		{			
			
			InitializeComponent();
			
			// Write Event Log
			if(!System.Diagnostics.EventLog.SourceExists("eStats")) {
				// Creating an event source requires administrative rights. The source and log set
				// here replace the ones set in InitializeComponent.
				System.Diagnostics.EventLog.CreateEventSource("eStats", "eStatsLog");
			}
			eLog.Source = "eStats";
			eLog.Log = "eStatsLog";
			// ********************
			
			this.InitializeEstats();
		}

		#region private data fields
		private Hashtable fields = new Hashtable();
		#endregion
	}
}
