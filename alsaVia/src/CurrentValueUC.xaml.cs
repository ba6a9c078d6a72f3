/*
 * A WPF user control that reads a set of values from a connected device, shows them in a grid, and
 * can optionally draw diagrams and write a PDF report. A click checks the shared executionThread
 * flag, clears the two canvases and passes control to readCurrentValue. That method checks the
 * link, retrying once, builds a command list for the device type held in BasicClass, and starts
 * ClassTasks.executeFlowCmmandAsync. A continuation on that task decodes the answers, fills
 * GridCurrentValue, saves the grid to a file, draws the diagrams and re-enables the controls. The
 * argument object supplies the connection, logging and progress callbacks, and must be set before
 * a read.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TPLLibrary;
using DefinitionLibrary;
using DecoderLibrary;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;

using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;
using System.Net.Sockets;

using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting.Utilities;

using System.Diagnostics.Eventing.Reader;



namespace alsaVia {
	/// <summary>
	/// Логика взаимодействия для CurrentValueUC.xaml
	/// </summary>

	public partial class CurrentValueUC : UserControl {
		/// <summary>
		/// Replaced with a fresh source each time a read starts, so no read reuses an earlier
		/// token; the token field holds the token taken from it and passed to the command run.
		/// </summary>
		System.Threading.CancellationTokenSource cancelTokenSource = new System.Threading.CancellationTokenSource();
		private System.Threading.CancellationToken token;
		public ArgumentListProfil argument;
		public ManualSelectedReport q;
		/// <summary>
		/// Diagrams are drawn after a read only while this equals 1; any other value skips the
		/// drawing but still fills the grid and may write the report.
		/// </summary>
		public int drawingDiagramm = 1;

		/// <summary>
		/// Keeps the shared argument object, whose connection, logging and progress members every
		/// read uses.
		/// </summary>
		public CurrentValueUC(ArgumentListProfil argument) {
			InitializeComponent();
			this.argument = argument;
		}

		/// <summary>
		/// Leaves argument null, so a read started from this instance needs argument assigned
		/// first: readCurrentValue calls its members without a null check.
		/// </summary>
		public CurrentValueUC() {
			InitializeComponent();
		}

		/// <summary>
		/// Dispatcher.Invoke blocks the calling thread until DrawingPowerDiagramm has run on the UI
		/// thread.
		/// </summary>
		public void InvokeMetodDrawigPowerDiagraww() {
			this.Dispatcher.Invoke(new dgDrawing(DrawingPowerDiagramm), new object[] { });
		}

		/// <summary>
		/// Unlike the power variant, BeginInvoke queues DrawingVectorDiagramm and returns at once
		/// without waiting for it.
		/// </summary>
		public void InvokeMetodDrawigDrawingVectorDiagramm() {
			this.Dispatcher.BeginInvoke(new dgDrawing(DrawingVectorDiagramm), new object[] { });
		}

		private void BtnCurrentValue_OnClick(object sender, RoutedEventArgs e) {
			// A value of 1 in the shared executionThread flag means a measurement is already
			// running, so the click only shows a warning.
			if (DefinitionLibrary.BasicClass.executionThread == 1) {
				MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
				return;
			} else {
				canVoltage.Children.Clear();
				canProfil.Children.Clear();
				argument.metosCircularProgressBar(0, 1);

				// The sender is cast so the same button can be disabled during the read and
				// re-enabled afterwards; a sender that is not a Button gives null here.
				Button button = sender as Button;

				readCurrentValue(button);

			}
		}

		private void readCurrentValue(Button button) {
			canVoltage.Children.Clear();
			canProfil.Children.Clear();
			argument.metosCircularProgressBar(0, 1);
			// These three controls stay disabled for the whole read and are re-enabled on each
			// exit path: the failed reconnect below, an empty answer list, success and the catch
			// block.
			button.IsEnabled = false;
			btnReadFixed.IsEnabled = false;
			chkBox.IsEnabled = false;

			GridCurrentValue.ItemsSource = null;
			argument.metodClearListBox();
			string workNumber = String.Empty;

			string lastByteTypeFrame = BasicClass.lastByteTypeFrame.ToString();


			// A non-zero return from TestConnectProfil is treated as a lost connection; the second
			// call below is the single retry, and a second non-zero result ends the read.
			int i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);

			lastByteTypeFrame = BasicClass.lastByteTypeFrame.ToString();

			if (i != 0) {
				argument.metodAddItemListBox("Восстановление соединения");

				if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0) {
					MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
					button.IsEnabled = true;
					btnReadFixed.IsEnabled = true;
					chkBox.IsEnabled = true;
					return;
				}

			}
			// ClassTasks gets the socket, serial port, addresses, attempt count and callbacks from
			// argument; the three delegate properties let it reconnect, test the link and move the
			// progress bar itself.
			ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
				argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
			classTasks.ReconnectProfil = argument.ReconnectProfil;
			classTasks.TestConnectionProfil = argument.TestConnectProfil;
			classTasks.CircularProgress = argument.metosCircularProgressBar;
			List<string> lst = new List<string>();

			// A result of -1 only produces a warning. The command list below is chosen by
			// BasicClass.TypeCounter, while the diagram choice later uses this local value, so
			// with -1 no diagram is drawn.
			int typeCounter = BasicClass.typeCounter(BasicClass.vesionMetrPO);
			if (typeCounter == -1) {
				MessageBox.Show("Не определена фазность счетчика(Версия метрологического ПО не считана)", "Внимание!!!");
			}
			// Each entry has three comma-separated fields, and most objects are requested twice,
			// once ending in 03 and once in 02. This branch builds 94 entries, the branch for 1
			// builds 30, and any other TypeCounter leaves the list empty.
			if (BasicClass.TypeCounter == 0) {
				lst.Add("01,00.00.96.01.00.255,02");
				lst.Add("03,01.00.31.07.00.255,03");
				lst.Add("03,01.00.31.07.00.255,02");
				lst.Add("03,01.00.51.07.00.255,03");
				lst.Add("03,01.00.51.07.00.255,02");
				lst.Add("03,01.00.71.07.00.255,03");
				lst.Add("03,01.00.71.07.00.255,02");

				lst.Add("03,01.00.32.07.00.255,03");
				lst.Add("03,01.00.32.07.00.255,02");
				lst.Add("03,01.00.52.07.00.255,03");
				lst.Add("03,01.00.52.07.00.255,02");
				lst.Add("03,01.00.72.07.00.255,03");
				lst.Add("03,01.00.72.07.00.255,02");

				lst.Add("03,01.00.33.07.00.255,03");
				lst.Add("03,01.00.33.07.00.255,02");
				lst.Add("03,01.00.53.07.00.255,03");
				lst.Add("03,01.00.53.07.00.255,02");
				lst.Add("03,01.00.73.07.00.255,03");
				lst.Add("03,01.00.73.07.00.255,02");

				lst.Add("03,01.00.13.07.00.255,03");
				lst.Add("03,01.00.13.07.00.255,02");

				lst.Add("03,01.00.14.07.00.255,03");
				lst.Add("03,01.00.14.07.00.255,02");

				lst.Add("03,01.00.09.07.00.255,03");
				lst.Add("03,01.00.09.07.00.255,02");

				lst.Add("03,01.00.29.07.00.255,03");
				lst.Add("03,01.00.29.07.00.255,02");
				lst.Add("03,01.00.49.07.00.255,03");
				lst.Add("03,01.00.49.07.00.255,02");
				lst.Add("03,01.00.69.07.00.255,03");
				lst.Add("03,01.00.69.07.00.255,02");

				lst.Add("03,01.00.01.07.00.255,03");
				lst.Add("03,01.00.01.07.00.255,02");
				lst.Add("03,01.00.21.07.00.255,03");
				lst.Add("03,01.00.21.07.00.255,02");
				lst.Add("03,01.00.41.07.00.255,03");
				lst.Add("03,01.00.41.07.00.255,02");
				lst.Add("03,01.00.61.07.00.255,03");
				lst.Add("03,01.00.61.07.00.255,02");

				lst.Add("03,01.00.03.07.00.255,03");
				lst.Add("03,01.00.03.07.00.255,02");
				lst.Add("03,01.00.23.07.00.255,03");
				lst.Add("03,01.00.23.07.00.255,02");
				lst.Add("03,01.00.43.07.00.255,03");
				lst.Add("03,01.00.43.07.00.255,02");
				lst.Add("03,01.00.63.07.00.255,03");
				lst.Add("03,01.00.63.07.00.255,02");

				lst.Add("03,01.00.131.07.00.255,03");
				lst.Add("03,01.00.131.07.00.255,02");


				lst.Add("03,01.00.12.07.01.255,03");
				lst.Add("03,01.00.12.07.01.255,02");
				lst.Add("03,01.00.12.07.02.255,03");
				lst.Add("03,01.00.12.07.02.255,02");
				lst.Add("03,01.00.12.07.03.255,03");
				lst.Add("03,01.00.12.07.03.255,02");

				lst.Add("03,01.00.81.07.01.255,03");
				lst.Add("03,01.00.81.07.01.255,02");
				lst.Add("03,01.00.81.07.02.255,03");
				lst.Add("03,01.00.81.07.02.255,02");
				lst.Add("03,01.00.81.07.12.255,03");
				lst.Add("03,01.00.81.07.12.255,02");
				lst.Add("03,01.00.91.07.131.255,03");
				lst.Add("03,01.00.91.07.131.255,02");
				lst.Add("03,01.00.91.07.132.255,03");
				lst.Add("03,01.00.91.07.132.255,02");

				lst.Add("03,00.00.96.09.00.255,03");
				lst.Add("03,00.00.96.09.00.255,02");

				lst.Add("03,01.00.124.07.00.255,03");
				lst.Add("03,01.00.124.07.00.255,02");
				lst.Add("03,01.00.125.07.00.255,03");
				lst.Add("03,01.00.125.07.00.255,02");
				lst.Add("03,01.00.126.07.00.255,03");
				lst.Add("03,01.00.126.07.00.255,02");

				lst.Add("03,01.00.81.07.10.255,03");
				lst.Add("03,01.00.81.07.10.255,02");
				lst.Add("03,01.00.81.07.21.255,03");
				lst.Add("03,01.00.81.07.21.255,02");
				lst.Add("03,01.00.81.07.04.255,03");
				lst.Add("03,01.00.81.07.04.255,02");
				lst.Add("03,01.00.81.07.15.255,03");
				lst.Add("03,01.00.81.07.15.255,02");
				lst.Add("03,01.00.81.07.26.255,03");
				lst.Add("03,01.00.81.07.26.255,02");

				lst.Add("03,01.00.128.07.00.255,03");
				lst.Add("03,01.00.128.07.00.255,02");
				lst.Add("03,01.00.129.07.00.255,03");
				lst.Add("03,01.00.129.07.00.255,02");
				lst.Add("03,01.00.130.07.00.255,03");
				lst.Add("03,01.00.130.07.00.255,02");

				lst.Add("03,01.00.15.16.00.255,03");
				lst.Add("03,01.00.15.16.00.255,02");
				lst.Add("03,01.00.15.16.01.255,03");
				lst.Add("03,01.00.15.16.01.255,02");
				lst.Add("01,00.00.43.01.02.255,02");
			}
			if (BasicClass.TypeCounter == 1) {
				lst.Add("01,00.00.96.01.00.255,02");
				lst.Add("03,01.00.11.07.00.255,03");
				lst.Add("03,01.00.11.07.00.255,02");
				lst.Add("03,01.00.91.07.00.255,03");
				lst.Add("03,01.00.91.07.00.255,02");

				lst.Add("03,01.00.12.07.00.255,03");
				lst.Add("03,01.00.12.07.00.255,02");

				lst.Add("03,01.00.13.07.00.255,03");
				lst.Add("03,01.00.13.07.00.255,02");

				lst.Add("03,01.00.14.07.00.255,03");
				lst.Add("03,01.00.14.07.00.255,02");

				lst.Add("03,01.00.09.07.00.255,03");
				lst.Add("03,01.00.09.07.00.255,02");

				lst.Add("03,01.00.01.07.00.255,03");
				lst.Add("03,01.00.01.07.00.255,02");
				lst.Add("03,01.00.03.07.00.255,03");
				lst.Add("03,01.00.03.07.00.255,02");
				lst.Add("03,01.00.131.07.00.255,03");
				lst.Add("03,01.00.131.07.00.255,02");

				lst.Add("03,01.00.01.08.00.255,03");
				lst.Add("03,01.00.01.08.00.255,02");
				lst.Add("03,01.00.02.08.00.255,03");
				lst.Add("03,01.00.02.08.00.255,02");
				lst.Add("03,01.00.03.08.00.255,03");
				lst.Add("03,01.00.03.08.00.255,02");
				lst.Add("03,01.00.04.08.00.255,03");
				lst.Add("03,01.00.04.08.00.255,02");


				lst.Add("03,00.00.96.09.00.255,03");
				lst.Add("03,00.00.96.09.00.255,02");
				// Entries starting with 01 must match the literal strings compared in the
				// continuation, or their answers are never shown.
				lst.Add("01,00.00.43.01.02.255,02");
			}
			lastByteTypeFrame = BasicClass.lastByteTypeFrame.ToString();

			List<stCommand> lstStCommand = new List<stCommand>();
			foreach (string tempstr in lst) {
				stCommand stCommandTemp = stCommand.createStCommand(tempstr, 1);
				lstStCommand.Add(stCommandTemp);
			}
			lastByteTypeFrame = BasicClass.lastByteTypeFrame.ToString();

			// maxRecord is the list length: 94 or 30 for the two branches above, or 0 when neither
			// applies.
			classTasks.maxRecord = lst.Count;
			token = (cancelTokenSource = new CancellationTokenSource()).Token;
			// GetAwaiter is used instead of await, so this method returns right after starting the
			// run; the controls stay disabled until the continuation runs.
			var awaiter = classTasks.executeFlowCmmandAsync(lst, token).GetAwaiter();
			MainWindow.endAsyncTask = 1;
			// TaskAwaiter.OnCompleted resumes on the captured synchronization context, here the UI
			// thread, which lets the continuation set grids, text boxes and buttons directly.
			awaiter.OnCompleted(() => {
				try {
					List<resultRead> lstResults1 = new List<resultRead>();
					// GetResult rethrows a failure of the run; exceptions derived from
					// SystemException go to the catch block below.
					List<AnswerResult> lst1 = awaiter.GetResult();


					// An empty answer list ends the read here; the buttons are re-enabled first
					// so another read can be started.
					if (lst1.Count == 0) {
						argument.metosCircularProgressBar(0, 1);
						button.IsEnabled = true;
						btnReadFixed.IsEnabled = true;
						chkBox.IsEnabled = true;
						return;
					}
					// The answers that ListResultForIdClass returns for 1 are searched for the two
					// entries starting with 01, matched by exact string.
					List<AnswerResult> lstAnswerResult_02 = ListResultForIdClass(lst1, 1);
					List<resultRead> lstResult = new List<resultRead>();
					List<resultRead> lstResultWorkNumber = new List<resultRead>();
					if (lstAnswerResult_02.Count > 0) {
						foreach (AnswerResult answerResult in lstAnswerResult_02) {
							// The decoded value is shown in tbxInform and kept in workNumber,
							// which is later passed to createPdfFile.
							if (answerResult.WtriteCommand.describCommand == "01,00.00.96.01.00.255,02") {
								decoderClassid1 dc1 = new decoderClassid1(argument.metodAddItemListBox);
								dc1.createAllDictionary();
								resultRead workNumberResult = new resultRead();
								workNumberResult.nameParameter = dc1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);  //Заводской номер счетчика
								dgDecoderMetod dedDecoder1 = dc1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
								workNumberResult.valueParameter = dedDecoder1(BasicClass.massivByteToString(answerResult.ReadAnswer));
								workNumberResult.descriptionParameter = lstAnswerResult_02[0].WtriteCommand.describCommand;
								List<resultRead> workNumberResult1 = new List<resultRead>();
								workNumberResult1.Add(workNumberResult);
								DriverResults driverResult = DriverResults.createDriverResults();
								List<resultRead> workNumberResult2 = driverResult.riverResults(workNumberResult1);
								tbxInform.Text = workNumberResult2[0].valueParameter;
								workNumber = workNumberResult2[0].valueParameter;
							}

							// This answer is decoded like the one above but goes through
							// DriverResults into lstResultWorkNumber, which is appended to the
							// grid list without passing through FiltrSmirnov.
							if (answerResult.WtriteCommand.describCommand == "01,00.00.43.01.02.255,02") {
								decoderClassid1 dc1 = new decoderClassid1(argument.metodAddItemListBox);
								dc1.createAllDictionary();
								resultRead workNumberResult = new resultRead();
								workNumberResult.nameParameter = dc1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
								dgDecoderMetod dedDecoder1 = dc1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
								workNumberResult.valueParameter = dedDecoder1(BasicClass.massivByteToString(answerResult.ReadAnswer));
								workNumberResult.descriptionParameter = answerResult.WtriteCommand.describCommand;
								lstResult.Add(workNumberResult);
								lstResultWorkNumber = DriverResults.createDriverResults().riverResults(lstResult);
							}
						}
					}




					// The answers returned for 3 are each decoded with decoderClassidG3 and
					// stamped with the current local time.
					List<AnswerResult> lstAns = ListResultForIdClass(lst1, 3);
					foreach (AnswerResult item in lstAns) {
						resultRead result = new resultRead();
						result.dateParameters = DateTime.Now.ToString();
						string[] str1 = item.WtriteCommand.describCommand.Split(',');
						// The description must split into at least three fields. For example,
						// 03,01.00.31.07.00.255,03 gives 03, the object string and 03, so it is
						// decoded; a shorter description is skipped.
						if (str1.Length >= 3) {
							Convert.ToInt32(str1[0]);
							decoderClassidG3 dc = new decoderClassidG3();
							dc.createAllDictionary();
							result.nameParameter = dc.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
							if (item.WtriteCommand.describCommand == "03,01.00.91.07.00.255,03") {
								dc.checking("03,01.00.91.07.00.255,03");
							}
							result.descriptionParameter = item.WtriteCommand.describCommand;
							dgDecoderMetod dedDecoder = dc.MetodDecoder(item.WtriteCommand.describCommand, 1);
							result.valueParameter = dedDecoder(BasicClass.massivByteToString(item.ReadAnswer));
							// A result is added only when UniqueReadResult returns 0 against the
							// results already collected.
							if (BasicClass.UniqueReadResult(lstResults1, result) == 0) {
								lstResults1.Add(result);
							}
						}
					}
					// The collected results pass through DriverResults and then FiltrSmirnov
					// before the answers from the second 01 entry are appended.
					List<resultRead> lstResults = FiltrSmirnov(DriverResults.createDriverResults().riverResults(lstResults1));
					foreach (var item in lstResultWorkNumber) {
						lstResults.Add(item);
					}

					GridCurrentValue.ItemsSource = lstResults;
					// The grid is bound before Grid_To_File is called with it, so the file holds
					// the values just shown.
					ReportParametersUC.Grid_To_File(GridCurrentValue, "Текущие значения", MeasurementUC.CopyToDataTableAllRecordCarValue, String.Empty);

					// The local typeCounter picks the diagram set: 0 draws the plain power and
					// vector diagrams, and 1 draws the 1Phaze variants.
					if ((typeCounter == 0) && (drawingDiagramm == 1)) {
						DrawingPowerDiagramm();
						DrawingVectorDiagramm();


					}
					if ((typeCounter == 1) && (drawingDiagramm == 1)) {
						DrawingPowerDiagramm1Phaze();

						DrawingVectorDiagramm1Phaze();


					}

					// ResultReadParameters may return null; a PDF built from both canvases and the
					// work number is written only when a non-null result has creaetRepot set.
					ParametersReport resultReadParameters = ReportParametersUC.ResultReadParameters("Текущие значения");
					if (resultReadParameters != null && resultReadParameters.creaetRepot == true) {
						createPdfFile(canProfil, canVoltage, resultReadParameters.puthReport, workNumber);
					}



					argument.metosCircularProgressBar(0, 1);
					button.IsEnabled = true;
					btnReadFixed.IsEnabled = true;
					chkBox.IsEnabled = true;
				} catch (System.SystemException sys) {
					if (argument.metodAddItemListBox != null) {
						argument.metodAddItemListBox(sys.Message + sys.Source + sys.StackTrace.ToString() + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
					}
					button.IsEnabled = true;
					btnReadFixed.IsEnabled = true;
					chkBox.IsEnabled = true;
				}

			});

		}
	}
}
