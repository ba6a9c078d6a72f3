/*
 * Reads a set of current values from a device over the link held in `argument`, decodes them,
 * binds them to a grid, and can draw power and vector diagrams and write a PDF report. Each read
 * first restores the association when a callback is set. It then sends two probe commands
 * synchronously and uses their decoded answers to choose one of two command sets. It runs that set
 * asynchronously under a fresh cancellation token and finishes in a continuation, which sorts
 * answers by the leading field of their command strings. readCurrentValue takes its command sets
 * from CurrentValueCommand. readCurrentValue01 builds them inline, reverses the probe mapping,
 * applies an extra error pass, and also chooses diagrams by BasicClass.TypeCounter and Sign0019.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using TPLLibrary;

namespace alsaVia
{
	public partial class CurrentValueUC : UserControl
	{
		/// <summary>
		/// Returns as soon as the main read has been started; the grid, diagrams and report are
		/// produced later by the OnCompleted delegate, and the method returns without reading
		/// anything when the association restore reports failure.
		/// </summary>
		private void readCurrentValue()
		{
			// Both canvases and the grid are emptied before anything is sent, so a read that stops
			// early (failed association, empty result) leaves a blank view instead of the previous
			// read's values.
			canVoltage.Children.Clear();
			canProfil.Children.Clear();
			argument.metosCircularProgressBar(0, 1);
			GridCurrentValue.ItemsSource = null;
			argument.metodClearListBox();
			// Filled only when an answer to "01,00.00.96.01.00.255,02" is decoded in the
			// continuation; otherwise createPdfFile receives this empty string.
			string workNumber = string.Empty;
			BasicClass.lastByteTypeFrame.ToString();
			BasicClass.lastByteTypeFrame.ToString();
			// The delegate runs on a new task, but reading task.Result blocks until it finishes,
			// so the association is restored before any command is sent; any nonzero return shows
			// the warning box and abandons the whole read.
			if (argument.SetReconAssociated != null)
			{
				Task<int> task = new Task<int>(() => argument.SetReconAssociated());
				task.Start();
				if (task.Result != 0)
				{
					MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
					return;
				}
			}
			// One ClassTasks instance serves both the synchronous probe and the asynchronous main
			// read, so the reconnect, connection-test and progress hooks assigned just below apply
			// to both.
			ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
			classTasks.ReconnectProfil = argument.ReconnectProfil;
			classTasks.TestConnectionProfil = argument.TestConnectProfil;
			classTasks.CircularProgress = argument.metosCircularProgressBar;
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			// The two probe commands whose decoded answers choose the command set; maxRecord is 4
			// during the probe and is reset to the main list's length before the main read.
			list2.Add("03,01.00.12.07.00.255,02");
			list2.Add("03,01.00.52.07.00.255,02");
			classTasks.maxRecord = 4;
			List<resultRead> list3 = new List<resultRead>();
			int typeCounter = 0;
			// executeFlowCmmand runs synchronously, so the probe answers are ready before the
			// command set is chosen. Answers whose command string splits into fewer than three
			// comma-separated fields are skipped, which can leave list3 with fewer than two
			// entries.
			foreach (AnswerResult item in classTasks.executeFlowCmmand(list2))
			{
				resultRead resultRead = new resultRead();
				resultRead.dateParameters = DateTime.Now.ToString();
				string[] array = item.WtriteCommand.describCommand.Split(',');
				if (array.Length >= 3)
				{
					int id = Convert.ToInt32(array[0]);
					decoderClassidG3 decoderClassidG = new decoderClassidG3();
					decoderClassidG.createAllDictionary();
					resultRead.nameParameter = decoderClassidG.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
					resultRead.descriptionParameter = item.WtriteCommand.describCommand;
					dgDecoderMetod metodDecoder = decoderClassidG.MetodDecoder(item.WtriteCommand.describCommand, 1);
					// The raw answer bytes are turned into a string by massivByteToString and then
					// into display text by the decoder delegate chosen for the command string; the
					// probe test that follows searches this decoded text.
					resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(item.ReadAnswer));
					list3.Add(resultRead);
				}
			}
			bool flag = true;
			// Needs two decoded probe answers. With fewer, flag stays true, which gives 0. Here the first
			// probe failing while the second succeeds gives typeCounter 0; the first succeeding
			// while the second fails gives 1; both succeeding or both failing keep flag true,
			// which also gives 0.
			if (list3.Count >= 2 && list3[0].valueParameter.Contains("код ошибки") && !list3[1].valueParameter.Contains("код ошибки"))
			{
				flag = true;
			}
			if (list3.Count >= 2 && !list3[0].valueParameter.Contains("код ошибки") && list3[1].valueParameter.Contains("код ошибки"))
			{
				flag = false;
			}
			if (!flag)
			{
				typeCounter = 1;
			}
			else
			{
				typeCounter = 0;
			}
			// typeCounter selects the command list here. The continuation also captures it to
			// choose between the ordinary diagram methods and the 1Phaze ones.
			if (typeCounter == 0)
			{
				list = CurrentValueCommand.ListCommandTelemetry0();
			}
			if (typeCounter == 1)
			{
				list = CurrentValueCommand.ListCommandTelemetryK1();
			}
			BasicClass.lastByteTypeFrame.ToString();
			List<stCommand> list4 = new List<stCommand>();
			foreach (string item2 in list)
			{
				stCommand item3 = stCommand.createStCommand(item2, 1);
				list4.Add(item3);
			}
			BasicClass.lastByteTypeFrame.ToString();
			// Resets maxRecord from the probe's 4 to the number of commands in the chosen list
			// before the main read starts.
			classTasks.maxRecord = list.Count;
			// A new CancellationTokenSource is created for each read and replaces the one held in
			// the fields, so cancelling through them affects only the read started here.
			token = (cancelTokenSource = new System.Threading.CancellationTokenSource()).Token;
			// Uses GetAwaiter and OnCompleted instead of await. TaskAwaiter resumes on the
			// captured synchronization context, so when this runs on the WPF UI thread the
			// delegate can set tbxInform and GridCurrentValue directly.
			TaskAwaiter<List<AnswerResult>> awaiter = classTasks.executeFlowCmmandAsync(list, token).GetAwaiter();
			// Set as soon as the asynchronous read starts, before any of its answers are
			// available.
			MainWindow.endAsyncTask = 1;
			awaiter.OnCompleted(delegate
			{
				try
				{
					List<resultRead> list5 = new List<resultRead>();
					// GetResult rethrows the task's failure. A cancelled read throws
					// OperationCanceledException, which derives from SystemException, so it is
					// caught and logged below like any other failure.
					List<AnswerResult> result = awaiter.GetResult();
					// With no answers, only the progress reset runs: the grid stays unbound and no
					// diagrams or report are produced.
					if (result.Count == 0)
					{
						argument.metosCircularProgressBar(0, 1);
					}
					else
					{
						// Gets the answers for the commands that start with "01,". Only two of
						// those strings are recognised below: one sets the information text and
						// workNumber, the other becomes an extra grid row.
						List<AnswerResult> list6 = ListResultForIdClass(result, 1);
						List<resultRead> list7 = new List<resultRead>();
						List<resultRead> list8 = new List<resultRead>();
						if (list6.Count > 0)
						{
							foreach (AnswerResult item4 in list6)
							{
								// Decoded with decoderClassid1, then passed through
								// DriverResults.riverResults; the first value returned is shown in
								// tbxInform and kept as workNumber for the PDF.
								if (item4.WtriteCommand.describCommand == "01,00.00.96.01.00.255,02")
								{
									decoderClassid1 decoderClassid = new decoderClassid1(argument.metodAddItemListBox);
									decoderClassid.createAllDictionary();
									resultRead resultRead2 = new resultRead();
									resultRead2.nameParameter = decoderClassid.metodNameParametersToMetod(item4.WtriteCommand.describCommand, 1);
									dgDecoderMetod metodDecoder = decoderClassid.MetodDecoder(item4.WtriteCommand.describCommand, 1);
									resultRead2.valueParameter = metodDecoder(BasicClass.massivByteToString(item4.ReadAnswer));
									resultRead2.descriptionParameter = list6[0].WtriteCommand.describCommand;
									List<resultRead> list9 = new List<resultRead>();
									list9.Add(resultRead2);
									List<resultRead> list10 = DriverResults.createDriverResults().riverResults(list9);
									tbxInform.Text = list10[0].valueParameter;
									workNumber = list10[0].valueParameter;
								}
								// The decoded row goes through riverResults into list8, which is
								// appended after the filtered rows, so this value skips that
								// filter and appears last in the grid.
								if (item4.WtriteCommand.describCommand == "01,00.00.43.01.02.255,02")
								{
									decoderClassid1 decoderClassid2 = new decoderClassid1(argument.metodAddItemListBox);
									decoderClassid2.createAllDictionary();
									resultRead resultRead3 = new resultRead();
									resultRead3.nameParameter = decoderClassid2.metodNameParametersToMetod(item4.WtriteCommand.describCommand, 1);
									dgDecoderMetod metodDecoder2 = decoderClassid2.MetodDecoder(item4.WtriteCommand.describCommand, 1);
									resultRead3.valueParameter = metodDecoder2(BasicClass.massivByteToString(item4.ReadAnswer));
									resultRead3.descriptionParameter = list6[0].WtriteCommand.describCommand;
									list7.Add(resultRead3);
									list8 = DriverResults.createDriverResults().riverResults(list7);
								}
							}
						}
						// Each answer for a "03," command gets its own decoderClassidG3 with
						// freshly built dictionaries; strings with fewer than three
						// comma-separated fields produce no row.
						List<AnswerResult> list11 = ListResultForIdClass(result, 3);
						foreach (AnswerResult item5 in list11)
						{
							resultRead resultRead4 = new resultRead();
							resultRead4.dateParameters = DateTime.Now.ToString();
							string[] array2 = item5.WtriteCommand.describCommand.Split(',');
							if (array2.Length >= 3)
							{
								int id2 = Convert.ToInt32(array2[0]);
								decoderClassidG3 decoderClassidG2 = new decoderClassidG3();
								decoderClassidG2.createAllDictionary();
								resultRead4.nameParameter = decoderClassidG2.metodNameParametersToMetod(item5.WtriteCommand.describCommand, 1);
								if (item5.WtriteCommand.describCommand == "03,01.00.91.07.00.255,03")
								{
									decoderClassidG2.checking("03,01.00.91.07.00.255,03");
								}
								resultRead4.descriptionParameter = item5.WtriteCommand.describCommand;
								dgDecoderMetod metodDecoder3 = decoderClassidG2.MetodDecoder(item5.WtriteCommand.describCommand, 1);
								resultRead4.valueParameter = metodDecoder3(BasicClass.massivByteToString(item5.ReadAnswer));
								// A row is kept only when BasicClass.UniqueReadResult returns 0
								// for it against the rows already collected.
								if (BasicClass.UniqueReadResult(list5, resultRead4) == 0)
								{
									list5.Add(resultRead4);
								}
							}
						}
						// The collected rows pass through riverResults and then this class's
						// filter method; the rows in list8 are added afterwards and pass through
						// neither.
						List<resultRead> list12 = FiltrSmirnov(DriverResults.createDriverResults().riverResults(list5));
						foreach (resultRead item6 in list8)
						{
							list12.Add(item6);
						}
						GridCurrentValue.ItemsSource = list12;
						// Grid_To_File is called right after binding, so it receives the grid with
						// the rows of this read.
						ReportParametersUC.Grid_To_File(GridCurrentValue, "Текущие значения", MeasurementUC.CopyToDataTableAllRecordCarValue, string.Empty);
						// Diagrams are drawn only when drawingDiagramm is 1. The probe's
						// typeCounter picks the ordinary or the 1Phaze pair; a value outside 0 and
						// 1 would draw nothing.
						if (typeCounter == 0 && drawingDiagramm == 1)
						{
							DrawingPowerDiagramm();
							DrawingVectorDiagramm();
						}
						if (typeCounter == 1 && drawingDiagramm == 1)
						{
							DrawingPowerDiagramm1Phaze();
							DrawingVectorDiagramm1Phaze();
						}
						// The PDF is written only when report parameters exist and creaetRepot is
						// true. It comes after drawing because the two canvases filled above are
						// passed to it.
						ParametersReport parametersReport = ReportParametersUC.ResultReadParameters("Текущие значения");
						if (parametersReport != null && parametersReport.creaetRepot == true)
						{
							createPdfFile(canProfil, canVoltage, parametersReport.puthReport, workNumber);
						}
						argument.metosCircularProgressBar(0, 1);
					}
				}
				catch (SystemException ex)
				{
					// Logs message, source, stack trace and type name in one string. When
					// metodAddItemListBox is null, the exception is swallowed without any message,
					// and the progress reset above is skipped.
					if (argument.metodAddItemListBox != null)
					{
						argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name);
					}
				}
			});
		}

		/// <summary>
		/// Follows the same steps as readCurrentValue. It builds its command lists inline, maps the
		/// probe result the other way, adds commands that depend on IdentificatorPartWPO, runs
		/// AnalusysAnswerError over the rows, and chooses diagrams by BasicClass.TypeCounter and
		/// Sign0019 as well.
		/// </summary>
		private void readCurrentValue01()
		{
			canVoltage.Children.Clear();
			canProfil.Children.Clear();
			argument.metosCircularProgressBar(0, 1);
			GridCurrentValue.ItemsSource = null;
			argument.metodClearListBox();
			string workNumber = string.Empty;
			BasicClass.lastByteTypeFrame.ToString();
			BasicClass.lastByteTypeFrame.ToString();
			if (argument.SetReconAssociated != null)
			{
				Task<int> task = new Task<int>(() => argument.SetReconAssociated());
				task.Start();
				if (task.Result != 0)
				{
					// Same early exit as in readCurrentValue: a nonzero association result stops
					// the read before any probe command is sent.
					MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
					return;
				}
			}
			ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
			classTasks.ReconnectProfil = argument.ReconnectProfil;
			classTasks.TestConnectionProfil = argument.TestConnectProfil;
			classTasks.CircularProgress = argument.metosCircularProgressBar;
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			list2.Add("03,01.00.12.07.00.255,02");
			list2.Add("03,01.00.52.07.00.255,02");
			classTasks.maxRecord = 4;
			List<resultRead> list3 = new List<resultRead>();
			int typeCounter = 0;
			// The probe answers are decoded exactly as in readCurrentValue; only the mapping from
			// the decoded texts to typeCounter differs.
			foreach (AnswerResult item in classTasks.executeFlowCmmand(list2))
			{
				resultRead resultRead = new resultRead();
				resultRead.dateParameters = DateTime.Now.ToString();
				string[] array = item.WtriteCommand.describCommand.Split(',');
				if (array.Length >= 3)
				{
					int id = Convert.ToInt32(array[0]);
					decoderClassidG3 decoderClassidG = new decoderClassidG3();
					decoderClassidG.createAllDictionary();
					resultRead.nameParameter = decoderClassidG.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
					resultRead.descriptionParameter = item.WtriteCommand.describCommand;
					dgDecoderMetod metodDecoder = decoderClassidG.MetodDecoder(item.WtriteCommand.describCommand, 1);
					resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(item.ReadAnswer));
					list3.Add(resultRead);
				}
			}
			bool flag = true;
			// The mapping is the reverse of readCurrentValue. Here the first probe failing while
			// the second succeeds gives flag false and typeCounter 0, the three-phase list. The
			// first succeeding while the second fails, both succeeding, or both failing all leave
			// flag true and give typeCounter 1. Fewer than two probe answers also leave flag
			// true.
			if (list3.Count >= 2 && list3[0].valueParameter.Contains("код ошибки") && !list3[1].valueParameter.Contains("код ошибки"))
			{
				flag = false;
			}
			if (list3.Count >= 2 && !list3[0].valueParameter.Contains("код ошибки") && list3[1].valueParameter.Contains("код ошибки"))
			{
				flag = true;
			}
			if (flag)
			{
				typeCounter = 1;
			}
			else
			{
				typeCounter = 0;
			}
			if (typeCounter == 0)
			{
				// The typeCounter 0 list starts with the "01," command that fills tbxInform and
				// ends with the "01," command handled separately. Between them, each "03," object
				// is listed twice, first with ",03" and then with ",02". Some objects, such as
				// 81.07.10, 81.07.21 and 124 to 126, are listed again further down.
				list.Add("01,00.00.96.01.00.255,02");
				list.Add("03,01.00.31.07.00.255,03");
				list.Add("03,01.00.31.07.00.255,02");
				list.Add("03,01.00.51.07.00.255,03");
				list.Add("03,01.00.51.07.00.255,02");
				list.Add("03,01.00.71.07.00.255,03");
				list.Add("03,01.00.71.07.00.255,02");
				list.Add("03,01.00.32.07.00.255,03");
				list.Add("03,01.00.32.07.00.255,02");
				list.Add("03,01.00.52.07.00.255,03");
				list.Add("03,01.00.52.07.00.255,02");
				list.Add("03,01.00.72.07.00.255,03");
				list.Add("03,01.00.72.07.00.255,02");
				list.Add("03,01.00.33.07.00.255,03");
				list.Add("03,01.00.33.07.00.255,02");
				list.Add("03,01.00.53.07.00.255,03");
				list.Add("03,01.00.53.07.00.255,02");
				list.Add("03,01.00.73.07.00.255,03");
				list.Add("03,01.00.73.07.00.255,02");
				list.Add("03,01.00.13.07.00.255,03");
				list.Add("03,01.00.13.07.00.255,02");
				list.Add("03,01.00.14.07.00.255,03");
				list.Add("03,01.00.14.07.00.255,02");
				list.Add("03,01.00.09.07.00.255,03");
				list.Add("03,01.00.09.07.00.255,02");
				list.Add("03,01.00.29.07.00.255,03");
				list.Add("03,01.00.29.07.00.255,02");
				list.Add("03,01.00.49.07.00.255,03");
				list.Add("03,01.00.49.07.00.255,02");
				list.Add("03,01.00.69.07.00.255,03");
				list.Add("03,01.00.69.07.00.255,02");
				list.Add("03,01.00.01.07.00.255,03");
				list.Add("03,01.00.01.07.00.255,02");
				list.Add("03,01.00.21.07.00.255,03");
				list.Add("03,01.00.21.07.00.255,02");
				list.Add("03,01.00.41.07.00.255,03");
				list.Add("03,01.00.41.07.00.255,02");
				list.Add("03,01.00.61.07.00.255,03");
				list.Add("03,01.00.61.07.00.255,02");
				list.Add("03,01.00.03.07.00.255,03");
				list.Add("03,01.00.03.07.00.255,02");
				list.Add("03,01.00.23.07.00.255,03");
				list.Add("03,01.00.23.07.00.255,02");
				list.Add("03,01.00.43.07.00.255,03");
				list.Add("03,01.00.43.07.00.255,02");
				list.Add("03,01.00.63.07.00.255,03");
				list.Add("03,01.00.63.07.00.255,02");
				list.Add("03,01.00.131.07.00.255,03");
				list.Add("03,01.00.131.07.00.255,02");
				list.Add("03,01.00.12.07.01.255,03");
				list.Add("03,01.00.12.07.01.255,02");
				list.Add("03,01.00.12.07.02.255,03");
				list.Add("03,01.00.12.07.02.255,02");
				list.Add("03,01.00.12.07.03.255,03");
				list.Add("03,01.00.12.07.03.255,02");
				list.Add("03,01.00.81.07.10.255,03");
				list.Add("03,01.00.81.07.10.255,02");
				list.Add("03,01.00.81.07.21.255,03");
				list.Add("03,01.00.81.07.21.255,02");
				list.Add("03,01.00.81.07.02.255,03");
				list.Add("03,01.00.81.07.02.255,02");
				// These four commands are added only when IdentificatorPartWPO is at least 15.
				// With 14 they are left out; with 15 the list, and so maxRecord, grows by 4.
				if (BasicClass.IdentificatorPartWPO >= 15)
				{
					list.Add("03,01.00.81.07.01.255,03");
					list.Add("03,01.00.81.07.01.255,02");
					list.Add("03,01.00.81.07.12.255,03");
					list.Add("03,01.00.81.07.12.255,02");
				}
				list.Add("03,01.00.91.07.131.255,03");
				list.Add("03,01.00.91.07.131.255,02");
				list.Add("03,01.00.91.07.132.255,03");
				list.Add("03,01.00.91.07.132.255,02");
				list.Add("03,00.00.96.09.00.255,03");
				list.Add("03,00.00.96.09.00.255,02");
				list.Add("03,01.00.124.07.00.255,03");
				list.Add("03,01.00.124.07.00.255,02");
				list.Add("03,01.00.125.07.00.255,03");
				list.Add("03,01.00.125.07.00.255,02");
				list.Add("03,01.00.126.07.00.255,03");
				list.Add("03,01.00.126.07.00.255,02");
				list.Add("03,01.00.81.07.10.255,03");
				list.Add("03,01.00.81.07.10.255,02");
				list.Add("03,01.00.81.07.21.255,03");
				list.Add("03,01.00.81.07.21.255,02");
				list.Add("03,01.00.81.07.04.255,03");
				list.Add("03,01.00.81.07.04.255,02");
				list.Add("03,01.00.81.07.15.255,03");
				list.Add("03,01.00.81.07.15.255,02");
				list.Add("03,01.00.81.07.26.255,03");
				list.Add("03,01.00.81.07.26.255,02");
				list.Add("03,01.00.128.07.00.255,03");
				list.Add("03,01.00.128.07.00.255,02");
				list.Add("03,01.00.129.07.00.255,03");
				list.Add("03,01.00.129.07.00.255,02");
				list.Add("03,01.00.130.07.00.255,03");
				list.Add("03,01.00.130.07.00.255,02");
				list.Add("03,01.00.15.16.00.255,03");
				list.Add("03,01.00.15.16.00.255,02");
				list.Add("03,01.00.15.16.01.255,03");
				list.Add("03,01.00.15.16.01.255,02");
				list.Add("03,01.00.124.07.00.255,03");
				list.Add("03,01.00.124.07.00.255,02");
				list.Add("03,01.00.125.07.00.255,03");
				list.Add("03,01.00.125.07.00.255,02");
				list.Add("03,01.00.126.07.00.255,03");
				list.Add("03,01.00.126.07.00.255,02");
				list.Add("01,00.00.43.01.02.255,02");
			}
			if (typeCounter == 1)
			{
				// The typeCounter 1 list has 14 ",03"/",02" pairs plus the closing "01," command,
				// 29 commands in all. It has no "01,00.00.96.01.00.255,02" command, so workNumber
				// stays empty and tbxInform is not set by this read.
				list.Add("03,01.00.11.07.00.255,03");
				list.Add("03,01.00.11.07.00.255,02");
				list.Add("03,01.00.91.07.00.255,03");
				list.Add("03,01.00.91.07.00.255,02");
				list.Add("03,01.00.12.07.00.255,03");
				list.Add("03,01.00.12.07.00.255,02");
				list.Add("03,01.00.13.07.00.255,03");
				list.Add("03,01.00.13.07.00.255,02");
				list.Add("03,01.00.14.07.00.255,03");
				list.Add("03,01.00.14.07.00.255,02");
				list.Add("03,01.00.09.07.00.255,03");
				list.Add("03,01.00.09.07.00.255,02");
				list.Add("03,01.00.01.07.00.255,03");
				list.Add("03,01.00.01.07.00.255,02");
				list.Add("03,01.00.03.07.00.255,03");
				list.Add("03,01.00.03.07.00.255,02");
				list.Add("03,01.00.131.07.00.255,03");
				list.Add("03,01.00.131.07.00.255,02");
				list.Add("03,01.00.01.08.00.255,03");
				list.Add("03,01.00.01.08.00.255,02");
				list.Add("03,01.00.02.08.00.255,03");
				list.Add("03,01.00.02.08.00.255,02");
				list.Add("03,01.00.03.08.00.255,03");
				list.Add("03,01.00.03.08.00.255,02");
				list.Add("03,01.00.04.08.00.255,03");
				list.Add("03,01.00.04.08.00.255,02");
				list.Add("03,00.00.96.09.00.255,03");
				list.Add("03,00.00.96.09.00.255,02");
				list.Add("01,00.00.43.01.02.255,02");
			}
			BasicClass.lastByteTypeFrame.ToString();
			List<stCommand> list4 = new List<stCommand>();
			foreach (string item2 in list)
			{
				stCommand item3 = stCommand.createStCommand(item2, 1);
				list4.Add(item3);
			}
			BasicClass.lastByteTypeFrame.ToString();
			// maxRecord equals the length of the chosen list, including any commands listed more
			// than once.
			classTasks.maxRecord = list.Count;
			token = (cancelTokenSource = new System.Threading.CancellationTokenSource()).Token;
			TaskAwaiter<List<AnswerResult>> awaiter = classTasks.executeFlowCmmandAsync(list, token).GetAwaiter();
			MainWindow.endAsyncTask = 1;
			awaiter.OnCompleted(delegate
			{
				try
				{
					List<resultRead> list5 = new List<resultRead>();
					// As in readCurrentValue, GetResult rethrows any failure of the asynchronous
					// read, including cancellation, into the catch below.
					List<AnswerResult> result = awaiter.GetResult();
					if (result.Count == 0)
					{
						argument.metosCircularProgressBar(0, 1);
					}
					else
					{
						List<AnswerResult> list6 = ListResultForIdClass(result, 1);
						List<resultRead> list7 = new List<resultRead>();
						List<resultRead> list8 = new List<resultRead>();
						if (list6.Count > 0)
						{
							foreach (AnswerResult item4 in list6)
							{
								// Handled as in readCurrentValue: the decoded value goes to
								// tbxInform and becomes workNumber for the PDF name argument.
								if (item4.WtriteCommand.describCommand == "01,00.00.96.01.00.255,02")
								{
									decoderClassid1 decoderClassid = new decoderClassid1(argument.metodAddItemListBox);
									decoderClassid.createAllDictionary();
									resultRead resultRead2 = new resultRead();
									resultRead2.nameParameter = decoderClassid.metodNameParametersToMetod(item4.WtriteCommand.describCommand, 1);
									dgDecoderMetod metodDecoder = decoderClassid.MetodDecoder(item4.WtriteCommand.describCommand, 1);
									resultRead2.valueParameter = metodDecoder(BasicClass.massivByteToString(item4.ReadAnswer));
									resultRead2.descriptionParameter = list6[0].WtriteCommand.describCommand;
									List<resultRead> list9 = new List<resultRead>();
									list9.Add(resultRead2);
									List<resultRead> list10 = DriverResults.createDriverResults().riverResults(list9);
									tbxInform.Text = list10[0].valueParameter;
									workNumber = list10[0].valueParameter;
								}
								if (item4.WtriteCommand.describCommand == "01,00.00.43.01.02.255,02")
								{
									decoderClassid1 decoderClassid2 = new decoderClassid1(argument.metodAddItemListBox);
									decoderClassid2.createAllDictionary();
									resultRead resultRead3 = new resultRead();
									resultRead3.nameParameter = decoderClassid2.metodNameParametersToMetod(item4.WtriteCommand.describCommand, 1);
									dgDecoderMetod metodDecoder2 = decoderClassid2.MetodDecoder(item4.WtriteCommand.describCommand, 1);
									resultRead3.valueParameter = metodDecoder2(BasicClass.massivByteToString(item4.ReadAnswer));
									resultRead3.descriptionParameter = list6[0].WtriteCommand.describCommand;
									list7.Add(resultRead3);
									list8 = DriverResults.createDriverResults().riverResults(list7);
								}
							}
						}
						List<AnswerResult> list11 = ListResultForIdClass(result, 3);
						// Because some objects appear twice in the inline lists, a repeated
						// command gives a second answer here; it is added only if UniqueReadResult
						// returns 0 for it.
						foreach (AnswerResult item5 in list11)
						{
							resultRead resultRead4 = new resultRead();
							resultRead4.dateParameters = DateTime.Now.ToString();
							string[] array = item5.WtriteCommand.describCommand.Split(',');
							if (array.Length >= 3)
							{
								int id = Convert.ToInt32(array[0]);
								decoderClassidG3 decoderClassidG = new decoderClassidG3();
								decoderClassidG.createAllDictionary();
								resultRead4.nameParameter = decoderClassidG.metodNameParametersToMetod(item5.WtriteCommand.describCommand, 1);
								// The checking call is made only for this one command string,
								// before its decode delegate is fetched.
								if (item5.WtriteCommand.describCommand == "03,01.00.91.07.00.255,03")
								{
									decoderClassidG.checking("03,01.00.91.07.00.255,03");
								}
								resultRead4.descriptionParameter = item5.WtriteCommand.describCommand;
								dgDecoderMetod metodDecoder3 = decoderClassidG.MetodDecoder(item5.WtriteCommand.describCommand, 1);
								string value = BasicClass.massivByteToString(item5.ReadAnswer);
								resultRead4.valueParameter = metodDecoder3(value);
								if (BasicClass.UniqueReadResult(list5, resultRead4) == 0)
								{
									list5.Add(resultRead4);
								}
							}
						}
						List<resultRead> list12 = FiltrSmirnov(DriverResults.createDriverResults().riverResults(list5));
						foreach (resultRead item6 in list8)
						{
							list12.Add(item6);
						}
						// AnalusysAnswerError runs after the "01," rows are appended, so unlike
						// the rest of the processing it covers every row that reaches the grid.
						list12 = BasicClass.AnalusysAnswerError(list12);
						GridCurrentValue.ItemsSource = list12;
						ReportParametersUC.Grid_To_File(GridCurrentValue, "Текущие значения", MeasurementUC.CopyToDataTableAllRecordCarValue, string.Empty);
						// With BasicClass.TypeCounter 0, diagrams are chosen exactly as in
						// readCurrentValue; with 1, only the three-phase vector diagram can
						// change; with any other value no diagram is drawn.
						if (BasicClass.TypeCounter == 0)
						{
							if (typeCounter == 0 && drawingDiagramm == 1)
							{
								DrawingPowerDiagramm();
								DrawingVectorDiagramm();
							}
							if (typeCounter == 1 && drawingDiagramm == 1)
							{
								DrawingPowerDiagramm1Phaze();
								DrawingVectorDiagramm1Phaze();
							}
						}
						if (BasicClass.TypeCounter == 1)
						{
							if (typeCounter == 0 && drawingDiagramm == 1)
							{
								DrawingPowerDiagramm();
								// When Sign0019 is 1, DrawingVectorDiagrammSegment replaces the
								// ordinary vector diagram; the power diagram is drawn either way.
								if (BasicClass.Sign0019 == 1)
								{
									DrawingVectorDiagrammSegment();
								}
								else
								{
									DrawingVectorDiagramm();
								}
							}
							if (typeCounter == 1 && drawingDiagramm == 1)
							{
								DrawingPowerDiagramm1Phaze();
								DrawingVectorDiagramm1Phaze();
							}
						}
						// Checked after the diagrams so that createPdfFile receives canvases
						// already drawn for this read; workNumber is empty when the typeCounter 1
						// list was used.
						ParametersReport parametersReport = ReportParametersUC.ResultReadParameters("Текущие значения");
						if (parametersReport != null && parametersReport.creaetRepot == true)
						{
							createPdfFile(canProfil, canVoltage, parametersReport.puthReport, workNumber);
						}
						argument.metosCircularProgressBar(0, 1);
					}
				}
				catch (SystemException ex)
				{
					// Same logging as in readCurrentValue; without a log callback, the failure is
					// dropped silently and the progress reset is skipped.
					if (argument.metodAddItemListBox != null)
					{
						argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name);
					}
				}
			});
		}
	}
}
