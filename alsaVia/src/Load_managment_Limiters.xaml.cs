/*
 * Looks up named elements of the page's XAML by name, casts each one to its expected control type,
 * stores it in a field of the partial class and attaches the event handlers that the class
 * supplies. One method does all of this in a single straight pass with no branching, so every
 * lookup and every subscription happens each time it runs. The handlers use these fields, so the
 * method has to run once before any of them fires. Running it a second time subscribes every
 * handler again, and each event would then invoke its handler twice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace alsaVia
{
    public partial class LoadmanagmentPage : Page
    {
        #region Layout

        /// <summary>
        /// Each line pairs FindName with an explicit cast. A name that is absent from the page's
        /// name scope yields null, and the += that follows then throws a NullReferenceException. An
        /// element of another type throws an InvalidCastException. FindName only finds names that
        /// have already been registered, so the XAML content must be loaded before this method is
        /// called.
        /// </summary>
        private void InitializeLayout()
        {
            // Three of the four command bindings get only an Executed handler here; the text and
            // PDF output commands run through these handlers.
            TXTLimitersFile = (CommandBinding)FindName(nameof(TXTLimitersFile));
            TXTLimitersFile.Executed += TXTLimitersFile_Executed;

            PDFFileLimiters = (CommandBinding)FindName(nameof(PDFFileLimiters));
            PDFFileLimiters.Executed += PDFFileLimiters_Executed;

            // TXTFileBreacker is the only binding in this method that also gets a CanExecute
            // handler, which sets whether the command counts as executable; an Executed handler
            // alone does not set that.
            TXTFileBreacker = (CommandBinding)FindName(nameof(TXTFileBreacker));
            TXTFileBreacker.Executed += SyretecTXTFileBreacker_executed;
            TXTFileBreacker.CanExecute += CanSyretecTXTFileBreacker_executed;

            PDFFilebracker = (CommandBinding)FindName(nameof(PDFFilebracker));
            PDFFilebracker.Executed += PDFFilebracker_Executed;

            // SelectionChanged is a bubbling routed event raised by every Selector. A ComboBox or
            // DataGrid placed inside the tab control also raises it, and it reaches
            // TbcMain_SelectionChanged unless it is marked handled, so this handler can see
            // changes that are not tab switches.
            tbcMain = (TabControl)FindName(nameof(tbcMain));
            tbcMain.SelectionChanged += TbcMain_SelectionChanged;
            // Loaded fires each time the tab control enters the element tree, which can be more
            // than once, so TbcMain_Loaded may run repeatedly.
            tbcMain.Loaded += TbcMain_Loaded;
            // The preview event tunnels from the root toward the clicked element. This handler
            // therefore sees a left press on any tab header or content before the element under
            // the mouse does, and it can mark the press handled to stop it there.
            tbcMain.PreviewMouseLeftButtonDown += TbcMain_PreviewMouseLeftButtonDown;

            smartphonesTab = (TabItem)FindName(nameof(smartphonesTab));

            // PreviewMouseDown fires on the press of any mouse button (left, right or middle) and
            // before the button's own handling, unlike Click, so these handlers run even when no
            // click completes.
            btnReadStateManualBreaker = (Button)FindName(nameof(btnReadStateManualBreaker));
            btnReadStateManualBreaker.PreviewMouseDown += BtnReadStateManualBreaker_PreviewMouseDown;

            btnDisconnect = (Button)FindName(nameof(btnDisconnect));
            btnDisconnect.PreviewMouseDown += BtnDisconnect_PreviewMouseDown;

            btnConnect = (Button)FindName(nameof(btnConnect));
            btnConnect.PreviewMouseDown += BtnConnect_PreviewMouseDown;

            tbxAutoParameters = (TextBox)FindName(nameof(tbxAutoParameters));
            tbxInitialValue = (TextBox)FindName(nameof(tbxInitialValue));

            // btnSaveAuto shares BtnConnect_PreviewMouseDown with btnConnect, so a press on either
            // button runs the same code; that handler can tell the two apart only through its
            // sender argument.
            btnSaveAuto = (Button)FindName(nameof(btnSaveAuto));
            btnSaveAuto.PreviewMouseDown += BtnConnect_PreviewMouseDown;
            // With the default click mode, PreviewMouseDown runs on the press and Click runs on
            // release over the button. For one left click, BtnConnect_PreviewMouseDown therefore
            // runs before btnSaveAuto_Click, and if the preview handler marks the event handled,
            // Click is not raised.
            btnSaveAuto.Click += btnSaveAuto_Click;

            // These panels, the grid and the two menu items are only stored, with no handlers.
            GridProfilD = (Grid)FindName(nameof(GridProfilD));
            stkPanel1 = (StackPanel)FindName(nameof(stkPanel1));
            gcHDLCSetting = (DataGrid)FindName(nameof(gcHDLCSetting));
            copyToTXTFileBracker = (MenuItem)FindName(nameof(copyToTXTFileBracker));
            copyToPDFFileBracker = (MenuItem)FindName(nameof(copyToPDFFileBracker));
            stkPanel2 = (StackPanel)FindName(nameof(stkPanel2));

            // cmbControlMode's SelectionChanged also bubbles, so if this combo box lies inside
            // tbcMain, the same change reaches TbcMain_SelectionChanged after
            // CmbControlMode_SelectionChanged.
            cmbControlMode = (ComboBox)FindName(nameof(cmbControlMode));
            cmbControlMode.SelectionChanged += CmbControlMode_SelectionChanged;

            // btnWriteControlMode gets no handler here.
            btnWriteControlMode = (Button)FindName(nameof(btnWriteControlMode));
            grdControlMode = (Grid)FindName(nameof(grdControlMode));

            // Thirteen rows of text boxes follow, numbered 0 through 12, each using the same
            // thirteen suffix letters in the same order, for 169 boxes in all. No += follows any
            // of them, so a name missing from the XAML does not throw here. The field simply stays
            // null until other code dereferences it.
            tbxEnum0 = (TextBox)FindName(nameof(tbxEnum0));
            tbxB0 = (TextBox)FindName(nameof(tbxB0));
            tbxC0 = (TextBox)FindName(nameof(tbxC0));
            tbxF0 = (TextBox)FindName(nameof(tbxF0));
            tbxG0 = (TextBox)FindName(nameof(tbxG0));
            tbxM0 = (TextBox)FindName(nameof(tbxM0));
            tbxS0 = (TextBox)FindName(nameof(tbxS0));
            tbxA0 = (TextBox)FindName(nameof(tbxA0));
            tbxD0 = (TextBox)FindName(nameof(tbxD0));
            tbxE0 = (TextBox)FindName(nameof(tbxE0));
            tbxH0 = (TextBox)FindName(nameof(tbxH0));
            tbxK0 = (TextBox)FindName(nameof(tbxK0));
            tbxP0 = (TextBox)FindName(nameof(tbxP0));

            tbxEnum1 = (TextBox)FindName(nameof(tbxEnum1));
            tbxB1 = (TextBox)FindName(nameof(tbxB1));
            tbxC1 = (TextBox)FindName(nameof(tbxC1));
            tbxF1 = (TextBox)FindName(nameof(tbxF1));
            tbxG1 = (TextBox)FindName(nameof(tbxG1));
            tbxM1 = (TextBox)FindName(nameof(tbxM1));
            tbxS1 = (TextBox)FindName(nameof(tbxS1));
            tbxA1 = (TextBox)FindName(nameof(tbxA1));
            tbxD1 = (TextBox)FindName(nameof(tbxD1));
            tbxE1 = (TextBox)FindName(nameof(tbxE1));
            tbxH1 = (TextBox)FindName(nameof(tbxH1));
            tbxK1 = (TextBox)FindName(nameof(tbxK1));
            tbxP1 = (TextBox)FindName(nameof(tbxP1));

            tbxEnum2 = (TextBox)FindName(nameof(tbxEnum2));
            tbxB2 = (TextBox)FindName(nameof(tbxB2));
            tbxC2 = (TextBox)FindName(nameof(tbxC2));
            tbxF2 = (TextBox)FindName(nameof(tbxF2));
            tbxG2 = (TextBox)FindName(nameof(tbxG2));
            tbxM2 = (TextBox)FindName(nameof(tbxM2));
            tbxS2 = (TextBox)FindName(nameof(tbxS2));
            tbxA2 = (TextBox)FindName(nameof(tbxA2));
            tbxD2 = (TextBox)FindName(nameof(tbxD2));
            tbxE2 = (TextBox)FindName(nameof(tbxE2));
            tbxH2 = (TextBox)FindName(nameof(tbxH2));
            tbxK2 = (TextBox)FindName(nameof(tbxK2));
            tbxP2 = (TextBox)FindName(nameof(tbxP2));

            tbxEnum3 = (TextBox)FindName(nameof(tbxEnum3));
            tbxB3 = (TextBox)FindName(nameof(tbxB3));
            tbxC3 = (TextBox)FindName(nameof(tbxC3));
            tbxF3 = (TextBox)FindName(nameof(tbxF3));
            tbxG3 = (TextBox)FindName(nameof(tbxG3));
            tbxM3 = (TextBox)FindName(nameof(tbxM3));
            tbxS3 = (TextBox)FindName(nameof(tbxS3));
            tbxA3 = (TextBox)FindName(nameof(tbxA3));
            tbxD3 = (TextBox)FindName(nameof(tbxD3));
            tbxE3 = (TextBox)FindName(nameof(tbxE3));
            tbxH3 = (TextBox)FindName(nameof(tbxH3));
            tbxK3 = (TextBox)FindName(nameof(tbxK3));
            tbxP3 = (TextBox)FindName(nameof(tbxP3));

            tbxEnum4 = (TextBox)FindName(nameof(tbxEnum4));
            tbxB4 = (TextBox)FindName(nameof(tbxB4));
            tbxC4 = (TextBox)FindName(nameof(tbxC4));
            tbxF4 = (TextBox)FindName(nameof(tbxF4));
            tbxG4 = (TextBox)FindName(nameof(tbxG4));
            tbxM4 = (TextBox)FindName(nameof(tbxM4));
            tbxS4 = (TextBox)FindName(nameof(tbxS4));
            tbxA4 = (TextBox)FindName(nameof(tbxA4));
            tbxD4 = (TextBox)FindName(nameof(tbxD4));
            tbxE4 = (TextBox)FindName(nameof(tbxE4));
            tbxH4 = (TextBox)FindName(nameof(tbxH4));
            tbxK4 = (TextBox)FindName(nameof(tbxK4));
            tbxP4 = (TextBox)FindName(nameof(tbxP4));

            tbxEnum5 = (TextBox)FindName(nameof(tbxEnum5));
            tbxB5 = (TextBox)FindName(nameof(tbxB5));
            tbxC5 = (TextBox)FindName(nameof(tbxC5));
            tbxF5 = (TextBox)FindName(nameof(tbxF5));
            tbxG5 = (TextBox)FindName(nameof(tbxG5));
            tbxM5 = (TextBox)FindName(nameof(tbxM5));
            tbxS5 = (TextBox)FindName(nameof(tbxS5));
            tbxA5 = (TextBox)FindName(nameof(tbxA5));
            tbxD5 = (TextBox)FindName(nameof(tbxD5));
            tbxE5 = (TextBox)FindName(nameof(tbxE5));
            tbxH5 = (TextBox)FindName(nameof(tbxH5));
            tbxK5 = (TextBox)FindName(nameof(tbxK5));
            tbxP5 = (TextBox)FindName(nameof(tbxP5));

            tbxEnum6 = (TextBox)FindName(nameof(tbxEnum6));
            tbxB6 = (TextBox)FindName(nameof(tbxB6));
            tbxC6 = (TextBox)FindName(nameof(tbxC6));
            tbxF6 = (TextBox)FindName(nameof(tbxF6));
            tbxG6 = (TextBox)FindName(nameof(tbxG6));
            tbxM6 = (TextBox)FindName(nameof(tbxM6));
            tbxS6 = (TextBox)FindName(nameof(tbxS6));
            tbxA6 = (TextBox)FindName(nameof(tbxA6));
            tbxD6 = (TextBox)FindName(nameof(tbxD6));
            tbxE6 = (TextBox)FindName(nameof(tbxE6));
            tbxH6 = (TextBox)FindName(nameof(tbxH6));
            tbxK6 = (TextBox)FindName(nameof(tbxK6));
            tbxP6 = (TextBox)FindName(nameof(tbxP6));

            tbxEnum7 = (TextBox)FindName(nameof(tbxEnum7));
            tbxB7 = (TextBox)FindName(nameof(tbxB7));
            tbxC7 = (TextBox)FindName(nameof(tbxC7));
            tbxF7 = (TextBox)FindName(nameof(tbxF7));
            tbxG7 = (TextBox)FindName(nameof(tbxG7));
            tbxM7 = (TextBox)FindName(nameof(tbxM7));
            tbxS7 = (TextBox)FindName(nameof(tbxS7));
            tbxA7 = (TextBox)FindName(nameof(tbxA7));
            tbxD7 = (TextBox)FindName(nameof(tbxD7));
            tbxE7 = (TextBox)FindName(nameof(tbxE7));
            tbxH7 = (TextBox)FindName(nameof(tbxH7));
            tbxK7 = (TextBox)FindName(nameof(tbxK7));
            tbxP7 = (TextBox)FindName(nameof(tbxP7));

            tbxEnum8 = (TextBox)FindName(nameof(tbxEnum8));
            tbxB8 = (TextBox)FindName(nameof(tbxB8));
            tbxC8 = (TextBox)FindName(nameof(tbxC8));
            tbxF8 = (TextBox)FindName(nameof(tbxF8));
            tbxG8 = (TextBox)FindName(nameof(tbxG8));
            tbxM8 = (TextBox)FindName(nameof(tbxM8));
            tbxS8 = (TextBox)FindName(nameof(tbxS8));
            tbxA8 = (TextBox)FindName(nameof(tbxA8));
            tbxD8 = (TextBox)FindName(nameof(tbxD8));
            tbxE8 = (TextBox)FindName(nameof(tbxE8));
            tbxH8 = (TextBox)FindName(nameof(tbxH8));
            tbxK8 = (TextBox)FindName(nameof(tbxK8));
            tbxP8 = (TextBox)FindName(nameof(tbxP8));

            tbxEnum9 = (TextBox)FindName(nameof(tbxEnum9));
            tbxB9 = (TextBox)FindName(nameof(tbxB9));
            tbxC9 = (TextBox)FindName(nameof(tbxC9));
            tbxF9 = (TextBox)FindName(nameof(tbxF9));
            tbxG9 = (TextBox)FindName(nameof(tbxG9));
            tbxM9 = (TextBox)FindName(nameof(tbxM9));
            tbxS9 = (TextBox)FindName(nameof(tbxS9));
            tbxA9 = (TextBox)FindName(nameof(tbxA9));
            tbxD9 = (TextBox)FindName(nameof(tbxD9));
            tbxE9 = (TextBox)FindName(nameof(tbxE9));
            tbxH9 = (TextBox)FindName(nameof(tbxH9));
            tbxK9 = (TextBox)FindName(nameof(tbxK9));
            tbxP9 = (TextBox)FindName(nameof(tbxP9));

            tbxEnum10 = (TextBox)FindName(nameof(tbxEnum10));
            tbxB10 = (TextBox)FindName(nameof(tbxB10));
            tbxC10 = (TextBox)FindName(nameof(tbxC10));
            tbxF10 = (TextBox)FindName(nameof(tbxF10));
            tbxG10 = (TextBox)FindName(nameof(tbxG10));
            tbxM10 = (TextBox)FindName(nameof(tbxM10));
            tbxS10 = (TextBox)FindName(nameof(tbxS10));
            tbxA10 = (TextBox)FindName(nameof(tbxA10));
            tbxD10 = (TextBox)FindName(nameof(tbxD10));
            tbxE10 = (TextBox)FindName(nameof(tbxE10));
            tbxH10 = (TextBox)FindName(nameof(tbxH10));
            tbxK10 = (TextBox)FindName(nameof(tbxK10));
            tbxP10 = (TextBox)FindName(nameof(tbxP10));

            tbxEnum11 = (TextBox)FindName(nameof(tbxEnum11));
            tbxB11 = (TextBox)FindName(nameof(tbxB11));
            tbxC11 = (TextBox)FindName(nameof(tbxC11));
            tbxF11 = (TextBox)FindName(nameof(tbxF11));
            tbxG11 = (TextBox)FindName(nameof(tbxG11));
            tbxM11 = (TextBox)FindName(nameof(tbxM11));
            tbxS11 = (TextBox)FindName(nameof(tbxS11));
            tbxA11 = (TextBox)FindName(nameof(tbxA11));
            tbxD11 = (TextBox)FindName(nameof(tbxD11));
            tbxE11 = (TextBox)FindName(nameof(tbxE11));
            tbxH11 = (TextBox)FindName(nameof(tbxH11));
            tbxK11 = (TextBox)FindName(nameof(tbxK11));
            tbxP11 = (TextBox)FindName(nameof(tbxP11));

            tbxEnum12 = (TextBox)FindName(nameof(tbxEnum12));
            tbxB12 = (TextBox)FindName(nameof(tbxB12));
            tbxC12 = (TextBox)FindName(nameof(tbxC12));
            tbxF12 = (TextBox)FindName(nameof(tbxF12));
            tbxG12 = (TextBox)FindName(nameof(tbxG12));
            tbxM12 = (TextBox)FindName(nameof(tbxM12));
            tbxS12 = (TextBox)FindName(nameof(tbxS12));
            tbxA12 = (TextBox)FindName(nameof(tbxA12));
            tbxD12 = (TextBox)FindName(nameof(tbxD12));
            tbxE12 = (TextBox)FindName(nameof(tbxE12));
            tbxH12 = (TextBox)FindName(nameof(tbxH12));
            tbxK12 = (TextBox)FindName(nameof(tbxK12));
            tbxP12 = (TextBox)FindName(nameof(tbxP12));

            // nameof passes the field name itself as the lookup key, so spellings such as
            // tbkCntrolMode and Labelqwert must match the x:Name values exactly.
            tbkCntrolMode = (TextBlock)FindName(nameof(tbkCntrolMode));
            tbcRead = (TabItem)FindName(nameof(tbcRead));
            Labelqwert = (Label)FindName(nameof(Labelqwert));

            // cmbTypeLimiters and cmbTypeLimitersSave are separate combo boxes with separate
            // handlers, so choosing a type in one does not update the other through this wiring.
            cmbTypeLimiters = (ComboBox)FindName(nameof(cmbTypeLimiters));
            cmbTypeLimiters.SelectionChanged += CmbTypeLimiters_SelectionChanged;

            // BtnReadLimitersParameters gets BtnReadLimiters_PreviewMouseDown, while
            // btnReadLimirers further down is stored without a handler; the similar names refer to
            // two different elements.
            BtnReadLimitersParameters = (Button)FindName(nameof(BtnReadLimitersParameters));
            BtnReadLimitersParameters.PreviewMouseDown += BtnReadLimiters_PreviewMouseDown;

            // btnTest reacts to Click only. Unlike the PreviewMouseDown buttons, it ignores right
            // and middle presses and fires only on a completed left click.
            btnTest = (Button)FindName(nameof(btnTest));
            btnTest.Click += BtnTest_Click;

            // The limiter data grid and its two menu items are only stored.
            dgrLimitrs = (DataGrid)FindName(nameof(dgrLimitrs));
            copyToTXTFile = (MenuItem)FindName(nameof(copyToTXTFile));
            copyToPDFFile = (MenuItem)FindName(nameof(copyToPDFFile));
            setLimiresThreshold = (TabItem)FindName(nameof(setLimiresThreshold));
            btnReadLimirers = (Button)FindName(nameof(btnReadLimirers));

            // btnSaveLimirers and btnSaveLimiters further down are two distinct buttons with
            // different Click handlers; their spellings differ by a single letter.
            btnSaveLimirers = (Button)FindName(nameof(btnSaveLimirers));
            btnSaveLimirers.Click += BtnSaveLimirers_Click;

            // Each of five quantities gets a pair of text boxes, one for a value read and one for
            // a value to save, and no handler is attached to any of them here.
            tbxLimiterCurrentRead = (TextBox)FindName(nameof(tbxLimiterCurrentRead));
            tbxLimiterCurrentSave = (TextBox)FindName(nameof(tbxLimiterCurrentSave));
            tbxLimiterVoltageRead = (TextBox)FindName(nameof(tbxLimiterVoltageRead));
            tbxLimiterVoltageSave = (TextBox)FindName(nameof(tbxLimiterVoltageSave));
            tbxLimiterMagneticFieldRead = (TextBox)FindName(nameof(tbxLimiterMagneticFieldRead));
            tbxLimiterMagneticFieldSave = (TextBox)FindName(nameof(tbxLimiterMagneticFieldSave));
            tbxLimiterUbbalanceRead = (TextBox)FindName(nameof(tbxLimiterUbbalanceRead));
            tbxLimiterUbbalanceSave = (TextBox)FindName(nameof(tbxLimiterUbbalanceSave));
            tbxLimiterTemperatureRead = (TextBox)FindName(nameof(tbxLimiterTemperatureRead));
            tbxLimiterTemperatureSave = (TextBox)FindName(nameof(tbxLimiterTemperatureSave));

            // The save tab and its label are stored without handlers.
            tbcSave = (TabItem)FindName(nameof(tbcSave));
            LabelSave = (Label)FindName(nameof(LabelSave));

            cmbTypeLimitersSave = (ComboBox)FindName(nameof(cmbTypeLimitersSave));
            cmbTypeLimitersSave.SelectionChanged += CmbTypeLimitersSave_SelectionChanged;

            // btnSaveLimiters gets both handlers. The preview handler runs first, on the press of
            // any mouse button, and the Click handler runs only after a completed left click.
            btnSaveLimiters = (Button)FindName(nameof(btnSaveLimiters));
            btnSaveLimiters.Click += BtnSaveLimiters_Click;
            btnSaveLimiters.PreviewMouseDown += BtnSaveLimiters_PreviewMouseDown;

            // btnDecodeScriptSample reacts to Click only.
            btnDecodeScriptSample = (Button)FindName(nameof(btnDecodeScriptSample));
            btnDecodeScriptSample.Click += BtnDecodeScriptSample_Click;

            // cmbAction has no SelectionChanged handler, so its selection is only read when other
            // code asks for it.
            cmbAction = (ComboBox)FindName(nameof(cmbAction));

            // tbxAttribut3 gets the most handlers of the attribute boxes. IsEnabledChanged also
            // fires when a parent's IsEnabled changes, TextChanged fires on every edit including
            // programmatic assignments to Text, and LostFocus fires once when focus leaves.
            tbxAttribut3 = (TextBox)FindName(nameof(tbxAttribut3));
            tbxAttribut3.IsEnabledChanged += TbxAttribut3_IsEnabledChanged;
            tbxAttribut3.TextChanged += TbxAttribut3_TextChanged;
            // For typed input, TextChanged runs for each character before LostFocus. Typing 12
            // makes TbxAttribut3_TextChanged see 1 and then 12 before TbxAttribut3_LostFocus sees
            // 12.
            tbxAttribut3.LostFocus += TbxAttribut3_LostFocus;

            // The RV boxes for attributes 3, 4 and 5 get LostFocus handlers, while those for 6 and
            // 7 get none.
            tbxAttribut3RV = (TextBox)FindName(nameof(tbxAttribut3RV));
            tbxAttribut3RV.LostFocus += TbxAttribut3RV_LostFocus;

            // The result boxes and the dimension boxes have no handlers.
            tbx3ResultRead = (TextBox)FindName(nameof(tbx3ResultRead));
            tbx4ResultRead = (TextBox)FindName(nameof(tbx4ResultRead));
            tbx5ResultRead = (TextBox)FindName(nameof(tbx5ResultRead));
            tbx6ResultRead = (TextBox)FindName(nameof(tbx6ResultRead));
            tbx7ResultRead = (TextBox)FindName(nameof(tbx7ResultRead));
            tbx11ResultRead = (TextBox)FindName(nameof(tbx11ResultRead));
            tbxAttribut3Dimension = (TextBox)FindName(nameof(tbxAttribut3Dimension));

            // Attributes 4 and 5 follow the pattern of attribute 3, but without the TextChanged
            // and IsEnabledChanged handlers.
            tbxAttribut4 = (TextBox)FindName(nameof(tbxAttribut4));
            tbxAttribut4.LostFocus += TbxAttribut4_LostFocus;

            tbxAttribut4RV = (TextBox)FindName(nameof(tbxAttribut4RV));
            tbxAttribut4RV.LostFocus += TbxAttribut4RV_LostFocus;

            tbxAttribut4Dimension = (TextBox)FindName(nameof(tbxAttribut4Dimension));

            tbxAttribut5 = (TextBox)FindName(nameof(tbxAttribut5));
            tbxAttribut5.LostFocus += TbxAttribut5_LostFocus;

            tbxAttribut5RV = (TextBox)FindName(nameof(tbxAttribut5RV));
            tbxAttribut5RV.LostFocus += TbxAttribut5RV_LostFocus;

            tbxAttribut5Dimension = (TextBox)FindName(nameof(tbxAttribut5Dimension));

            // From attribute 6 on, only the value box gets LostFocus. labelMode is looked up in
            // this block but is only stored.
            tbxAttribut6 = (TextBox)FindName(nameof(tbxAttribut6));
            tbxAttribut6.LostFocus += TbxAttribut6_LostFocus;

            tbxAttribut6RV = (TextBox)FindName(nameof(tbxAttribut6RV));
            tbxAttribut6Dimension = (TextBox)FindName(nameof(tbxAttribut6Dimension));
            labelMode = (Label)FindName(nameof(labelMode));

            tbxAttribut7 = (TextBox)FindName(nameof(tbxAttribut7));
            tbxAttribut7.LostFocus += TbxAttribut7_LostFocus;

            tbxAttribut7RV = (TextBox)FindName(nameof(tbxAttribut7RV));
            tbxAttribut7Dimension = (TextBox)FindName(nameof(tbxAttribut7Dimension));
            // tbxAttribut8 and tbxAttribut10 get no handlers.
            tbxAttribut8 = (TextBox)FindName(nameof(tbxAttribut8));
            tbxAttribut10 = (TextBox)FindName(nameof(tbxAttribut10));
            // typeAction is only stored, while typeAction1 gets a SelectionChanged handler; they
            // are separate combo boxes.
            typeAction = (ComboBox)FindName(nameof(typeAction));

            typeAction1 = (ComboBox)FindName(nameof(typeAction1));
            typeAction1.SelectionChanged += TypeAction1_SelectionChanged;

            // The graph tab and the image are the last lookups, and the image's Source is not set
            // here.
            tbcGraph = (TabItem)FindName(nameof(tbcGraph));
            mainImage = (Image)FindName(nameof(mainImage));
        }

        #endregion Layout
    }
}
