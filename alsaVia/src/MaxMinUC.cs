/*
 * Reads a fixed list of meter commands over the connection held in ArgumentListProfil. The replies
 * are grouped by the second comma-separated field of each command string, and each complete group
 * is decoded into one resultRead row. The interactive paths (button and routed command) first
 * check BasicClass.executionThread and the connection. They then start executeFlowCmmandAsync with
 * a fresh source stored in cancelTokenSource and fill GridMaxMinValue in a continuation; the stop
 * buttons cancel that source. The static automatic paths run the same grouping through the
 * blocking executeFlowCmmand and return a report or a DataTable. Every reading path uses
 * listResultObisCod and analysAnswer, and the remaining handlers export the grid's rows to Excel,
 * text, XML or PDF.
 */
#define Config
#define SiteConn

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Serialization;
using DecoderLibrary;
using DefinitionLibrary;
using TPLLibrary;
using Excel = Microsoft.Office.Interop.Excel;

namespace alsaVia
{
	/// <summary>
	/// Логика взаимодействия для MaxMinUC.xaml
	/// </summary>
	public partial class MaxMinUC : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Supplies the socket and serial port, both addresses, numberOfAttempts, nextReading and
		/// the list-box, progress-bar and reconnection callbacks that every instance read path
		/// uses; it is set once in the constructor.
		/// </summary>
		private ArgumentListProfil argument;
		/// <summary>
		/// Token of the latest interactive read, reassigned together with cancelTokenSource each
		/// time a read starts.
		/// </summary>
		private CancellationToken token;
		/// <summary>
		/// The stop buttons cancel whatever source this field holds. No read uses the source
		/// created here, and each read replaces it before starting.
		/// </summary>
		CancellationTokenSource cancelTokenSource=new CancellationTokenSource();
		/// <summary>
		/// Only keeps the profile argument for the handlers; no connection or read starts here.
		/// </summary>
		public MaxMinUC(ArgumentListProfil argument)
		{
			InitializeComponent();
			this.Name = "MaxMinUC";
			this.argument = argument;
		}
		/// <summary>
		/// Button path: refuses to start while BasicClass.executionThread is 1, disables the
		/// clicked button, checks the connection with one retry, then reads the 100 fixed commands
		/// asynchronously and fills the grid in a continuation that also turns the button back on.
		/// </summary>
		private void BtnMaxMinValue_OnClick(object sender, RoutedEventArgs e)
		{
			if (BasicClass.executionThread == 1)
			{
				MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
				return;
			}
			// The sender is taken to be the button. It stays disabled until the continuation or a
			// failed reconnection re-enables it, so a second click cannot start a parallel read
			// from this button.
			var currentValue = sender as Button;
			currentValue.IsEnabled = false;
			// Clearing the grid first means old rows disappear even when the new read yields no
			// rows.
			GridMaxMinValue.ItemsSource = null;
			argument.metosCircularProgressBar(0, 1);
			argument.metodClearListBox();

			// A non-zero result from TestConnectProfil counts as failure: the list box announces
			// one retry, and a second failure shows a message, re-enables the button and returns
			// before any command is sent.
			if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) !=
			    0)
			{
				argument.metodAddItemListBox("Восстановление соединения");
				if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) !=
				    0)
				{
					MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
					currentValue.IsEnabled = true;
					return;
				}
			}

			// ClassTasks receives the transport, both addresses, the logging callbacks,
			// numberOfAttempts and nextReading, and executes the command strings; progress is
			// reported through CircularProgress assigned below.
			ClassTasks ct 
				= new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
					argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,argument.numberOfAttempts,argument.nextReading);

			ct.CircularProgress = argument.metosCircularProgressBar;
			// Four blocks of 25 strings. The third group of the second field runs 01 to 04 across
			// blocks and the fifth group runs 00 to 04 inside a block, each followed by attributes
			// 01 to 05: 100 commands, 20 distinct second fields, five commands per field.
			List<string> listUOC = new List<string>()
			{
				"04,01.00.01.06.00.255,01",
				"04,01.00.01.06.00.255,02",
				"04,01.00.01.06.00.255,03",
				"04,01.00.01.06.00.255,04",
				"04,01.00.01.06.00.255,05",
				"04,01.00.01.06.01.255,01",
				"04,01.00.01.06.01.255,02",
				"04,01.00.01.06.01.255,03",
				"04,01.00.01.06.01.255,04",
				"04,01.00.01.06.01.255,05",
				"04,01.00.01.06.02.255,01",
				"04,01.00.01.06.02.255,02",
				"04,01.00.01.06.02.255,03",
				"04,01.00.01.06.02.255,04",
				"04,01.00.01.06.02.255,05",
				"04,01.00.01.06.03.255,01",
				"04,01.00.01.06.03.255,02",
				"04,01.00.01.06.03.255,03",
				"04,01.00.01.06.03.255,04",
				"04,01.00.01.06.03.255,05",
				"04,01.00.01.06.04.255,01",
				"04,01.00.01.06.04.255,02",
				"04,01.00.01.06.04.255,03",
				"04,01.00.01.06.04.255,04",
				"04,01.00.01.06.04.255,05",

				
				
				"04,01.00.02.06.00.255,01",
				"04,01.00.02.06.00.255,02",
				"04,01.00.02.06.00.255,03",
				"04,01.00.02.06.00.255,04",
				"04,01.00.02.06.00.255,05",
				"04,01.00.02.06.01.255,01",
				"04,01.00.02.06.01.255,02",
				"04,01.00.02.06.01.255,03",
				"04,01.00.02.06.01.255,04",
				"04,01.00.02.06.01.255,05",
				"04,01.00.02.06.02.255,01",
				"04,01.00.02.06.02.255,02",
				"04,01.00.02.06.02.255,03",
				"04,01.00.02.06.02.255,04",
				"04,01.00.02.06.02.255,05",
				"04,01.00.02.06.03.255,01",
				"04,01.00.02.06.03.255,02",
				"04,01.00.02.06.03.255,03",
				"04,01.00.02.06.03.255,04",
				"04,01.00.02.06.03.255,05",
				"04,01.00.02.06.04.255,01",
				"04,01.00.02.06.04.255,02",
				"04,01.00.02.06.04.255,03",
				"04,01.00.02.06.04.255,04",
				"04,01.00.02.06.04.255,05",

				
				"04,01.00.03.06.00.255,01",
				"04,01.00.03.06.00.255,02",
				"04,01.00.03.06.00.255,03",
				"04,01.00.03.06.00.255,04",
				"04,01.00.03.06.00.255,05",
				"04,01.00.03.06.01.255,01",
				"04,01.00.03.06.01.255,02",
				"04,01.00.03.06.01.255,03",
				"04,01.00.03.06.01.255,04",
				"04,01.00.03.06.01.255,05",
				"04,01.00.03.06.02.255,01",
				"04,01.00.03.06.02.255,02",
				"04,01.00.03.06.02.255,03",
				"04,01.00.03.06.02.255,04",
				"04,01.00.03.06.02.255,05",
				"04,01.00.03.06.03.255,01",
				"04,01.00.03.06.03.255,02",
				"04,01.00.03.06.03.255,03",
				"04,01.00.03.06.03.255,04",
				"04,01.00.03.06.03.255,05",
				"04,01.00.03.06.04.255,01",
				"04,01.00.03.06.04.255,02",
				"04,01.00.03.06.04.255,03",
				"04,01.00.03.06.04.255,04",
				"04,01.00.03.06.04.255,05",

				
				
				"04,01.00.04.06.00.255,01",
				"04,01.00.04.06.00.255,02",
				"04,01.00.04.06.00.255,03",
				"04,01.00.04.06.00.255,04",
				"04,01.00.04.06.00.255,05",
				"04,01.00.04.06.01.255,01",
				"04,01.00.04.06.01.255,02",
				"04,01.00.04.06.01.255,03",
				"04,01.00.04.06.01.255,04",
				"04,01.00.04.06.01.255,05",
				"04,01.00.04.06.02.255,01",
				"04,01.00.04.06.02.255,02",
				"04,01.00.04.06.02.255,03",
				"04,01.00.04.06.02.255,04",
				"04,01.00.04.06.02.255,05",
				"04,01.00.04.06.03.255,01",
				"04,01.00.04.06.03.255,02",
				"04,01.00.04.06.03.255,03",
				"04,01.00.04.06.03.255,04",
				"04,01.00.04.06.03.255,05",
				"04,01.00.04.06.04.255,01",
				"04,01.00.04.06.04.255,02",
				"04,01.00.04.06.04.255,03",
				"04,01.00.04.06.04.255,04",
				"04,01.00.04.06.04.255,05",
			};
			List<stCommand> listUOCG = new List<stCommand>();
			foreach (string s in listUOC)
			{
				stCommand test = stCommand.createStCommand(s);
				listUOCG.Add(test);
			}

			// maxRecord takes the command count, 100 for this list.
			ct.maxRecord = listUOC.Count;
			// The source is swapped and stored before executeFlowCmmandAsync is called, because
			// the stop handlers cancel whatever cancelTokenSource holds at that moment.
			token = (cancelTokenSource = new CancellationTokenSource()).Token;
			// GetAwaiter with OnCompleted lets the handler return at once. TaskAwaiter resumes on
			// the captured WPF synchronization context, which is why the continuation can set
			// ItemsSource and IsEnabled directly.
			var awaiter = ct.executeFlowCmmandAsync(listUOC, token).GetAwaiter();
			awaiter.OnCompleted(() =>
			{
				List<resultRead> listresult = new List<resultRead>();
				// GetResult yields the replies collected by executeFlowCmmandAsync for this read.
				var answerResult = awaiter.GetResult();
				List<string> listObisObject = new List<string>();
				try
				{
					// First pass: collect each distinct second field in first-seen order. Replies
					// with a null command string or fewer than three fields are skipped, and this
					// order becomes the row order in the grid.
					foreach (var res in answerResult)
					{
						if (res.WtriteCommand.describCommand != null)
						{
							var argum = res.WtriteCommand.describCommand.Split(new char[] { ',' });
							if (argum.Length >= 3)
							{
								string value = argum[1];
								if (!listObisObject.Contains(value))
								{
									listObisObject.Add(value);
								}
							}
						}
					}
					foreach (var res in listObisObject)
					{
						// Second pass: a group is decoded only when it has exactly five replies.
						// With all 100 replies present each of the 20 codes has five, so a code
						// whose group comes out at any other size gets no row.
						var lAnswer = listResultObisCod(answerResult, res);
						if (lAnswer.Count == 5)
						{
							var ans = analysAnswer(lAnswer, argument);
							// analysAnswer returns null for missing, negative or unparsable
							// values, and such codes are dropped without a row.
							if (ans!=null)
							{
								listresult.Add(ans);
							}
						}

					}

				}
				catch (SystemException error)
				{
					
					// The message, source, stack trace and a method tag go to the list box. Rows
					// decoded before the exception stay in listresult and are still shown below.
					if (argument.metodAddItemListBox != null)
						argument.metodAddItemListBox(error.Message + error.Source +
						                         error.StackTrace.ToString() + "  BtnMaxMinValue_OnClick");
				}

				// Runs after an exception too, so the grid gets whatever rows were gathered.
				// Grid_To_File then writes the grid under this title using
				// MeasurementUC.CopyToDataTableAllRecordMaxMinPower.
				GridMaxMinValue.ItemsSource = listresult;
				ReportParametersUC.Grid_To_File(GridMaxMinValue, "Максимумы мощности",
					MeasurementUC.CopyToDataTableAllRecordMaxMinPower);
				// Re-enabling at the very end of the continuation keeps the button off for the
				// whole read and the file output.
				currentValue.IsEnabled = true;
				argument.metosCircularProgressBar(0, 1);

			});


		}


		/// <summary>
		/// Automatic-report path without cancellation. It has no busy guard and no connection
		/// check, blocks in executeFlowCmmand over the same 100 commands, groups replies as the
		/// button path does, and returns a ForFinalReport built for tq.
		/// </summary>
		public static ForFinalReport BtnMaxMinValue_OClickAutomatic(ArgumentListProfil argument,
			ManualSelectedReport tq)
		{
			argument.metosCircularProgressBar(0, 1);
			argument.metodClearListBox();
			ClassTasks ct = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
				argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
			    argument.numberOfAttempts,argument.nextReading);

			ct.CircularProgress = argument.metosCircularProgressBar;
			// Same 100 commands as the button path: 20 codes, each with attributes 01 to 05.
			List<string> listUOC = new List<string>()
			{
				"04,01.00.01.06.00.255,01",
				"04,01.00.01.06.00.255,02",
				"04,01.00.01.06.00.255,03",
				"04,01.00.01.06.00.255,04",
				"04,01.00.01.06.00.255,05",
				"04,01.00.01.06.01.255,01",
				"04,01.00.01.06.01.255,02",
				"04,01.00.01.06.01.255,03",
				"04,01.00.01.06.01.255,04",
				"04,01.00.01.06.01.255,05",
				"04,01.00.01.06.02.255,01",
				"04,01.00.01.06.02.255,02",
				"04,01.00.01.06.02.255,03",
				"04,01.00.01.06.02.255,04",
				"04,01.00.01.06.02.255,05",
				"04,01.00.01.06.03.255,01",
				"04,01.00.01.06.03.255,02",
				"04,01.00.01.06.03.255,03",
				"04,01.00.01.06.03.255,04",
				"04,01.00.01.06.03.255,05",
				"04,01.00.01.06.04.255,01",
				"04,01.00.01.06.04.255,02",
				"04,01.00.01.06.04.255,03",
				"04,01.00.01.06.04.255,04",
				"04,01.00.01.06.04.255,05",

				
				
				"04,01.00.02.06.00.255,01",
				"04,01.00.02.06.00.255,02",
				"04,01.00.02.06.00.255,03",
				"04,01.00.02.06.00.255,04",
				"04,01.00.02.06.00.255,05",
				"04,01.00.02.06.01.255,01",
				"04,01.00.02.06.01.255,02",
				"04,01.00.02.06.01.255,03",
				"04,01.00.02.06.01.255,04",
				"04,01.00.02.06.01.255,05",
				"04,01.00.02.06.02.255,01",
				"04,01.00.02.06.02.255,02",
				"04,01.00.02.06.02.255,03",
				"04,01.00.02.06.02.255,04",
				"04,01.00.02.06.02.255,05",
				"04,01.00.02.06.03.255,01",
				"04,01.00.02.06.03.255,02",
				"04,01.00.02.06.03.255,03",
				"04,01.00.02.06.03.255,04",
				"04,01.00.02.06.03.255,05",
				"04,01.00.02.06.04.255,01",
				"04,01.00.02.06.04.255,02",
				"04,01.00.02.06.04.255,03",
				"04,01.00.02.06.04.255,04",
				"04,01.00.02.06.04.255,05",

				
				"04,01.00.03.06.00.255,01",
				"04,01.00.03.06.00.255,02",
				"04,01.00.03.06.00.255,03",
				"04,01.00.03.06.00.255,04",
				"04,01.00.03.06.00.255,05",
				"04,01.00.03.06.01.255,01",
				"04,01.00.03.06.01.255,02",
				"04,01.00.03.06.01.255,03",
				"04,01.00.03.06.01.255,04",
				"04,01.00.03.06.01.255,05",
				"04,01.00.03.06.02.255,01",
				"04,01.00.03.06.02.255,02",
				"04,01.00.03.06.02.255,03",
				"04,01.00.03.06.02.255,04",
				"04,01.00.03.06.02.255,05",
				"04,01.00.03.06.03.255,01",
				"04,01.00.03.06.03.255,02",
				"04,01.00.03.06.03.255,03",
				"04,01.00.03.06.03.255,04",
				"04,01.00.03.06.03.255,05",
				"04,01.00.03.06.04.255,01",
				"04,01.00.03.06.04.255,02",
				"04,01.00.03.06.04.255,03",
				"04,01.00.03.06.04.255,04",
				"04,01.00.03.06.04.255,05",

				
				
				"04,01.00.04.06.00.255,01",
				"04,01.00.04.06.00.255,02",
				"04,01.00.04.06.00.255,03",
				"04,01.00.04.06.00.255,04",
				"04,01.00.04.06.00.255,05",
				"04,01.00.04.06.01.255,01",
				"04,01.00.04.06.01.255,02",
				"04,01.00.04.06.01.255,03",
				"04,01.00.04.06.01.255,04",
				"04,01.00.04.06.01.255,05",
				"04,01.00.04.06.02.255,01",
				"04,01.00.04.06.02.255,02",
				"04,01.00.04.06.02.255,03",
				"04,01.00.04.06.02.255,04",
				"04,01.00.04.06.02.255,05",
				"04,01.00.04.06.03.255,01",
				"04,01.00.04.06.03.255,02",
				"04,01.00.04.06.03.255,03",
				"04,01.00.04.06.03.255,04",
				"04,01.00.04.06.03.255,05",
				"04,01.00.04.06.04.255,01",
				"04,01.00.04.06.04.255,02",
				"04,01.00.04.06.04.255,03",
				"04,01.00.04.06.04.255,04",
				"04,01.00.04.06.04.255,05",
			};
			List<stCommand> listUOCG = new List<stCommand>();
			foreach (string s in listUOC)
			{
				stCommand test = stCommand.createStCommand(s);
				listUOCG.Add(test);
			}

			ct.maxRecord = listUOC.Count;
			var listresult = new List<resultRead>();
			// executeFlowCmmand blocks the caller until the command list has been processed,
			// unlike the awaiter-based call in the button path.
			var answerResult = ct.executeFlowCmmand(listUOC);
			
			try
			{
				List<string> listObisObject = new List<string>();
				foreach (var res in answerResult)
				{
					if (res.WtriteCommand.describCommand != null)
					{
						var argum = res.WtriteCommand.describCommand.Split(new char[] { ',' });
						if (argum.Length >= 3)
						{
							string value = argum[1];
							if (!listObisObject.Contains(value))
							{
								listObisObject.Add(value);
							}
						}
					}
				}
				foreach (var res in listObisObject)
				{
					var lAnswer = listResultObisCod(answerResult, res);
					// Exactly five replies per code, as in the button path; this overload has no
					// telemetry-mode branch.
					if (lAnswer.Count == 5)
					{
						var ans = analysAnswer(lAnswer, argument);
						if (ans!=null)
						{
							listresult.Add(ans);
						}
					}

				}

			}
			catch (SystemException error)
			{
				
				// The rows collected before the exception are kept, so the report below is built
				// from a partial list rather than skipped.
				if (argument.metodAddItemListBox != null)
					argument.metodAddItemListBox(error.Message + error.Source +
					                         error.StackTrace.ToString() + "   BtnMaxMinValue_OClickAutomatic");
				
			}

			// The rows are converted to an ArrayList for the report helper.
			// Grid_To_FileSelReportAutomatic builds a table for tq with an empty string argument
			// and the shared puthDirectory, and CreateForFinalReport wraps it.
			ArrayList listarray = MeasurementUC.ConvertListToArray(listresult);
			DataTable data = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, listarray, String.Empty,
				ReportParametersUC.puthDirectory);
			ForFinalReport final = ForFinalReport.CreateForFinalReport(tq, data, String.Empty);

			// The progress bar is reset only after the report is built.
			argument.metosCircularProgressBar(0, 1);
			return final;
        }

		/// <summary>
		/// Cancellable automatic path: it picks the command list by BasicClass.typeTelemetry, runs
		/// it with token in the blocking executeFlowCmmand, and returns null instead of the report
		/// when cancellation was requested by the end.
		/// </summary>
		public static ForFinalReport BtnMaxMinValue_OClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
		{
		    argument.metosCircularProgressBar(0, 1);
		    argument.metodClearListBox();
		    ClassTasks ct = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
		        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
		        argument.numberOfAttempts,argument.nextReading);

		    ct.CircularProgress = argument.metosCircularProgressBar;

		    List<string> listUOC = new List<string>();

		    // Mode 0 takes the full 100-command set and mode 1 takes the eight commands further
		    // down. Any other value leaves listUOC empty and maxRecord at 0.
		    if (BasicClass.typeTelemetry == 0)
		    {
			    listUOC.Add("04,01.00.01.06.00.255,01");
			    listUOC.Add("04,01.00.01.06.00.255,02");
			    listUOC.Add("04,01.00.01.06.00.255,03");
			    listUOC.Add("04,01.00.01.06.00.255,04");
			    listUOC.Add("04,01.00.01.06.00.255,05");
			    listUOC.Add("04,01.00.01.06.01.255,01");
			    listUOC.Add("04,01.00.01.06.01.255,02");
			    listUOC.Add("04,01.00.01.06.01.255,03");
			    listUOC.Add("04,01.00.01.06.01.255,04");
			    listUOC.Add("04,01.00.01.06.01.255,05");
			    listUOC.Add("04,01.00.01.06.02.255,01");
			    listUOC.Add("04,01.00.01.06.02.255,02");
			    listUOC.Add("04,01.00.01.06.02.255,03");
			    listUOC.Add("04,01.00.01.06.02.255,04");
			    listUOC.Add("04,01.00.01.06.02.255,05");
			    listUOC.Add("04,01.00.01.06.03.255,01");
			    listUOC.Add("04,01.00.01.06.03.255,02");
			    listUOC.Add("04,01.00.01.06.03.255,03");
			    listUOC.Add("04,01.00.01.06.03.255,04");
			    listUOC.Add("04,01.00.01.06.03.255,05");
			    listUOC.Add("04,01.00.01.06.04.255,01");
			    listUOC.Add("04,01.00.01.06.04.255,02");
			    listUOC.Add("04,01.00.01.06.04.255,03");
			    listUOC.Add("04,01.00.01.06.04.255,04");
			    listUOC.Add("04,01.00.01.06.04.255,05");

			    listUOC.Add("04,01.00.02.06.00.255,01");
				listUOC.Add("04,01.00.02.06.00.255,02");
				listUOC.Add("04,01.00.02.06.00.255,03");
				listUOC.Add("04,01.00.02.06.00.255,04");
				listUOC.Add("04,01.00.02.06.00.255,05");
				listUOC.Add("04,01.00.02.06.01.255,01");
				listUOC.Add("04,01.00.02.06.01.255,02");
				listUOC.Add("04,01.00.02.06.01.255,03");
				listUOC.Add("04,01.00.02.06.01.255,04");
				listUOC.Add("04,01.00.02.06.01.255,05");
				listUOC.Add("04,01.00.02.06.02.255,01");
				listUOC.Add("04,01.00.02.06.02.255,02");
				listUOC.Add("04,01.00.02.06.02.255,03");
				listUOC.Add("04,01.00.02.06.02.255,04");
				listUOC.Add("04,01.00.02.06.02.255,05");
				listUOC.Add("04,01.00.02.06.03.255,01");
				listUOC.Add("04,01.00.02.06.03.255,02");
				listUOC.Add("04,01.00.02.06.03.255,03");
				listUOC.Add("04,01.00.02.06.03.255,04");
				listUOC.Add("04,01.00.02.06.03.255,05");
				listUOC.Add("04,01.00.02.06.04.255,01");
				listUOC.Add("04,01.00.02.06.04.255,02");
				listUOC.Add("04,01.00.02.06.04.255,03");
				listUOC.Add("04,01.00.02.06.04.255,04");
				listUOC.Add("04,01.00.02.06.04.255,05");
					
				
				listUOC.Add("04,01.00.03.06.00.255,01");
				listUOC.Add("04,01.00.03.06.00.255,02");
				listUOC.Add("04,01.00.03.06.00.255,03");
				listUOC.Add("04,01.00.03.06.00.255,04");
				listUOC.Add("04,01.00.03.06.00.255,05");
				listUOC.Add("04,01.00.03.06.01.255,01");
				listUOC.Add("04,01.00.03.06.01.255,02");
				listUOC.Add("04,01.00.03.06.01.255,03");
				listUOC.Add("04,01.00.03.06.01.255,04");
				listUOC.Add("04,01.00.03.06.01.255,05");
				listUOC.Add("04,01.00.03.06.02.255,01");
				listUOC.Add("04,01.00.03.06.02.255,02");
				listUOC.Add("04,01.00.03.06.02.255,03");
				listUOC.Add("04,01.00.03.06.02.255,04");
				listUOC.Add("04,01.00.03.06.02.255,05");
				listUOC.Add("04,01.00.03.06.03.255,01");
				listUOC.Add("04,01.00.03.06.03.255,02");
				listUOC.Add("04,01.00.03.06.03.255,03");
				listUOC.Add("04,01.00.03.06.03.255,04");
				listUOC.Add("04,01.00.03.06.03.255,05");
				listUOC.Add("04,01.00.03.06.04.255,01");
				listUOC.Add("04,01.00.03.06.04.255,02");
				listUOC.Add("04,01.00.03.06.04.255,03");
				listUOC.Add("04,01.00.03.06.04.255,04");
				listUOC.Add("04,01.00.03.06.04.255,05");
					
				
				
				listUOC.Add("04,01.00.04.06.00.255,01");
				listUOC.Add("04,01.00.04.06.00.255,02");
				listUOC.Add("04,01.00.04.06.00.255,03");
				listUOC.Add("04,01.00.04.06.00.255,04");
				listUOC.Add("04,01.00.04.06.00.255,05");
				listUOC.Add("04,01.00.04.06.01.255,01");
				listUOC.Add("04,01.00.04.06.01.255,02");
				listUOC.Add("04,01.00.04.06.01.255,03");
				listUOC.Add("04,01.00.04.06.01.255,04");
				listUOC.Add("04,01.00.04.06.01.255,05");
				listUOC.Add("04,01.00.04.06.02.255,01");
				listUOC.Add("04,01.00.04.06.02.255,02");
				listUOC.Add("04,01.00.04.06.02.255,03");
				listUOC.Add("04,01.00.04.06.02.255,04");
				listUOC.Add("04,01.00.04.06.02.255,05");
				listUOC.Add("04,01.00.04.06.03.255,01");
				listUOC.Add("04,01.00.04.06.03.255,02");
				listUOC.Add("04,01.00.04.06.03.255,03");
				listUOC.Add("04,01.00.04.06.03.255,04");
				listUOC.Add("04,01.00.04.06.03.255,05");
				listUOC.Add("04,01.00.04.06.04.255,01");
				listUOC.Add("04,01.00.04.06.04.255,02");
				listUOC.Add("04,01.00.04.06.04.255,03");
				listUOC.Add("04,01.00.04.06.04.255,04");
				listUOC.Add("04,01.00.04.06.04.255,05");
		    }
		    // Mode 1 sends four attributes per object, so the grouping below takes four replies there.
		    if (BasicClass.typeTelemetry == 1)
		    {
			    // Only two codes are read here, without attribute 01. analysAnswer reads nothing
			    // from an attribute 01 reply except the command string it overwrites, so leaving
			    // it out loses no decoded field.
			    listUOC.Add("04,01.00.01.06.00.255,02");
				listUOC.Add("04,01.00.01.06.00.255,03");
				listUOC.Add("04,01.00.01.06.00.255,04");
				listUOC.Add("04,01.00.01.06.00.255,05");
				listUOC.Add("04,01.00.03.06.00.255,02");
				listUOC.Add("04,01.00.03.06.00.255,03");
				listUOC.Add("04,01.00.03.06.00.255,04");
				listUOC.Add("04,01.00.03.06.00.255,05");
		    }

		    List<stCommand> listUOCG = new List<stCommand>();
		    foreach (string s in listUOC)
		    {
			    stCommand test = stCommand.createStCommand(s);
			    listUOCG.Add(test);
		    }

		    // For mode 0 this is 100; for mode 1 it is 8.
		    ct.maxRecord = listUOC.Count;
		    var listresult = new List<resultRead>();
		    // The token is passed to the read. This method itself looks at the token only once,
		    // after the report has been produced.
		    List<AnswerResult> answerResult = ct.executeFlowCmmand(listUOC, token);
		    List<string> listObisObject = new List<string>();
		    try
		    {
			    foreach (var res in answerResult)
			    {
				    if (res.WtriteCommand.describCommand != null)
				    {
					    var argum = res.WtriteCommand.describCommand.Split(new char[] { ',' });
					    if (argum.Length >= 3)
					    {
						    string value = argum[1];
						    if (!listObisObject.Contains(value))
						    {
							    listObisObject.Add(value);
						    }
					    }
				    }
			    }
			    foreach (var res in listObisObject)
			    {
				    var lAnswer = listResultObisCod(answerResult, res);
				    // The expected group size follows the mode. In mode 1 the eight replies form
				    // two groups of four; otherwise groups must hold five.
				    if (lAnswer.Count == (BasicClass.typeTelemetry == 1 ? 4 : 5))
				    {
					    var ans = analysAnswer(lAnswer, argument);
					    if (ans!=null)
					    {
						    listresult.Add(ans);
					    }
				    }

			    }
		    }
		    catch (SystemException error)
		    {
			    // The tag string appended here is only text for the log line. Rows gathered before
			    // the exception still go into the report.
			    if (argument.metodAddItemListBox != null)
				    argument.metodAddItemListBox(error.Message + error.Source +
				                             error.StackTrace.ToString() + "  BtnPassportValue_OnClickAutomatic");
		    }

		    ArrayList listarray = MeasurementUC.ConvertListToArray(listresult);
		    DataTable data = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, listarray, String.Empty,
			    ReportParametersUC.puthDirectory);
		    ForFinalReport final = ForFinalReport.CreateForFinalReport(tq, data, String.Empty);

		    argument.metosCircularProgressBar(0, 1);
		    // Cancellation is tested after Grid_To_FileSelReportAutomatic has already run for tq,
		    // so only the return value changes: the caller gets null.
		    if (token.IsCancellationRequested)
		    {
			    return null;
		    }
		    return final;
	    }



		/// <summary>
		/// Returns the rows as a DataTable instead of a report. It always uses the 100-command set
		/// regardless of typeTelemetry, needs groups of five, and lays the rows out with
		/// FabricaDataGrid's "MaxPower" layout. It returns null on cancellation or on any
		/// SystemException during grouping or table building.
		/// </summary>
		public static DataTable MaxPowerValue_Automatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
		{
			argument.metosCircularProgressBar(0, 1);
			argument.metodClearListBox();
			ClassTasks ct = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
				argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
				argument.numberOfAttempts, argument.nextReading);

			ct.CircularProgress = argument.metosCircularProgressBar;
			// Same 100 commands as BtnMaxMinValue_OnClick.
			List<string> listUOC = new List<string>()
			{
				"04,01.00.01.06.00.255,01",
				"04,01.00.01.06.00.255,02",
				"04,01.00.01.06.00.255,03",
				"04,01.00.01.06.00.255,04",
				"04,01.00.01.06.00.255,05",
				"04,01.00.01.06.01.255,01",
				"04,01.00.01.06.01.255,02",
				"04,01.00.01.06.01.255,03",
				"04,01.00.01.06.01.255,04",
				"04,01.00.01.06.01.255,05",
				"04,01.00.01.06.02.255,01",
				"04,01.00.01.06.02.255,02",
				"04,01.00.01.06.02.255,03",
				"04,01.00.01.06.02.255,04",
				"04,01.00.01.06.02.255,05",
				"04,01.00.01.06.03.255,01",
				"04,01.00.01.06.03.255,02",
				"04,01.00.01.06.03.255,03",
				"04,01.00.01.06.03.255,04",
				"04,01.00.01.06.03.255,05",
				"04,01.00.01.06.04.255,01",
				"04,01.00.01.06.04.255,02",
				"04,01.00.01.06.04.255,03",
				"04,01.00.01.06.04.255,04",
				"04,01.00.01.06.04.255,05",

				
				
				"04,01.00.02.06.00.255,01",
				"04,01.00.02.06.00.255,02",
				"04,01.00.02.06.00.255,03",
				"04,01.00.02.06.00.255,04",
				"04,01.00.02.06.00.255,05",
				"04,01.00.02.06.01.255,01",
				"04,01.00.02.06.01.255,02",
				"04,01.00.02.06.01.255,03",
				"04,01.00.02.06.01.255,04",
				"04,01.00.02.06.01.255,05",
				"04,01.00.02.06.02.255,01",
				"04,01.00.02.06.02.255,02",
				"04,01.00.02.06.02.255,03",
				"04,01.00.02.06.02.255,04",
				"04,01.00.02.06.02.255,05",
				"04,01.00.02.06.03.255,01",
				"04,01.00.02.06.03.255,02",
				"04,01.00.02.06.03.255,03",
				"04,01.00.02.06.03.255,04",
				"04,01.00.02.06.03.255,05",
				"04,01.00.02.06.04.255,01",
				"04,01.00.02.06.04.255,02",
				"04,01.00.02.06.04.255,03",
				"04,01.00.02.06.04.255,04",
				"04,01.00.02.06.04.255,05",

				
				"04,01.00.03.06.00.255,01",
				"04,01.00.03.06.00.255,02",
				"04,01.00.03.06.00.255,03",
				"04,01.00.03.06.00.255,04",
				"04,01.00.03.06.00.255,05",
				"04,01.00.03.06.01.255,01",
				"04,01.00.03.06.01.255,02",
				"04,01.00.03.06.01.255,03",
				"04,01.00.03.06.01.255,04",
				"04,01.00.03.06.01.255,05",
				"04,01.00.03.06.02.255,01",
				"04,01.00.03.06.02.255,02",
				"04,01.00.03.06.02.255,03",
				"04,01.00.03.06.02.255,04",
				"04,01.00.03.06.02.255,05",
				"04,01.00.03.06.03.255,01",
				"04,01.00.03.06.03.255,02",
				"04,01.00.03.06.03.255,03",
				"04,01.00.03.06.03.255,04",
				"04,01.00.03.06.03.255,05",
				"04,01.00.03.06.04.255,01",
				"04,01.00.03.06.04.255,02",
				"04,01.00.03.06.04.255,03",
				"04,01.00.03.06.04.255,04",
				"04,01.00.03.06.04.255,05",

				
				
				"04,01.00.04.06.00.255,01",
				"04,01.00.04.06.00.255,02",
				"04,01.00.04.06.00.255,03",
				"04,01.00.04.06.00.255,04",
				"04,01.00.04.06.00.255,05",
				"04,01.00.04.06.01.255,01",
				"04,01.00.04.06.01.255,02",
				"04,01.00.04.06.01.255,03",
				"04,01.00.04.06.01.255,04",
				"04,01.00.04.06.01.255,05",
				"04,01.00.04.06.02.255,01",
				"04,01.00.04.06.02.255,02",
				"04,01.00.04.06.02.255,03",
				"04,01.00.04.06.02.255,04",
				"04,01.00.04.06.02.255,05",
				"04,01.00.04.06.03.255,01",
				"04,01.00.04.06.03.255,02",
				"04,01.00.04.06.03.255,03",
				"04,01.00.04.06.03.255,04",
				"04,01.00.04.06.03.255,05",
				"04,01.00.04.06.04.255,01",
				"04,01.00.04.06.04.255,02",
				"04,01.00.04.06.04.255,03",
				"04,01.00.04.06.04.255,04",
				"04,01.00.04.06.04.255,05",
			};
			List<stCommand> listUOCG = new List<stCommand>();
			foreach (string s in listUOC)
			{
				stCommand test = stCommand.createStCommand(s);
				listUOCG.Add(test);
			}

			ct.maxRecord = listUOC.Count;
			var listresult = new List<resultRead>();
			// Blocking read with the caller's token; cancellation is checked only after the table
			// has been built.
			List<AnswerResult> answerResult = ct.executeFlowCmmand(listUOC, token);
			List<string> listObisObject = new List<string>();
			try
			{
				foreach (var res in answerResult)
				{
					if (res.WtriteCommand.describCommand != null)
					{
						var argum = res.WtriteCommand.describCommand.Split(new char[] { ',' });
						if (argum.Length >= 3)
						{
							string value = argum[1];
							if (!listObisObject.Contains(value))
							{
								listObisObject.Add(value);
							}
						}
					}
				}
				foreach (var res in listObisObject)
				{
					var lAnswer = listResultObisCod(answerResult, res);
					if (lAnswer.Count == 5)
					{
						var ans = analysAnswer(lAnswer, argument);
						if (ans!=null)
						{
							listresult.Add(ans);
						}
					}

				}
				// Conversion and table building sit inside the try, so a failure there also ends
				// in the catch and its null return.
				ArrayList listarray = MeasurementUC.ConvertListToArray(listresult);
				DataTable data = DefinitionLibrary.FabricaDataGrid.CreateFabricaDataGrid()
					.createDataGrid("MaxPower", listarray).CreateDataGrid();

				// The bar is reset before the cancellation check, so a cancelled run also leaves
				// it cleared.
				argument.metosCircularProgressBar(0, 1);

				if (token.IsCancellationRequested)
				{
					return null;
				}

				return data;
			}
			catch (SystemException error)
			{
				// Logged with a tag string, then null tells the caller that no table is available.
				if (argument.metodAddItemListBox != null)
					argument.metodAddItemListBox(error.Message + error.Source +
					                         error.StackTrace.ToString() + "  BtnPassportValue_OnClickAutomatic");
				return null;
			}
		}

		/// <summary>
		/// Collects, in reply order, every reply whose command string contains obisCod anywhere
		/// (String.IndexOf, culture-sensitive). With the fixed lists, "01.00.02.06.03.255" matches
		/// only the five commands ending ",01" to ",05" for that code. A reply whose command string
		/// is null makes IndexOf throw NullReferenceException, which lands in the callers' catch.
		/// </summary>
		public static List<AnswerResult> listResultObisCod(List<AnswerResult> list, string obisCod)
		{
			List<AnswerResult> listAnswer = new List<AnswerResult>();
			foreach (var read in list)
			{
				if (read.WtriteCommand.describCommand.IndexOf(obisCod) >= 0)
				{
					listAnswer.Add(read);
				}
			}

			return listAnswer;

		}

		/// <summary>
		/// Builds one row from a code's replies. The third field of each reply's command picks the
		/// row field the decoded reply fills: 2 value, 3 dimension, 4 type, 5 date, while 1 fills
		/// nothing. The value is then scaled by a power of ten taken from the dimension text. It
		/// returns null if value, dimension or date is missing, the value is negative, or scaling
		/// fails.
		/// </summary>
		public static resultRead analysAnswer(List<AnswerResult> listUOC, ArgumentListProfil argument)
		{
			resultRead result = new resultRead();
			// A decoder with all its dictionaries is built on every call, which means once per
			// code.
			DecoderClassId4 decoder = new DecoderClassId4(argument.metodAddItemListBox);
			decoder.createAllDictionary();
			foreach (AnswerResult read in listUOC)
			{
				// Overwritten on every pass, so the row keeps the command string of the group's
				// last reply, whichever attribute that is.
				result.descriptionParameter = read.WtriteCommand.describCommand;
				var argum = read.WtriteCommand.describCommand.Split(new char[] { ',' });
				// One malformed command string discards the whole row, not just that reply.
				if (argum.Length < 3)
				{
					return null;
				}

				// Convert.ToInt32 turns "02" into 2. A non-numeric third field throws
				// FormatException; this loop has no catch, so the exception reaches the caller's
				// catch.
				if (Convert.ToInt32(argum[2]) == 2)
				{
					// The decoder is chosen by the whole command string and applied to the reply
					// bytes rendered as text by massivByteToString. If no decoder is found, the
					// value stays unset, and the row is rejected after the loop.
					var decoder_metod = decoder.MetodDecoder(read.WtriteCommand.describCommand);
					if (decoder_metod != null)
					{
						result.valueParameter = decoder_metod(BasicClass.massivByteToString(read.ReadAnswer));
					}

				}

				if (Convert.ToInt32(argum[2]) == 3)
				{
					var decoder_metod = decoder.MetodDecoder(read.WtriteCommand.describCommand);
					if (decoder_metod != null)
					{
						result.dimensionParameters = decoder_metod(BasicClass.massivByteToString(read.ReadAnswer));
					}
					else
					{
						// For attributes 3 to 5, a missing decoder is logged with the attribute
						// number and the command string.
						argument.metodAddItemListBox("decoderMetod 3 " + read.WtriteCommand.describCommand);
					}

				}

				if (Convert.ToInt32(argum[2]) == 4)
				{
					var decoder_metod = decoder.MetodDecoder(read.WtriteCommand.describCommand);
					if (decoder_metod != null)
					{
						// The type is decoded when possible but is not required for the row to be
						// kept.
						result.typeParameter = decoder_metod(BasicClass.massivByteToString(read.ReadAnswer));
					}
					else
					{
						argument.metodAddItemListBox("decoderMetod 4 " + read.WtriteCommand.describCommand);
					}

				}

				if (Convert.ToInt32(argum[2]) == 5)
				{
					var decoder_metod = decoder.MetodDecoder(read.WtriteCommand.describCommand);
					if (decoder_metod != null)
					{
						result.dateParameters = decoder_metod(BasicClass.massivByteToString(read.ReadAnswer));
					}
					else
					{
						argument.metodAddItemListBox("decoderMetod 5 " + read.WtriteCommand.describCommand);
					}

				}
			}

			// Date, dimension and value must all be non-empty; an empty type does not block the
			// row.
			if (!String.IsNullOrEmpty(result.dateParameters) && !String.IsNullOrEmpty(result.dimensionParameters) &&
			    !String.IsNullOrEmpty(result.valueParameter))
			{
				// A dimension decoded as "04" gives a placeholder row. Its name is the command
				// string, its value is the fixed not-implemented text, the other fields are blank,
				// and no scaling is done.
				if (result.dimensionParameters == "04")
				{
					result.nameParameter = result.descriptionParameter;
					result.valueParameter = "Не реализован";
					result.typeParameter = String.Empty;
					result.dateParameters = String.Empty;
					result.dimensionParameters = "";
					return result;
				}

				try
				{
					var value = Convert.ToDouble(result.valueParameter);
					if (value < 0)
					{
						return null;
					}

					// The dimension text is read as "<exponent>$<dimension>,<name>". With fewer
					// than two '$' parts the row is dropped.
					var listParam = result.dimensionParameters.Split(new char[] { '$' });
					if (listParam.Length < 2)
					{
						return null;
					}

					double multi = Convert.ToDouble(listParam[0]);
					// Example: value "1500" with dimension "-1$X,Y" gives 1500 × 10^-1 = 150, so
					// valueParameter becomes "150", dimensionParameters "X" and nameParameter "Y".
					// An exponent of 0 leaves the value as parsed.
					value = value * Math.Pow(10, multi);
					string[] array = listParam[1].Split(new char[] { ',' });
					result.valueParameter = value.ToString();
					result.dimensionParameters = array[0];
					// If the part after '$' holds no comma, array[1] throws
					// IndexOutOfRangeException, the catch logs it and the row is dropped.
					result.nameParameter = array[1];
					return result;

				}
				catch (SystemException error)
				{
					argument.metodAddItemListBox(error.Message + error.Source +
					                         error.StackTrace.ToString());
					return null;
				}


			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Leaving Handled false lets the right-button press keep routing to other handlers on the
		/// route; the mouse handlers below do the same for their events.
		/// </summary>
		private void GridCurrentValue_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			e.Handled = false;
		}


		private void GridCurrentValue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			e.Handled = false;
		}

		private void GridCurrentValue_LoadingRow(object sender, DataGridRowEventArgs e)
		{

		}

		private void GridCurrentValue_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			e.Handled = false;
		}

		private void GridCurrentValue_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			e.Handled = false;
		}



		private void GridCurrentEnergy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{

			e.Handled = false;
		}


		/// <summary>
		/// Creates a sheet set titled for max/min and stops if none comes back. The item source is
		/// cast back to List&lt;resultRead&gt;, the type every read path here assigns, and
		/// MeasurementUC.ExportToXLS writes it into the first sheet under the "maxMin" key.
		/// </summary>
		private void BtnExportExcel_OnClick(object sender, RoutedEventArgs e)
		{
			Excel.Sheets sheets = Event3ParamPage.CrerateExcelSheet("Максимумы минимумы");
			if (sheets == null) return;
			Excel.Worksheet s = sheets.Item[1] as Excel.Worksheet;
			List<resultRead> listResult = (List<resultRead>)GridMaxMinValue.Items.SourceCollection;

			MeasurementUC.ExportToXLS(GridMaxMinValue, s, listResult, "maxMin");

		}

		/// <summary>
		/// This handler opens popup1 only when the grid has rows, so an empty grid gets no popup
		/// from here.
		/// </summary>
		private void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (GridMaxMinValue.Items.Count > 0)
			{
				popup1.IsOpen = true;
			}
		}

		/// <summary>
		/// Same export as BtnExportExcel_OnClick: same sheet title, first worksheet and "maxMin"
		/// key.
		/// </summary>
		private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
		{
			Excel.Sheets s = Event3ParamPage.CrerateExcelSheet("Максимумы минимумы");
			if (s == null)
			{
				return;
			}
			Excel.Worksheet rng = s.Item[1] as Excel.Worksheet;
			List<resultRead> listResult = (List<resultRead>)GridMaxMinValue.Items.SourceCollection;

			MeasurementUC.ExportToXLS(GridMaxMinValue, rng, listResult, "maxMin");
		}

		private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
		{
			SeasonCalendarPage.copyDataGridToFile(GridMaxMinValue);
		}

		private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
		{
			// Uses the same "maxMin" key as the Excel exports.
			MeasurementUC.DataGridToXmlJournalEvent(GridMaxMinValue, "maxMin");
		}


		/// <summary>
		/// The file commands come in pairs. TXT, XML and XLS export every row through
		/// CopyToDataTableAllRecord, while the SelRow variants export only selected rows through
		/// CopyToDataTable.
		/// </summary>
		private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)

		{
			// Before any read CopyToDataTableAllRecord returns null, and the helper receives that
			// null.
			DateTimeManagmentPage.CopyDataTableToTxtFile(this.CopyToDataTableAllRecord(GridMaxMinValue));

		}

		private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTableAllRecord(GridMaxMinValue));

		}

		private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Exports all rows into the first sheet of a set created under its own title.
			Excel.Sheets s = Event3ParamPage.CrerateExcelSheet("CurrentEnergyValue");
			if (s == null)
			{
				return;
			}

			Excel.Worksheet d = s.Item[1] as Excel.Worksheet;
			DateTimeManagmentPage.ExportDateTableToXLS(this.CopyToDataTableAllRecord(GridMaxMinValue), d);
		}

		private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DateTimeManagmentPage.CopyDataTableToTxtFile(this.CopyToDataTable(GridMaxMinValue));

		}

		private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTable(GridMaxMinValue));

		}

		private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Selected rows only, into a sheet set titled MaxMinValue.
			Excel.Sheets s = Event3ParamPage.CrerateExcelSheet("MaxMinValue");
			if (s == null)
			{
				return;
			}
			Excel.Worksheet d = s.Item[1] as Excel.Worksheet;

			DateTimeManagmentPage.ExportDateTableToXLS(this.CopyToDataTable(GridMaxMinValue), d);
		}


		/// <summary>
		/// Rows of the selected items only, in the grid's six columns as in the all-records table.
		/// </summary>
		public DataTable CopyToDataTable(DataGrid x)
		{
			// The columns come from CreateDataTable for this grid. Values are written by index 0
			// to 5, so a grid with fewer than six columns would make the indexer throw.
			DataTable table = DateTimeManagmentPage.CreateDataTable(x);
			// SelectedIndex is -1 when nothing is selected, which returns a table with columns but
			// no rows.
			if (x.SelectedIndex >= 0)
			{
				for (int j = 0; j <= x.SelectedItems.Count - 1; j++)
				{
					// Each selected item is cast to resultRead, the only row type this file puts
					// into the grid.
					var readParam = (resultRead)x.SelectedItems[j];
					DataRow newRow = table.NewRow();
					// Here the name also passes through CheckingUnicodeString, unlike in
					// CopyToDataTableAllRecord; date and description are copied as is in both.
					newRow[0] = BasicClass.CheckingUnicodeString(readParam.nameParameter);
					newRow[1] = BasicClass.CheckingUnicodeString(readParam.valueParameter);
					newRow[2] = BasicClass.CheckingUnicodeString(readParam.dimensionParameters);
					newRow[3] = BasicClass.CheckingUnicodeString(readParam.typeParameter);
					newRow[4] = readParam.dateParameters;
					newRow[5] = readParam.descriptionParameter;
					table.Rows.Add(newRow);
				}
			}

			return table;
		}

		/// <summary>
		/// Copies every row of the grid's source into the same six columns, and returns null when
		/// no read has set ItemsSource.
		/// </summary>
		public DataTable CopyToDataTableAllRecord(DataGrid x)
		{
			// The table is created before the null check, so it is discarded when there is no
			// source.
			DataTable table = DateTimeManagmentPage.CreateDataTable(x);
			if (x.ItemsSource == null)
			{
				return null;
			}

			List<resultRead> allRecord = (List<resultRead>)x.ItemsSource;

			for (int i = 0; i < allRecord.Count; i++)
			{
				DataRow newRow = table.NewRow();
				// The name is copied unchanged, while value, dimension and type pass through
				// CheckingUnicodeString.
				newRow[0] = allRecord[i].nameParameter;
				newRow[1] = BasicClass.CheckingUnicodeString(allRecord[i].valueParameter);
				newRow[2] = BasicClass.CheckingUnicodeString(allRecord[i].dimensionParameters);
				newRow[3] = BasicClass.CheckingUnicodeString(allRecord[i].typeParameter);
				newRow[4] = allRecord[i].dateParameters;
				newRow[5] = allRecord[i].descriptionParameter;
				table.Rows.Add(newRow);
			}

			return table;
		}

		private void ReadMaxMinLoad_CanExecute_1(object sender, CanExecuteRoutedEventArgs e)
		{
			// The read command is always enabled; the busy check happens inside
			// ReadMaxMinLoad_Executed.
			e.CanExecute = true;
		}

		/// <summary>
		/// Command path of the interactive read. It works like the button path, but it restores the
		/// association through SetReconAssociated when that callback is set, chooses the command
		/// list by typeTelemetry, and disables no button.
		/// </summary>
		private void ReadMaxMinLoad_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (BasicClass.executionThread == 1)
			{
				MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
				return;
			}

			GridMaxMinValue.ItemsSource = null;
			argument.metosCircularProgressBar(0, 1);
			argument.metodClearListBox();

			// Without a reconnection callback, the read starts with no connection check at all.
			if (argument.SetReconAssociated != null)
			{
				// The callback runs on a separate task, but Result blocks the UI thread until it
				// returns. Any non-zero code aborts with a message before commands are sent.
				var result = new Task<int>(() => { return argument.SetReconAssociated(); });
				result.Start();
				if (result.Result != 0)
				{
					MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
					return;
				}
			}


			ClassTasks ct
				= new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
					argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, 
				    argument.numberOfAttempts,argument.nextReading);

			ct.CircularProgress = argument.metosCircularProgressBar;
			List<string> listUOC = new List<string>();

			// Mode 0 uses the same 100 commands as the button path, and mode 1 the same eight as
			// the cancellable automatic path.
			if (BasicClass.typeTelemetry == 0)
			{
				listUOC.Add("04,01.00.01.06.00.255,01");
				listUOC.Add("04,01.00.01.06.00.255,02");
				listUOC.Add("04,01.00.01.06.00.255,03");
				listUOC.Add("04,01.00.01.06.00.255,04");
				listUOC.Add("04,01.00.01.06.00.255,05");
				listUOC.Add("04,01.00.01.06.01.255,01");
				listUOC.Add("04,01.00.01.06.01.255,02");
				listUOC.Add("04,01.00.01.06.01.255,03");
				listUOC.Add("04,01.00.01.06.01.255,04");
				listUOC.Add("04,01.00.01.06.01.255,05");
				listUOC.Add("04,01.00.01.06.02.255,01");
				listUOC.Add("04,01.00.01.06.02.255,02");
				listUOC.Add("04,01.00.01.06.02.255,03");
				listUOC.Add("04,01.00.01.06.02.255,04");
				listUOC.Add("04,01.00.01.06.02.255,05");
				listUOC.Add("04,01.00.01.06.03.255,01");
				listUOC.Add("04,01.00.01.06.03.255,02");
				listUOC.Add("04,01.00.01.06.03.255,03");
				listUOC.Add("04,01.00.01.06.03.255,04");
				listUOC.Add("04,01.00.01.06.03.255,05");
				listUOC.Add("04,01.00.01.06.04.255,01");
				listUOC.Add("04,01.00.01.06.04.255,02");
				listUOC.Add("04,01.00.01.06.04.255,03");
				listUOC.Add("04,01.00.01.06.04.255,04");
				listUOC.Add("04,01.00.01.06.04.255,05");

				
				
				listUOC.Add("04,01.00.02.06.00.255,01");
				listUOC.Add("04,01.00.02.06.00.255,02");
				listUOC.Add("04,01.00.02.06.00.255,03");
				listUOC.Add("04,01.00.02.06.00.255,04");
				listUOC.Add("04,01.00.02.06.00.255,05");
				listUOC.Add("04,01.00.02.06.01.255,01");
				listUOC.Add("04,01.00.02.06.01.255,02");
				listUOC.Add("04,01.00.02.06.01.255,03");
				listUOC.Add("04,01.00.02.06.01.255,04");
				listUOC.Add("04,01.00.02.06.01.255,05");
				listUOC.Add("04,01.00.02.06.02.255,01");
				listUOC.Add("04,01.00.02.06.02.255,02");
				listUOC.Add("04,01.00.02.06.02.255,03");
				listUOC.Add("04,01.00.02.06.02.255,04");
				listUOC.Add("04,01.00.02.06.02.255,05");
				listUOC.Add("04,01.00.02.06.03.255,01");
				listUOC.Add("04,01.00.02.06.03.255,02");
				listUOC.Add("04,01.00.02.06.03.255,03");
				listUOC.Add("04,01.00.02.06.03.255,04");
				listUOC.Add("04,01.00.02.06.03.255,05");
				listUOC.Add("04,01.00.02.06.04.255,01");
				listUOC.Add("04,01.00.02.06.04.255,02");
				listUOC.Add("04,01.00.02.06.04.255,03");
				listUOC.Add("04,01.00.02.06.04.255,04");
				listUOC.Add("04,01.00.02.06.04.255,05");

				
				listUOC.Add("04,01.00.03.06.00.255,01");
				listUOC.Add("04,01.00.03.06.00.255,02");
				listUOC.Add("04,01.00.03.06.00.255,03");
				listUOC.Add("04,01.00.03.06.00.255,04");
				listUOC.Add("04,01.00.03.06.00.255,05");
				listUOC.Add("04,01.00.03.06.01.255,01");
				listUOC.Add("04,01.00.03.06.01.255,02");
				listUOC.Add("04,01.00.03.06.01.255,03");
				listUOC.Add("04,01.00.03.06.01.255,04");
				listUOC.Add("04,01.00.03.06.01.255,05");
				listUOC.Add("04,01.00.03.06.02.255,01");
				listUOC.Add("04,01.00.03.06.02.255,02");
				listUOC.Add("04,01.00.03.06.02.255,03");
				listUOC.Add("04,01.00.03.06.02.255,04");
				listUOC.Add("04,01.00.03.06.02.255,05");
				listUOC.Add("04,01.00.03.06.03.255,01");
				listUOC.Add("04,01.00.03.06.03.255,02");
				listUOC.Add("04,01.00.03.06.03.255,03");
				listUOC.Add("04,01.00.03.06.03.255,04");
				listUOC.Add("04,01.00.03.06.03.255,05");
				listUOC.Add("04,01.00.03.06.04.255,01");
				listUOC.Add("04,01.00.03.06.04.255,02");
				listUOC.Add("04,01.00.03.06.04.255,03");
				listUOC.Add("04,01.00.03.06.04.255,04");
				listUOC.Add("04,01.00.03.06.04.255,05");

				
				
				listUOC.Add("04,01.00.04.06.00.255,01");
				listUOC.Add("04,01.00.04.06.00.255,02");
				listUOC.Add("04,01.00.04.06.00.255,03");
				listUOC.Add("04,01.00.04.06.00.255,04");
				listUOC.Add("04,01.00.04.06.00.255,05");
				listUOC.Add("04,01.00.04.06.01.255,01");
				listUOC.Add("04,01.00.04.06.01.255,02");
				listUOC.Add("04,01.00.04.06.01.255,03");
				listUOC.Add("04,01.00.04.06.01.255,04");
				listUOC.Add("04,01.00.04.06.01.255,05");
				listUOC.Add("04,01.00.04.06.02.255,01");
				listUOC.Add("04,01.00.04.06.02.255,02");
				listUOC.Add("04,01.00.04.06.02.255,03");
				listUOC.Add("04,01.00.04.06.02.255,04");
				listUOC.Add("04,01.00.04.06.02.255,05");
				listUOC.Add("04,01.00.04.06.03.255,01");
				listUOC.Add("04,01.00.04.06.03.255,02");
				listUOC.Add("04,01.00.04.06.03.255,03");
				listUOC.Add("04,01.00.04.06.03.255,04");
				listUOC.Add("04,01.00.04.06.03.255,05");
				listUOC.Add("04,01.00.04.06.04.255,01");
				listUOC.Add("04,01.00.04.06.04.255,02");
				listUOC.Add("04,01.00.04.06.04.255,03");
				listUOC.Add("04,01.00.04.06.04.255,04");
				listUOC.Add("04,01.00.04.06.04.255,05");
			}
			if (BasicClass.typeTelemetry == 1)
			{
				listUOC.Add("04,01.00.01.06.00.255,02");
				listUOC.Add("04,01.00.01.06.00.255,03");
				listUOC.Add("04,01.00.01.06.00.255,04");
				listUOC.Add("04,01.00.01.06.00.255,05");
				listUOC.Add("04,01.00.03.06.00.255,02");
				listUOC.Add("04,01.00.03.06.00.255,03");
				listUOC.Add("04,01.00.03.06.00.255,04");
				listUOC.Add("04,01.00.03.06.00.255,05");
			}

			List<stCommand> listUOCG = new List<stCommand>();
			foreach (string s in listUOC)
			{
				stCommand test = stCommand.createStCommand(s);
				listUOCG.Add(test);
			}

			ct.maxRecord = listUOC.Count;
			// A fresh source for each read, so BtnStopRead_Click ends this read only.
			token = (cancelTokenSource = new CancellationTokenSource()).Token;
			var awaiter = ct.executeFlowCmmandAsync(listUOC, token).GetAwaiter();
			// Runs on the UI context once the read task completes, like the button path's
			// continuation.
			awaiter.OnCompleted(() =>
			{
				List<resultRead> listresult = new List<resultRead>();
				var answerResult = awaiter.GetResult();
				List<string> listObisObject = new List<string>();
				try
				{
					foreach (var res in answerResult)
					{
						if (res.WtriteCommand.describCommand != null)
						{
							var argum = res.WtriteCommand.describCommand.Split(new char[] { ',' });
							if (argum.Length >= 3)
							{
								string value = argum[1];
								if (!listObisObject.Contains(value))
								{
									listObisObject.Add(value);
								}
							}
						}
					}
					foreach (var res in listObisObject)
					{
						var lAnswer = listResultObisCod(answerResult, res);
						// The group size must match the mode: five replies in mode 0, four in mode
						// 1. With any other typeTelemetry neither test passes, so the grid gets no
						// rows.
						if (lAnswer.Count == 5 && BasicClass.typeTelemetry == 0)
						{
							var ans = analysAnswer(lAnswer, argument);
							if (ans!=null)
							{
								listresult.Add(ans);
							}
						}
						if (lAnswer.Count == 4 && BasicClass.typeTelemetry == 1)
						{
							var ans = analysAnswer(lAnswer, argument);
							if (ans != null)
							{
								listresult.Add(ans);
							}
						}

					}
				}
				catch (SystemException error)
				{
					if (argument.metodAddItemListBox != null)
						argument.metodAddItemListBox(error.Message + error.Source +
						                         error.StackTrace.ToString() + "  BtnMaxMinValue_OnClick");
				}

				// There is no button to re-enable on this path; grid and file output follow the
				// same steps as the button path.
				GridMaxMinValue.ItemsSource = listresult;
				ReportParametersUC.Grid_To_File(GridMaxMinValue, "Максимумы мощности",
					MeasurementUC.CopyToDataTableAllRecordMaxMinPower);
				argument.metosCircularProgressBar(0, 1);
			});



		}


		/// <summary>
		/// Confirms, then cancels the running read's token source; the next read takes a fresh one.
		/// </summary>
		private void BtnStopRead_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			string messageBoxText = "Внимание остановить чтение?";
			string caption = "Внимание данные не будут выведены!!!";
			MessageBoxButton button = MessageBoxButton.YesNo;
			MessageBoxImage icon = MessageBoxImage.Warning;
			var result = MessageBox.Show(messageBoxText, caption, button, icon);
			if (result == MessageBoxResult.Yes)
			{
				// Cancel only signals the token held by the running read. The rows that appear
				// afterwards depend on what executeFlowCmmandAsync returns to the continuation.
				// The progress bar is reset at once without waiting for the read to end.
				cancelTokenSource.Cancel();
				argument.metosCircularProgressBar(0, 1);
			}
		}

		/// <summary>
		/// Same confirmation, cancel and progress reset as BtnStopRead_Click.
		/// </summary>
		private void BtnStopRead_Click_1(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			string messageBoxText = "Внимание остановить чтение?";
			string caption = "Внимание данные не будут выведены!!!";
			MessageBoxButton button = MessageBoxButton.YesNo;
			MessageBoxImage icon = MessageBoxImage.Warning;
			var result = MessageBox.Show(messageBoxText, caption, button, icon);
			if (result == MessageBoxResult.Yes)
			{
				cancelTokenSource.Cancel();
				argument.metosCircularProgressBar(0, 1);
			}
		}

		private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Uses the "MaxPower" key, as MaxPowerValue_Automatic passes to FabricaDataGrid, with
			// the grid and two null arguments.
			ArgumentPDF arg = ArgumentPDF.createArgumentPDF("MaxPower", GridMaxMinValue,null,null);
			DateTimeManagmentPage.CreatePdfFile(arg);
		}
	}
}
