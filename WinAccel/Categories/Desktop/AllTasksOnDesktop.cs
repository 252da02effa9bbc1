namespace WinAccel.Categories.Desktop
{
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Globalization;
    using global::System.IO;
    using global::System.Resources;

    using Microsoft.Win32;

    using WinAccel.Utilities;
    using WinAccel.Properties;

    /// <summary>
    /// デスクトップにすべてのタスクを表示する
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class AllTasksOnDesktop : IOperation
    {
        /// <summary>
        /// リソースマネージャ
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// リソースのカルチャ
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// ファイルパス
        /// </summary>
        private static readonly string FILEPATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME + ".{ED7BA470-8E54-465E-825C-99712043E01C}");

        /// <summary>
        /// リソースマネージャを取得する
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("WinAccel.Categories.Desktop.AllTasksOnDesktop", typeof(AllTasksOnDesktop).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// リソースのカルチャを取得または設定する
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// フォルダ名
        /// </summary>
        internal static string FILENAME
        {
            get
            {
                return ResourceManager.GetString("FILENAME", resourceCulture);
            }
        }

        /// <summary>
        /// この操作が利用可能かどうかを取得する
        /// </summary>
        public bool Enabled
        {
            get
            {
                return OSFlag.Win7 || OSFlag.Win2008R2 ||
                    (!OSUtilities.Is64BitOperatingSystem && (OSFlag.WinVista || OSFlag.Win2008));
            }
        }

        /// <summary>
        /// 現状の設定を取得する
        /// </summary>
        public bool Effect
        {
            get
            {
                return Directory.Exists(FILEPATH);
            }
        }

        /// <summary>
        /// バックアップを実行する
        /// </summary>
        /// <param name="backup">バックアップ先</param>
        /// <returns>バックアップ成功ならtrue</returns>
        public bool Save(Backup backup)
        {
            return true;
        }

        /// <summary>
        /// リストアーを実行する
        /// </summary>
        /// <param name="backup">バックアップ元</param>
        /// <returns>リストア成功ならtrue</returns>
        public bool Load(Backup backup)
        {
            var value = backup.ReadValue(GetType().FullName) as bool?;
            return Execute(value != null && value.Value);
        }

        /// <summary>
        /// 設定値を変更する
        /// </summary>
        /// <param name="effect">有効化するならtrue</param>
        /// <returns>変更成功ならtrue</returns>
        public bool Execute(bool effect)
        {
            if (effect)
            {
                try
                {
                    Directory.CreateDirectory(FILEPATH);
                    return true;
                }
                catch (IOException)
                {
                    MessageUtilities.ShowError(string.Format(Resources.MSG_FolderCreateError, FILENAME));
                }
                catch (UnauthorizedAccessException)
                {
                    MessageUtilities.ShowError(string.Format(Resources.MSG_FolderCreatePermissionError, FILENAME));
                }
            }
            else
            {
                try
                {
                    Directory.Delete(FILEPATH);
                    return true;
                }
                catch (IOException)
                {
                    MessageUtilities.ShowError(string.Format(Resources.MSG_FolderDeleteError, FILENAME));
                }
                catch (UnauthorizedAccessException)
                {
                    MessageUtilities.ShowError(string.Format(Resources.MSG_FolderDeletePermissionError, FILENAME));
                }
            }
            return false;
        }
    }
}
