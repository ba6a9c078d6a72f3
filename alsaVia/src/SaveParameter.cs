/*
 * Keeps the program's settings in a Windows INI file named Spodes.ini under a SyretecSpodes folder
 * in the user's Documents folder, reading and writing them through the kernel32 profile-string
 * functions. It also creates the working folders and the empty CopyFile.xml and ManualCopyFile.xml
 * files in that folder. The static field pathFileIni is shared state: OpenMayDocument(),
 * OpenMayDocumentOLD or CreateInitFile must set it before the one-argument GetPrivateString,
 * SetParametersIniFile(key, value) or CompareIniAppConfigFile use it. Every key lives in the
 * single section "appSetting", and the key set of DictionaryDefault decides which keys are
 * defaulted, read by name and copied into the executable's configuration.
 */
using System;
using System.Collections .Generic ;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace alsaVia
{
    /// <summary>
    /// Static helper class with no instance state; all paths are built by string concatenation with
    /// backslashes, so they assume Windows path syntax.
    /// </summary>
    public class SaveParameter
    {
        /// <summary>
        /// Starts with a backslash so it can be appended straight to a folder path that has no
        /// trailing separator, for example Documents\SyretecSpodes + \Spodes.ini.
        /// </summary>
        public static string nameFile = @"\Spodes.ini";
        /// <summary>
        /// Bare file name without the separator, compared with FileInfo.Name in ExistFileIni.
        /// </summary>
        public static string nameFileCompare = "Spodes.ini";
        /// <summary>
        /// Full path of the INI file used by the overloads that take no path; it stays empty until
        /// one of the path-building methods assigns it.
        /// </summary>
        public static string pathFileIni = string.Empty;
        /// <summary>
        /// Set by OpenMayDocumentOLD and CreatePathSpodesIni; no method here reads it.
        /// </summary>
        public static string pathFileSpodes = string.Empty;
        /// <summary>
        /// Win32 GetPrivateProfileString: copies the value of key in section into buffer, at most
        /// size - 1 characters, and returns the number copied. With def null a missing key or file
        /// leaves the buffer empty.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        public static extern int GetPrivateString(string section, string key, string def, StringBuilder buffer, int size, string path);
        /// <summary>
        /// Win32 WritePrivateProfileString: writes key=str under section and creates the file and
        /// the section when they do not exist yet.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        public static extern int WritePrivateString(string section, string key, string str, string path);
        //Создание словаря  основных параметров конфигурационных со значениями по умолчанию.
        public static Dictionary<string,string> DictionaryDefault()
        {
            // A new dictionary is built on every call, so callers may change it freely; its keys
            // decide what DefaultParameters writes, what readValueparameters accepts and what
            // CompareIniAppConfigFile copies.
            return new Dictionary<string, string>() {
                {"Serialport",string.Empty},
                {"Baudrate","9600"},
                {"Parity","Нет контроля"},
                {"Byte","8"},
                {"Stopbyte","1"},
                {"Physicalserver",string.Empty},
                {"Logicalserver","1"},
                {"ClientAdress","48"},
                {"AccessLevel","Конфигурирование"},
                {"Password","2222222222222222"},
                {"PasswordRead","111111"},
                { "DtrEnable","Выключен" },
                { "RtsEnable","Выключен" },
                {"TimeoutBetweenOctets","1000"},
                {"TimeoutOfInactivit","1000"},
                {"Deviation","180" },
                { "Status", "FF" },
                { "disableTransferWinterSummer", "00" },
                { "StatusPeriodBegin", "FF" },
                { "StatusPeriodEnd", "FF" },
                { "InitialString", @"7,0,1" },
                { "PhoneNumber", string.Empty },
                { "TimeToDial", @"60" },
                { "GsmTimeOktets",@"1000"},
                {"GsmTimeoutOfInactivit",@"1000"},
                { "IpAdressClienta", string.Empty },
                {"IpPortClienta",string.Empty },
                {"IpAdressServer",string.Empty },
                {"IpPortServer",string.Empty },
                {"TimeCreateSoket",@"60000" },
                {"IpTimeoutOfInactivit",@"1000"},
                {"IpTimeoutBetweenOctets",@"1000"},
                { "NameSMTPServer", "mail.vendor.example" },
                { "SendTo", string.Empty },
                { "SendFrom", string.Empty },
                { "PortSMTPsernver", "465" },
                { "EncryptionMechanism", "SSL" },
                {"NumberAttemp","0"},

            };
        }
        //Создание словаря  параметров настроек почты конфигурационных со значениями по умолчанию.
        public static Dictionary<string, string> DictionaryMailParameters()
        {
            // Contains PswdMail, which is not in DictionaryDefault, so readValueparameters returns
            // an empty string for it; it has to be read with GetPrivateString instead.
            return new Dictionary<string, string>()
            {
                { "NameSMTPServer", "mail.vendor.example" },
                { "SendTo", "support@vendor.example" },
                { "SendFrom", string.Empty },
                { "PortSMTPsernver", "465" },
                { "EncryptionMechanism", "SSL" },
                { "PswdMail","pswd"},
            };
        }
        //Определение и создание папки для сохранение файла ini
        public static string OpenMayDocument()
        {
            try
            {
                // SpecialFolder.Personal resolves to the user's Documents folder on Windows.
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pathIni = myDocumentPath + @"\SyretecSpodes";
                pathFileIni = pathIni + nameFile;
                DirectoryInfo directoryInfo = new DirectoryInfo(pathIni);
                if (!directoryInfo.Exists)
                {
                    // Create also creates any missing parent folders and does nothing when the
                    // folder already exists.
                    directoryInfo.Create();
                }
                return pathIni;
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), @"SyretecSpodes " + @"OpenMayDocument");
                // An empty string signals failure to the caller; the message box has already been
                // shown by then.
                return string.Empty;
            }
        }

        //Определение и создание папки для сохранение файла ini
        public static string OpenMayDocumentOLD(string nameCreateFolder)
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Nests the named folder under SyretecSpodes, so the INI path set below points
                // inside that subfolder rather than at the shared root file.
                string pathIni = myDocumentPath + @"\SyretecSpodes\" + nameCreateFolder;
                pathFileIni = pathIni + nameFile;
                // Both shared paths end up on the same file in the subfolder.
                pathFileSpodes = pathIni + nameFile;
                DirectoryInfo directoryInfo = new DirectoryInfo(pathIni);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                // An empty return means the folder is still reported missing after the creation
                // attempt.
                if (!directoryInfo.Exists)
                {
                    return string.Empty;
                }
                else
                {
                    return pathIni;
                }
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), nameCreateFolder + " " + @"OpenMayDocument");
                return string.Empty;
            }
        }
        public static void CreatePathSpodesIni()
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Only sets the path string; neither the folder nor the file is created here.
                pathFileSpodes = myDocumentPath + @"\SyretecSpodes\Spodes.ini";
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(),  @"CreatePathSpodesIni");
            }
        }
        public static string OpenMayDocument(string nameCreateFolder)
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Same nesting as OpenMayDocumentOLD, but the shared INI paths are left untouched.
                string pathMayFile = myDocumentPath + @"\SyretecSpodes\" + nameCreateFolder;
                DirectoryInfo directoryInfo = new DirectoryInfo(pathMayFile);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                // Both branches return the folder path, so an empty string comes back only from
                // the catch block.
                if (!directoryInfo.Exists)
                {
                    return pathMayFile;
                }
                else
                {
                    return pathMayFile;
                }
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), nameCreateFolder + " " + @"OpenMayDocument");
                return string.Empty;
            }
        }
        //Опрделяем существование файла CopyFile.xml  для хранения  списка файлов конфигурования 
        public static bool ExistFileCopyFile()
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The folder is not created here; if SyretecSpodes is missing, File.Exists just
                // returns false.
                string pathFileXml = myDocumentPath + @"\SyretecSpodes\" + @"CopyFile.xml";
                if (File.Exists(pathFileXml))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SystemException error)
            {
                // The error is logged and shown only when a logger has been set up; without one
                // the failure is silent and the result is false.
                if (DefinitionLibrary.BasicClass.logger != null)
                {
                    DefinitionLibrary.BasicClass.logger.Error(error.Message + error.Source + error.StackTrace.ToString() + " SaveParameters " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString() + " SaveParameters " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return false;
            }
        }
        //Определяем существование папки измерений и создаём её при отсутствии
        public static string ExistDirectoey(string measurement)
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                DirectoryInfo dir = new DirectoryInfo(myDocumentPath + @"\SyretecSpodes\");
                // measurement is used as a search pattern for GetDirectories, so a name containing
                // wildcards can match other folders. If SyretecSpodes itself is missing this
                // throws, and the catch returns an empty string.
                if (dir.GetDirectories(measurement).Length != 0)
                {
                    if (measurement == "VersionPdf")
                    {
                        DefinitionLibrary.BasicClass.folderVersionPdf = myDocumentPath + @"\SyretecSpodes\" + measurement;
                    }
                    else
                    {
                        // For any existing folder other than VersionPdf, the stored measurement
                        // folder is the fixed Measurement folder, not the folder named by the
                        // argument.
                        DefinitionLibrary.BasicClass.folderMeasurement = myDocumentPath + @"\SyretecSpodes\Measurement";
                    }
                    return myDocumentPath + @"\SyretecSpodes\" + measurement;
                }
                else
                {
                    // Reached when no matching folder was found; the folder is created and the
                    // matching BasicClass field is set.
                    DirectoryInfo dirInfoMeasurement = new DirectoryInfo(myDocumentPath + @"\SyretecSpodes\" + measurement);
                    if (!dirInfoMeasurement.Exists)
                    {
                        dirInfoMeasurement.Create();
                        if (measurement == "VersionPdf")
                        {
                            DefinitionLibrary.BasicClass.folderVersionPdf = myDocumentPath + @"\SyretecSpodes\" + measurement;
                        }
                        else
                        {
                            DefinitionLibrary.BasicClass.folderMeasurement = myDocumentPath + @"\SyretecSpodes\" + measurement;
                        }
                    }

                    // An empty result here means the folder was just created, so callers cannot
                    // tell this case from a failure by the return value alone.
                    return string.Empty;
                }
            }
            catch (SystemException error)
            {
                if (DefinitionLibrary.BasicClass.logger != null)
                {
                    DefinitionLibrary.BasicClass.logger.Error(error.Message + error.Source + error.StackTrace.ToString() + " SaveParameters " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString() + " SaveParameters " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return string.Empty;
            }
        }
        //Опрделяем существование файла ManualCopyFile.xml  для хранения  списка файлов конфигурования ручного считывания прибора
        public static bool ExistManualFileCopyFile()
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Same check as ExistFileCopyFile, for the manual-reading list.
                string pathFileXml = myDocumentPath + @"\SyretecSpodes\" + @"ManualCopyFile.xml";
                if (File.Exists(pathFileXml))
                {

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SystemException error)
            {
                if (DefinitionLibrary.BasicClass.logger != null)
                {
                    DefinitionLibrary.BasicClass.logger.Error(error.Message + error.Source + error.StackTrace.ToString() + " SaveParameters " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString() + " SaveParameters " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return false;
            }
        }
        //Поиск файла в разные директории
        public static int ExistFileIni(string pathDirectory)
        {
            // No try block: a missing folder makes GetFiles throw to the caller.
            DirectoryInfo dir = new DirectoryInfo(pathDirectory);
            FileInfo[] files = dir.GetFiles();
            int countSpodesFile = 0;
            foreach (FileInfo item in files)
            {
                // Ordinal, case-sensitive comparison. Because of the break, the result is only
                // ever 0 or 1, e.g. a folder holding Spodes.ini and other files yields 1.
                if (item.Name == nameFileCompare)
                {
                    countSpodesFile++;
                    break;
                }
            }//foreach (FileInfo item in files)
            return countSpodesFile;
        }
        public static string CreateInitFile(string pathDirectory)
        {
            // pathDirectory must not end with a separator, because nameFile already starts with
            // one.
            string pathFilesIni = pathDirectory + nameFile;
            // Repoints the shared INI path whether or not the file is created below.
            pathFileIni = pathFilesIni;
            if (File.Exists(pathFilesIni) == false)
            {
                // Creates a zero-length file; values are filled in later by WritePrivateString. No
                // try block here, so I/O errors reach the caller.
                FileStream fileStream = File.Create(pathFilesIni);
                fileStream.Close();
                fileStream.Dispose();
            }
            return pathFilesIni;
        }
        //Определение и создание  файла CopyFile.xml для хранения  списка файлов конфигурования 
        public static string CreateXmlCopyFile()
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string pathFilesIni = myDocumentPath + @"\SyretecSpodes" + @"\CopyFile.xml";
                // An existing file is kept as it is; only a missing one is created empty.
                if (File.Exists(pathFilesIni) == false)
                {
                    FileStream fileStream = File.Create(pathFilesIni);
                    fileStream.Close();
                    fileStream.Dispose();
                }
                return pathFilesIni;
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "CreateXmlCopyFile() CopyFile.xml ");
                return string.Empty;
            }
        }
        //Определение и создание  файла ManualCopyFile.xml для хранения  списка файлов конфигурования ручного считывания прибора
        public static string CreateXmlManualCopyFile()
        {
            try
            {
                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Assumes the SyretecSpodes folder exists; otherwise File.Create throws and the
                // catch returns an empty string.
                string pathFilesIni = myDocumentPath + @"\SyretecSpodes\" + @"ManualCopyFile.xml";
                if (File.Exists(pathFilesIni) == false)
                {
                    FileStream fileStream = File.Create(pathFilesIni);
                    fileStream.Close();
                    fileStream.Dispose();
                }
                return pathFilesIni;
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "CreateXmlManualCopyFile ManualCopyFile.xml");
                return string.Empty;
            }
        }
        //Определение и создание  файла по заданному пути для хранения  списка файлов конфигурования 
        public static string CreateXmlCopyFile(string pathFile)
        {
            try
            {
                // pathFile is a full file path; its folder is not created here.
                if (File.Exists(pathFile) == false)
                {
                    FileStream fileStream = File.Create(pathFile);
                    fileStream.Close();
                    fileStream.Dispose();
                }
                return pathFile;
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "CreateXmlCopyFile " + pathFile );
                return string.Empty;
            }
        }
        //Создание файла параметра конфигурации со значениями по умолчанию.
        public static void DefaultParameters(string pathIniFile)
        {
            Dictionary<string, string> parameters = DictionaryDefault();
            try
            {
                foreach (var item in parameters)
                {
                    // Writes every default key unconditionally, so values already in the file are
                    // overwritten. Compare DefaultAddMailParameters, which fills only empty keys.
                    WritePrivateString("appSetting", item.Key, item.Value, pathIniFile);
                }
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "DefaultParameters" + pathIniFile);
            }
        }
        //Создание файла параметра почты со значениями по умолчанию.
        public static void DefaultAddMailParameters(string pathIniFile)
        {
            Dictionary<string, string> parameters = DictionaryMailParameters();
            try
            {
                foreach (var item in parameters)
                {
                    // pathIniFile is a folder here, and nameFile is appended to it. A key that is
                    // missing and a key stored with an empty value both read as empty, so both
                    // receive the default.
                    if (string.IsNullOrEmpty(GetPrivateString(item.Key.ToString(), pathIniFile + nameFile)))
                    { WritePrivateString("appSetting", item.Key, item.Value, pathIniFile + nameFile); }
                }
            }
            catch (SystemException error)
            {
                System.Windows.MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "DefaultAddMailParameters" + pathIniFile);
            }
        }
        //Чтение всех параметров конфигурационного файла
        public static void readStuctIniFile(string pathIniFile)
        {
            string pathConfigiguriniFile = string.Empty;
            // Appends the same \Spodes.ini as nameFile, so pathIniFile is again a folder path.
            pathConfigiguriniFile = pathIniFile+ @"\Spodes.ini";
            int intSize = 256;
            string strBuffer;
            Dictionary<string, string> parameters = DictionaryDefault();
            try
            {
                foreach (var item in parameters)
                {
                    StringBuilder stbBuffer = new StringBuilder(intSize);
                    // Each value is read into a 256-character buffer, so longer values are cut to
                    // 255 characters.
                    GetPrivateString("appSetting", item.Key.ToString(), null, stbBuffer, intSize, pathConfigiguriniFile);
                    strBuffer = stbBuffer.ToString();
                }
            }
            catch (SystemException error)
            {
                MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "ВНИМАНИЕ!!! readStuctIniFile " + pathIniFile);
            }
        }
        //Прочитать настройки по заданым параметрам
        public static string readValueparameters(string pathIniFile, string nameParameters)
        {
            string pathConfigiguriniFile = string.Empty;
            // pathIniFile is the folder; the file name with its leading backslash is added here.
            pathConfigiguriniFile = pathIniFile+ nameFile;
            int intSize = 256;
            string strBuffer;
            Dictionary<string, string> parameters = DictionaryDefault();
            try
            {
                foreach (var item in parameters)
                {
                    // Exact, case-sensitive match against the default key set. A name outside that
                    // set, such as PswdMail, skips the loop and ends at the empty-string return.
                    if (item.Key.ToString() == nameParameters)
                    {
                        StringBuilder stbBuffer = new StringBuilder(intSize);
                        // With a null default, a key that is missing from the file reads as an
                        // empty string, not as the value in DictionaryDefault. For example,
                        // Baudrate missing from the file returns an empty string, not 9600.
                        GetPrivateString("appSetting", item.Key.ToString(), null, stbBuffer, intSize, pathConfigiguriniFile);
                        strBuffer = stbBuffer.ToString();
                        return strBuffer;
                    }
                }
                return string.Empty;
            }
            catch (SystemException error)
            {
                MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "ВНИМАНИЕ!!!");
                return string.Empty;
            }
        }
        //записать настройки для заданых параметров в ini файл
        public static void SetParametersIniFile(string key, string Value)
        {
            // Writes to whatever pathFileIni currently holds; while it is still empty, the Windows
            // API treats the target as a bare file name rather than this folder.
            WritePrivateString("appSetting", key, Value, pathFileIni);
        }
        public static void SetParametersIniFile(string key, string Value, string pathFileIniX)
        {
            // Same write, but to an explicit full file path instead of the shared one.
            WritePrivateString("appSetting", key, Value, pathFileIniX);
        }
        //Синхронизуем данные файлов и конфигурационного файла
        public static void CompareIniAppConfigFile()
        {
            //задаем список свойст для обработки из файла Ini в конфиг
            Dictionary<string, string> parameters = DictionaryDefault();
            string pathConfigFile = string.Empty;
            string pathIniFile = string.Empty;
            try
            {
                // ConfigurationUserLevel.None opens the executable's own .config file, not a
                // per-user file.
                Configuration configOld = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                foreach (var item in parameters)
                {
                    // Uses the one-argument overload, so the values come from the file at
                    // pathFileIni.
                    string pathUseKeyconfig = GetPrivateString(item.Key.ToString());
                    string key = item.Key.ToString();
                    // The indexer returns null for a key the .config file does not declare; the
                    // assignment then throws NullReferenceException, which lands in the catch
                    // below.
                    configOld.AppSettings.Settings[item.Key].Value = pathUseKeyconfig;
                    
                }
                // Modified mode saves only settings whose values changed.
                configOld.Save(ConfigurationSaveMode.Modified);
                // Without the refresh, later reads through ConfigurationManager.AppSettings in
                // this process would still return the cached old values.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (SystemException error)
            {

                string myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // On any failure the shared path is reset to the root
                // Documents\SyretecSpodes\Spodes.ini, and that file is deleted, which forces it to
                // be rebuilt on the next start.
                pathFileIni = myDocumentPath + @"\SyretecSpodes" + nameFile;
                // File.Delete does not throw when the file is absent, but it can throw from inside
                // this catch for a locked file or a missing permission.
                File.Delete(pathFileIni);
                MessageBox.Show(error.Message + error.Source + error.StackTrace.ToString(), "Для синхронизации данных требуется перезагрузка программы ВНИМАНИЕ!!!");
            }
        }
        //Прочитать настройки
        public static string GetPrivateString(string aKey)
        {
            // Overload chosen by argument count: this one wraps the extern call with the shared
            // path and a 256-character buffer, so values over 255 characters are cut.
            StringBuilder temp = new StringBuilder(256);
            GetPrivateString("appSetting", aKey, null, temp, 256, pathFileIni);
            return temp.ToString();
        }
       
        public static string GetPrivateString(string aKey, string pathFileIniX)
        {
            StringBuilder temp = new StringBuilder(256);
            // Same read from an explicit file path; a missing key or file returns an empty string.
            GetPrivateString("appSetting", aKey, null, temp, 256, pathFileIniX);
            return temp.ToString();
        }
       
        public static void CreatFinalReportAsposePDF(List<DefinitionLibrary.ForFinalReport> listForFinalReport, string pathPowerFolder, string pathVectorFolder)
        {
        }
    }
}
