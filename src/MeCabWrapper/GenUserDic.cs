/*
 * Keeps a per-user copy of a bundled MeCab dictionary and compiles a user dictionary from noun
 * rows appended to a CSV file. The constructor finds the bundled "ipadic" folder beside the
 * assembly and copies seven dictionary files into a folder under roaming application data when
 * they are missing there or older. If any copy is still absent, it falls back to the bundled
 * folder with empty CSV and dictionary paths. The add methods append Shift-JIS rows to user.csv,
 * the three generate methods compile it into user.dic, and deleteDictionary removes both files.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Security.Policy;

namespace MeCabWrapper
{
    class GenUserDic : IDisposable
    {
        /// <summary>
        /// Delegate shape of the native mecab_dict_index export, used by generateDictionaryDyn; its
        /// Cdecl convention and (argc, argv) pair must match the export.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void d_mecab_dict_index(int argc, string[] argv);

        /// <summary>
        /// The same export bound under the 32-bit and 64-bit library names; DllImport loads a
        /// library on its first call, so only the one generateDictionary picks for the process
        /// bitness is loaded.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("libmecab.dll", EntryPoint = "mecab_dict_index", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void mecab_dict_index(Int32 argc, string[] argv);
            [DllImport("libmecab64.dll", EntryPoint = "mecab_dict_index", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void mecab_dict_index64(Int32 argc, string[] argv);
        }
        /// <summary>
        /// Bundled dictionary folder: source of the copied files, fallback dictionary folder, and
        /// current directory while a build runs.
        /// </summary>
        public string myPath
        {
            get;
            set;
        }
        /// <summary>
        /// Full path of the indexer library matching the process bitness, passed as argv[0] and
        /// loaded directly by generateDictionaryDyn.
        /// </summary>
        public string libPath
        {
            get;
            set;
        }
        public string exePath
        {
            get;
            set;
        }
        /// <summary>
        /// Per-user dictionary folder, replaced by myPath when the copy into it is incomplete.
        /// </summary>
        public string applintPath
        {
            get;
            set;
        }
        /// <summary>
        /// An empty string marks the disabled state, which every method tests through Length, so
        /// this must never be set to null.
        /// </summary>
        public string csvPath
        {
            get;
            set;
        }
        public string userdicPath
        {
            get;
            set;
        }
        public GenUserDic()
        {
            Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Assembly.CodeBase is a file URI and Uri.LocalPath turns it into a file-system path;
            // an assembly at C:\app\MeCabWrapper.dll gives C:\app\ipadic.
            myPath = System.IO.Path.GetDirectoryName(new System.Uri(myAssembly.CodeBase).LocalPath) + "\\ipadic";
            if (Environment.Is64BitProcess) {
                libPath = myPath + "\\libmecab64.dll";
            } else {
                libPath = myPath + "\\libmecab.dll";
            }
            exePath = myPath + "\\mecab-dict-index.exe";
            applintPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ayaki\ipadic";
            // CreateDirectory also creates missing parent folders and does nothing if the folder
            // exists; the Exists check decides between the per-user copy and the fallback.
            System.IO.Directory.CreateDirectory(applintPath);
            if (System.IO.Directory.Exists(applintPath)) {
                csvPath = System.IO.Path.Combine(applintPath, "user.csv");
                userdicPath = System.IO.Path.Combine(applintPath, "user.dic");
                // All seven files follow one rule: copy when absent, otherwise overwrite only when
                // the bundled file's last-write time is later. So a newer shipped dictionary
                // replaces the user copy, while a user copy written after the bundled file is
                // kept.
                if ( ! System.IO.File.Exists(applintPath + @"\matrix.bin")) {
                    System.IO.File.Copy(myPath + @"\matrix.bin",  applintPath + @"\matrix.bin");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\matrix.bin");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\matrix.bin");
                    if ( userDate < myDate ) {
                        System.IO.File.Copy(myPath + @"\matrix.bin", applintPath + @"\matrix.bin", true);
                    }
                }
                if (!System.IO.File.Exists(applintPath + @"\sys.dic")) {
                    System.IO.File.Copy(myPath +   @"\sys.dic",   applintPath + @"\sys.dic");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\sys.dic");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\sys.dic");
                    if (userDate < myDate) {
                        System.IO.File.Copy(myPath + @"\sys.dic", applintPath + @"\sys.dic", true);
                    }
                }
                if (!System.IO.File.Exists(applintPath + @"\unk.dic")) {
                    System.IO.File.Copy(myPath +   @"\unk.dic",   applintPath + @"\unk.dic");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\unk.dic");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\unk.dic");
                    if (userDate < myDate) {
                        System.IO.File.Copy(myPath + @"\unk.dic", applintPath + @"\unk.dic", true);
                    }
                }
                if (!System.IO.File.Exists(applintPath + @"\char.bin")) {
                    System.IO.File.Copy(myPath +   @"\char.bin",  applintPath + @"\char.bin");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\char.bin");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\char.bin");
                    if (userDate < myDate) {
                        System.IO.File.Copy(myPath + @"\char.bin", applintPath + @"\char.bin", true);
                    }
                }
                if (!System.IO.File.Exists(applintPath + @"\AUTHORS")) {
                    System.IO.File.Copy(myPath +   @"\AUTHORS",   applintPath + @"\AUTHORS");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\AUTHORS");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\AUTHORS");
                    if (userDate < myDate) {
                        System.IO.File.Copy(myPath + @"\AUTHORS", applintPath + @"\AUTHORS", true);
                    }
                }
                if (!System.IO.File.Exists(applintPath + @"\COPYING")) {
                    System.IO.File.Copy(myPath +   @"\COPYING",   applintPath + @"\COPYING");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\COPYING");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\COPYING");
                    if (userDate < myDate) {
                        System.IO.File.Copy(myPath + @"\COPYING", applintPath + @"\COPYING", true);
                    }
                }
                if (!System.IO.File.Exists(applintPath + @"\dicrc")) {
                    System.IO.File.Copy(myPath +   @"\dicrc",   applintPath + @"\dicrc");
                } else {
                    DateTime userDate = System.IO.File.GetLastWriteTime(applintPath + @"\dicrc");
                    DateTime myDate = System.IO.File.GetLastWriteTime(myPath + @"\dicrc");
                    if (userDate < myDate) {
                        System.IO.File.Copy(myPath + @"\dicrc", applintPath + @"\dicrc", true);
                    }
                }
                // If any of the seven copies is missing, the bundled folder is used and both file
                // paths become empty, so no rows are written or compiled afterwards.
                if (!System.IO.File.Exists(applintPath + @"\matrix.bin") ||
                    ! System.IO.File.Exists(applintPath + @"\sys.dic") ||
                    ! System.IO.File.Exists(applintPath + @"\unk.dic") ||
                    ! System.IO.File.Exists(applintPath + @"\char.bin") ||
                    ! System.IO.File.Exists(applintPath + @"\AUTHORS") ||
                    ! System.IO.File.Exists(applintPath + @"\COPYING") ||
                    ! System.IO.File.Exists(applintPath + @"\dicrc")) {
                    applintPath = myPath;
                    csvPath = "";
                    userdicPath = "";
                }
            } else {
                applintPath = myPath;
                csvPath = "";
                userdicPath = "";
            }
        }

        /// <summary>
        /// Does nothing for a path already cleared by the fallback.
        /// </summary>
        public void deleteDictionary()
        {
            if (csvPath.Length != 0) {
                if (System.IO.File.Exists(csvPath)) {
                    System.IO.File.Delete(csvPath);
                }
            }
            if (userdicPath.Length != 0) {
                if (System.IO.File.Exists(userdicPath)) {
                    System.IO.File.Delete(userdicPath);
                }
            }
        }
        public void addNounElement(string sNoun, string sYomi)
        {
            //sNounは名詞
            if (sNoun.Length != 0 && csvPath.Length != 0) {
                // Nothing is written when sNoun is empty or the path is disabled, and sYomi is not
                // checked. The file is opened in append mode, created if absent, in Shift-JIS to
                // match the indexer's -f shift-jis option, and closed after each row.
                using (StreamWriter sw = new StreamWriter(csvPath, true, System.Text.Encoding.GetEncoding("shift_jis"))) {
                    sw.Write(sNoun);
                    sw.Write(",1285,1285,3000,名詞,一般,*,要素,*,*,");
                    sw.Write(sNoun);
                    sw.Write(",");
                    sw.Write(sYomi);
                    sw.Write(",");
                    sw.Write(sYomi);
                    sw.Write("\r\n");
                    sw.Flush();
                    sw.Close();
                }
            }
        }
        /// <summary>
        /// Example: addNoun("東京", "トウキョウ") appends 東京,1285,1285,3000,名詞,一般,*,*,*,*,東京,トウキョウ,トウキョウ
        /// and CRLF, that is the surface form, three fixed numbers, fixed part-of-speech columns,
        /// the noun again, and the reading twice. addNounElement differs only in writing 要素 in the
        /// eighth column.
        /// </summary>
        public void addNoun(string sNoun, string sYomi)
        {
            //sNounは名詞
            if (sNoun.Length != 0 && csvPath.Length != 0) {
                using (StreamWriter sw = new StreamWriter(csvPath, true, System.Text.Encoding.GetEncoding("shift_jis"))) {
                    sw.Write(sNoun);
                    sw.Write(",1285,1285,3000,名詞,一般,*,*,*,*,");
                    sw.Write(sNoun);
                    sw.Write(",");
                    sw.Write(sYomi);
                    sw.Write(",");
                    sw.Write(sYomi);
                    sw.Write("\r\n");
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Builds user.dic by calling mecab_dict_index in-process. Returns "user.dic" only if the
        /// file exists afterwards, otherwise "". The paths are kept, so a later build after adding
        /// entries writes user.dic again.
        /// </summary>
        public string generateDictionary()
        {
            if (csvPath.Length != 0) {
                if (System.IO.File.Exists(csvPath)) {

                    // The current directory is process-wide, so it is saved and restored in
                    // finally even if the native call throws.
                    string oldDirectory = System.IO.Directory.GetCurrentDirectory();
                    System.IO.Directory.SetCurrentDirectory(myPath);
                    try {
                        // Laid out like a C argv, with element 0 as the program name. Elements 0,
                        // 2 and 7 are overwritten below, so the placeholder names never reach the
                        // indexer. -f names the CSV encoding the add methods write, and -t the
                        // encoding of the compiled dictionary.
                        string[] argOption = new string[]
                        {
                            "",
                            "-u",
                            "user.dic", //ユーザー辞書
                            "-f",
                            "shift-jis",
                            "-t",
                            "utf8",
                            "user.csv"  //単語追加ファイル
                        };
                        Int32 argCount = argOption.Length;
                        // Native code does not map Windows separators; on Windows this changes nothing.
                        argOption[0] = libPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                        argOption[2] = userdicPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                        argOption[7] = csvPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                        // A process can load only a library of its own bitness, so the import is
                        // chosen to match libPath.
                        if ( Environment.Is64BitProcess ) {
                            NativeMethods.mecab_dict_index64(argCount, argOption);
                        } else {
                            NativeMethods.mecab_dict_index(argCount, argOption);
                        }
                    } finally {
                        System.IO.Directory.SetCurrentDirectory(oldDirectory);
                    }

                    // The native call returns nothing, so success is judged only by whether
                    // user.dic exists afterwards.
                    if (System.IO.File.Exists(userdicPath)) {
                        return "user.dic";
                    } else {
                        return "";
                    }
                } else {
                    return "";
                }
            } else {
                // Clearing userdicPath as well makes a later deleteDictionary touch neither file.
                userdicPath = "";
                return "";
            }
        }

        /// <summary>
        /// Same build and return values as generateDictionary, but the library at libPath is loaded
        /// at run time through UnManagedDll and called through the d_mecab_dict_index delegate,
        /// with paths passed with their separators unchanged.
        /// </summary>
        public string generateDictionaryDyn()
        {
            if (csvPath.Length != 0) {
                if (System.IO.File.Exists(csvPath)) {

                    string oldDirectory = System.IO.Directory.GetCurrentDirectory();
                    System.IO.Directory.SetCurrentDirectory(myPath);
                    try {
                        string[] argOption = new string[]
                        {
                            "",
                            "-u",
                            "user.dic", //ユーザー辞書
                            "-f",
                            "shift-jis",
                            "-t",
                            "utf8",
                            "user.csv"  //単語追加ファイル
                        };
                        Int32 argCount = argOption.Length;
                        argOption[0] = libPath;
                        argOption[2] = userdicPath;
                        argOption[7] = csvPath;

                        using ( UnManagedDll unmanaged = new UnManagedDll(libPath) ) {
                            d_mecab_dict_index func = unmanaged.GetProcDelegate<d_mecab_dict_index>("mecab_dict_index");
                            func(argCount, argOption);
                            unmanaged.Dispose();
                        }
                    } finally {
                        System.IO.Directory.SetCurrentDirectory(oldDirectory);
                    }

                    if (System.IO.File.Exists(userdicPath)) {
                        return "user.dic";
                    } else {
                        return "";
                    }
                } else {
                    return "";
                }
            } else {
                userdicPath = "";
                return "";
            }
        }
        /// <summary>
        /// Runs the indexer executable as a child process with the same options instead of calling
        /// the library in-process.
        /// </summary>
        public string generateDictionaryByProcess()
        {
            if (csvPath.Length != 0) {
                if (System.IO.File.Exists(csvPath)) {

                    string oldDirectory = System.IO.Directory.GetCurrentDirectory();
                    System.IO.Directory.SetCurrentDirectory(myPath);
                    int ret;
                    try {
                        // Both paths are quoted so folders containing spaces stay single
                        // arguments.
                        ProcessStartInfo psInfo = new ProcessStartInfo(
                            exePath,
                            "-u \"" + userdicPath + "\" -f shift-jis -t utf8 \"" + csvPath + "\"");
                        psInfo.CreateNoWindow = true;
                        // Redirecting the output streams requires UseShellExecute to be false, and
                        // CreateNoWindow keeps a console window from appearing.
                        psInfo.UseShellExecute = false;
                        psInfo.WorkingDirectory = myPath;
                        psInfo.RedirectStandardOutput = true;
                        psInfo.RedirectStandardError = true;

                        // 起動
                        Process p = Process.Start(psInfo);
                        // The error output is read at the same time, so neither pipe can fill up and
                        // stop the indexer while the other is being read.
                        System.Threading.Tasks.Task<string> errorTask = p.StandardError.ReadToEndAsync();
                        string strResult = p.StandardOutput.ReadToEnd();
                        string strError = errorTask.Result;
                        p.WaitForExit();
                        // If starting or reading throws, the exception leaves the method after the
                        // directory is restored, so ret is read only after a completed run.
                        ret = p.ExitCode;
                        p.Close();
                    } finally {
                        System.IO.Directory.SetCurrentDirectory(oldDirectory);
                    }

                    // A failed build can leave an earlier user.dic behind, so the exit code counts too.
                    if (ret == 0 && System.IO.File.Exists(userdicPath)) {
                        return "user.dic";
                    } else {
                        return "";
                    }
                } else {
                    return "";
                }
            } else {
                userdicPath = "";
                return "";
            }
        }
        #region IDisposable Support
        /// <summary>
        /// The class holds only strings and this flag, so Dispose releases nothing, and repeated
        /// calls change nothing further.
        /// </summary>
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion
    }
}
