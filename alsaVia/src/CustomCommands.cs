/*
 * Declares the application's routed UI commands as shared static instances, each built with a
 * display text, a name, the owning type and one default keyboard gesture. Menus, buttons and
 * bindings elsewhere refer to these fields, and WPF routes an invoked command up the element tree
 * until a CommandBinding for the same instance handles it. CommandBinding matches by object
 * reference, so every user must take the instance from this class; a new command with an equal
 * name would not be caught. The type initializer creates every field once, and being readonly they
 * are never replaced afterwards.
 */
using System.Windows.Input;

namespace alsaVia
{
    /// <summary>
    /// Static, so all windows share one instance per command; any CommandBinding or InputBinding
    /// added anywhere is compared against these exact objects.
    /// </summary>
    public static class CustomCommands
    {
        /// <summary>
        /// The first argument becomes Text, which a MenuItem or Button with no header of its own
        /// displays, and the second becomes Name; here both are the identifier. WPF only acts on
        /// the gesture where a CommandBinding for this command is in scope of the focused element.
        /// Ctrl+F5 is given to this command alone.
        /// </summary>
        public static readonly RoutedUICommand TXTFileBreacker = new RoutedUICommand(
            "TXTFileBreacker",
            "TXTFileBreacker",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Control) });

        /// <summary>
        /// Ctrl+F4 belongs to this command alone. It is a separate instance from SaveBrackerPDF
        /// below, so binding one does not handle the other.
        /// </summary>
        public static readonly RoutedUICommand PDFFileBreacker = new RoutedUICommand(
            "PDFFileBreacker",
            "PDFFileBreacker",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Control) });

        /// <summary>
        /// Alt+F4 is also given to eighteen other commands in this class. A pressed key is matched
        /// only against commands with a CommandBinding in scope, so shared gestures here do not by
        /// themselves make several commands run.
        /// </summary>
        public static readonly RoutedUICommand ReadDispNumber = new RoutedUICommand(
            "ReadDispNumber",
            "ReadDispNumber",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F5 is the most shared gesture here, carried by this command and twenty-three others,
        /// including the Read commands further down.
        /// </summary>
        public static readonly RoutedUICommand SaveDispNumber = new RoutedUICommand(
            "SaveDispNumber",
            "SaveDispNumber",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// A separate instance from ReadCalculateDay further down, with a different Name and Text;
        /// a binding for one of them does not answer the other.
        /// </summary>
        public static readonly RoutedUICommand ReadCalculatedDay = new RoutedUICommand(
            "ReadCalculatedDay",
            "ReadCalculatedDay",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        /// <summary>
        /// Likewise separate from SaveCalculateDay; the two share only the Alt+F5 gesture.
        /// </summary>
        public static readonly RoutedUICommand SaveCalculatedDay = new RoutedUICommand(
            "SaveCalculatedDay",
            "SaveCalculatedDay",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// The field is typed RoutedCommand although the object is a RoutedUICommand, so code using
        /// the field sees no Text property without a cast. Controls still show the text at run time
        /// because they test the actual object's type.
        /// </summary>
        public static readonly RoutedCommand ReadDateTimeParameters = new RoutedUICommand(
            "ReadDateTimeParameters",
            "ReadDateTimeParameters",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        /// <summary>
        /// Name and Text are the string passed here, not the field name, so anything that displays
        /// the command or looks it up by Name sees that string. The field is typed RoutedCommand,
        /// as above.
        /// </summary>
        public static readonly RoutedCommand ReadDateTime = new RoutedUICommand(
            "ReadDateTimee",
            "ReadDateTimee",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        /// <summary>
        /// Also typed RoutedCommand; its Save partner gesture is Alt+F5.
        /// </summary>
        public static readonly RoutedCommand SaveDateTime = new RoutedUICommand(
            "SaveDateTime",
            "SaveDateTime",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// From here through ReadAttribut2 the Read commands take Alt+F5 rather than Alt+F4, so in
        /// this group the gesture does not tell reading from saving.
        /// </summary>
        public static readonly RoutedUICommand ReadCurrentValue = new RoutedUICommand(
            "ReadCurrentValue",
            "ReadCurrentValue",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand FixingCurrentValue = new RoutedUICommand(
            "FixingCurrentValue",
            "FixingCurrentValue",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadFixingValue = new RoutedUICommand(
            "ReadFixingValue",
            "ReadFixingValue",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadCurrentEnergy = new RoutedUICommand(
            "ReadCurrentEnergy",
           "ReadCurrentEnergy",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F5 again; only the bindings in scope decide which of the commands sharing it reacts
        /// to the key.
        /// </summary>
        public static readonly RoutedUICommand ReadPassportValue = new RoutedUICommand(
            "ReadPassportValue",
            "ReadPassportValue",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadMaxMinLoad = new RoutedUICommand(
            "ReadMaxMinLoad",
           "ReadMaxMinLoad",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// The name string is used exactly as written for both Text and Name, so a menu item bound
        /// to this command shows it verbatim.
        /// </summary>
        public static readonly RoutedUICommand ReadRnergyEndPeriod = new RoutedUICommand(
            "ReadRnergyEndPeriod",
           "ReadRnergyEndPeriod",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadAttribut2 = new RoutedUICommand(
            "ReadAttribut2",
           "ReadAttribut2",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F6 is shared only with CloseContacts.
        /// </summary>
        public static readonly RoutedUICommand ReadSelectiveRecord = new RoutedUICommand(
            "ReadSelectiveRecord",
            "ReadSelectiveRecord",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F6, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F7 is shared with OpenContacts and ReadLimitersParameters.
        /// </summary>
        public static readonly RoutedUICommand ReadSelectiveDateTime = new RoutedUICommand(
            "ReadSelectiveDateTime",
            "ReadSelectiveDateTime",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F7, ModifierKeys.Alt) });

        /// <summary>
        /// The Name and Text passed here differ from the field name, so searches or displays by
        /// name must use the string given in the constructor.
        /// </summary>
        public static readonly RoutedUICommand SetPerioidIntegr = new RoutedUICommand(
            "SetPerioidInegr",
            "SetPerioidInegr",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F10 is given to this command and no other in the class.
        /// </summary>
        public static readonly RoutedUICommand SetInitialisation = new RoutedUICommand(
            "SetInitialisation",
            "SetInitialisation",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F10, ModifierKeys.Alt) });

        /// <summary>
        /// This command opens a run of commands that all carry Alt+F9, eighteen in total, reads and
        /// saves alike.
        /// </summary>
        public static readonly RoutedUICommand ReadExternalInfluence = new RoutedUICommand(
           "ReadExternalInfluence",
           "ReadExternalInfluence",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadInfluence = new RoutedUICommand(
           "ReadInfluence",
           "ReadInfluence",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand PerformCompressionElectronicSeals = new RoutedUICommand(
           "PerformCompressionElectronicSeals",
           "PerformCompressionElectronicSeals",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F9 as well; the gesture alone cannot tell this command from its neighbours in the
        /// run.
        /// </summary>
        public static readonly RoutedUICommand RemoveTheMagneticAndRFFieldFixation = new RoutedUICommand(
            "RemoveTheMagneticAndRFFieldFixation",
            "RemoveTheMagneticAndRFFieldFixation",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadTableSpecialDay = new RoutedUICommand(
           "ReadTableSpecialDay",
           "ReadTableSpecialDay",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveTableSpecialDay = new RoutedUICommand(
            "SaveTableSpecialDay",
            "SaveTableSpecialDay",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        /// <summary>
        /// Still Alt+F9, shared with the calendar, alert profile and HDLC commands that follow.
        /// </summary>
        public static readonly RoutedUICommand ReadFile = new RoutedUICommand(
            "ReadFile",
            "ReadFile",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadSeasonCalendarAct = new RoutedUICommand(
            "ReadSeasonCalendarAct",
            "ReadSeasonCalendarAct",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadSeasonCalendarPass = new RoutedUICommand(
            "ReadSeasonCalendarPass",
            "ReadSeasonCalendarPass",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveSeasonCalendarPass = new RoutedUICommand(
            "SaveSeasonCalendarPass",
            "SaveSeasonCalendarPass",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        /// <summary>
        /// This Read and the Set that follows are separate instances with the same Alt+F9 gesture,
        /// so each needs its own binding.
        /// </summary>
        public static readonly RoutedUICommand ReadDateTimeActivationCalendar = new RoutedUICommand(
            "ReadDateTimeActivationCalendar",
            "ReadDateTimeActivationCalendar",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SetDateTimeActivationCalendar = new RoutedUICommand(
            "SetDateTimeActivationCalendar",
            "SetDateTimeActivationCalendar",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ActivateImmediately = new RoutedUICommand(
            "ActivateImmediately",
            "ActivateImmediately",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SetAlertProfil = new RoutedUICommand(
            "SetAlertProfil",
            "SetAlertProfil",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadAlertProfil = new RoutedUICommand(
            "ReadAlertProfil",
            "ReadAlertProfil",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        /// <summary>
        /// ReadHDLC and SaveHDLC both use Alt+F9 and close the Alt+F9 run.
        /// </summary>
        public static readonly RoutedUICommand ReadHDLC = new RoutedUICommand(
            "ReadHDLC",
            "ReadHDLC",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveHDLC = new RoutedUICommand(
            "SaveHDLC",
            "SaveHDLC",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F9, ModifierKeys.Alt) });

        /// <summary>
        /// A Save command that carries Alt+F4, the gesture the Read commands elsewhere use.
        /// </summary>
        public static readonly RoutedUICommand SaveAutoParameter = new RoutedUICommand(
            "SaveAutoParameter",
            "SaveAutoParameter",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReaadPowerParameters = new RoutedUICommand(
            "ReaadPowerParameters",
            "ReaadPowerParameters",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SavePowerParameters = new RoutedUICommand(
            "SavePowerParameters",
            "SavePowerParameters",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// CloseContacts and OpenContacts take Alt+F6 and Alt+F7, each shared with the
        /// selective-read commands above.
        /// </summary>
        public static readonly RoutedUICommand CloseContacts = new RoutedUICommand(
            "CloseContacts",
            "CloseContacts",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F6, ModifierKeys.Alt) });

        public static readonly RoutedUICommand OpenContacts = new RoutedUICommand(
            "OpenContacts",
            "OpenContacts",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F7, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F7, the third command to carry it.
        /// </summary>
        public static readonly RoutedUICommand ReadLimitersParameters = new RoutedUICommand(
           "ReadLimitersParameters",
           "ReadLimitersParameters",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F7, ModifierKeys.Alt) });

        /// <summary>
        /// The name string differs from the field name and is what Text and Name return; the field
        /// name is what XAML or code must reference.
        /// </summary>
        public static readonly RoutedUICommand ReadThresholdValueLimiuters = new RoutedUICommand(
            "ReadhresTholdValueLimiuters",
            "ReadhresTholdValueLimiuters",
             typeof(CustomCommands),
             new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveThresholdValueLimiuters = new RoutedUICommand(
          "SaveThresholdValueLimiuters",
          "SaveThresholdValueLimiuters",
           typeof(CustomCommands),
           new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// Separate from PDFFileBreacker, and carries the shared Alt+F5 instead of Ctrl+F4.
        /// </summary>
        public static readonly RoutedUICommand SaveBrackerPDF = new RoutedUICommand(
         "SaveBrackerPDF",
         "SaveBrackerPDF",
          typeof(CustomCommands),
          new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SavedModeTelemetry = new RoutedUICommand(
            "SavedModeTelemetry",
            "SavedModeTelemetry",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// From this pair through the threshold-event pair, each Read command carries Alt+F4 and
        /// its Save partner Alt+F5.
        /// </summary>
        public static readonly RoutedUICommand ReadModeTelemetry = new RoutedUICommand(
            "ReadModeTelemetry",
            "ReadModeTelemetry",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadAllIndicationObject = new RoutedUICommand(
            "ReadAllIndicationObject",
            "ReadAllIndicationObject",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveAllIndicationObject = new RoutedUICommand(
            "SaveAllIndicationObject",
            "SaveAllIndicationObject",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadAllIndicationObjectAct = new RoutedUICommand(
            "ReadAllIndicationObjectAct",
            "ReadAllIndicationObjectAct",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveAllIndicationObjectAct = new RoutedUICommand(
            "SaveAllIndicationObjectAct",
            "SaveAllIndicationObjectAct",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadParametersIndicationObjectAct = new RoutedUICommand(
            "ReadParametersIndicationObjectAct",
            "ReadParametersIndicationObjectAct",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveParametersIndicationObject = new RoutedUICommand(
            "SaveParametersIndicationObject",
            "SaveParametersIndicationObject",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadThresholdFixing = new RoutedUICommand(
            "ReadThresholdFixing",
            "ReadThresholdFixing",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveThresholdFixing = new RoutedUICommand(
            "SaveThresholdFixing",
            "SaveThresholdFixing",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadRatioTransform = new RoutedUICommand(
            "ReadRatioTransform",
            "ReadRatioTransform",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveRatioTransform = new RoutedUICommand(
            "SaveRatioTransform",
            "SaveRatioTransform",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadModeTransform = new RoutedUICommand(
            "ReadModeTransform",
            "ReadModeTransform",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveModeTransform = new RoutedUICommand(
            "SaveModeTransform",
            "SaveModeTransform",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// Not the same instance as ReadCalculatedDay above; the names differ by one word ending,
        /// and a binding for one leaves the other unhandled.
        /// </summary>
        public static readonly RoutedUICommand ReadCalculateDay = new RoutedUICommand(
            "ReadCalculateDay",
            "ReadCalculateDay",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        /// <summary>
        /// Separate from SaveCalculatedDay in the same way.
        /// </summary>
        public static readonly RoutedUICommand SaveCalculateDay = new RoutedUICommand(
            "SaveCalculateDay",
            "SaveCalculateDay",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadThresholdFixingEvent = new RoutedUICommand(
            "ReadThresholdFixingEvent",
            "ReadThresholdFixingEvent",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand SaveThresholdFixingEvent = new RoutedUICommand(
            "SaveThresholdFixingEvent",
            "SaveThresholdFixingEvent",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// Alt+F5, shared with the Save commands above.
        /// </summary>
        public static readonly RoutedUICommand SetSerttifUtil = new RoutedUICommand(
            "SetSerttifUtil",
            "SetSerttifUtil",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F5, ModifierKeys.Alt) });

        /// <summary>
        /// Named ExecuteCommand, but an ordinary routed command like the rest; Alt+F4 as with the
        /// Read commands.
        /// </summary>
        public static readonly RoutedUICommand ExecuteCommand = new RoutedUICommand(
            "ExecuteCommand",
            "ExecuteCommand",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        public static readonly RoutedUICommand ReadSelfDiagnostic = new RoutedUICommand(
            "ReadSelfDiagnostic",
            "ReadSelfDiagnostic",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });

        /// <summary>
        /// The last declared command, also on Alt+F4; new commands follow the same pattern of one
        /// static readonly instance with a single gesture.
        /// </summary>
        public static readonly RoutedUICommand ReadManualSelectReport = new RoutedUICommand(
            "ReadManualSelectReport",
            "ReadManualSelectReport",
            typeof(CustomCommands),
            new InputGestureCollection() { new KeyGesture(Key.F4, ModifierKeys.Alt) });
    }
}
