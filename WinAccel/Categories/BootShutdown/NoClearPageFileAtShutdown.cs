/*
 * Switches the ClearPageFileAtShutdown DWORD under the local machine's Memory Management key
 * between 0 and 1. The effect counts as on only while the value is 0, which the summary ties to
 * not clearing the page file at shutdown. Save copies the current value into a Backup, and Load
 * writes that copy back to the same key and value.
 */
namespace WinAccel.Categories.BootShutdown
{
    using global::System;
    using global::System.Diagnostics;

    using Microsoft.Win32;

    using WinAccel.Utilities;

    /// <summary>
    /// シャットダウン時にページング ファイルを消さない
    /// </summary>
    internal class NoClearPageFileAtShutdown : IOperation
    {
        /// <summary>
        /// 有効状態
        /// </summary>
        private const int EFFECT = 0;

        /// <summary>
        /// 通常状態
        /// </summary>
        private const int DEFAULT = 1;

        /// <summary>
        /// ルートキー
        /// </summary>
        private const RegistryHive ROOT = RegistryHive.LocalMachine;

        /// <summary>
        /// キー
        /// </summary>
        private const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control\Session Manager\Memory Management";

        /// <summary>
        /// 値
        /// </summary>
        private const string VALUE_NAME = "ClearPageFileAtShutdown";

        /// <summary>
        /// この操作が利用可能かどうかを取得する
        /// </summary>
        public bool Enabled
        {
            // Offered only when OSFlag.WinNT is set.
            get
            {
                return OSFlag.WinNT;
            }
        }

        /// <summary>
        /// 現状の設定を取得する
        /// </summary>
        public bool Effect
        {
            get
            {
                // Reads as on only when the stored value equals EFFECT (0); a value of 1 reads as
                // off.
                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
        }

        /// <summary>
        /// バックアップを実行する
        /// </summary>
        /// <param name="backup">バックアップ先</param>
        /// <returns>バックアップ成功ならtrue</returns>
        public bool Save(Backup backup)
        {
            // Always reports success, since the helper's outcome is not checked.
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            return true;
        }

        /// <summary>
        /// リストアーを実行する
        /// </summary>
        /// <param name="backup">バックアップ元</param>
        /// <returns>リストア成功ならtrue</returns>
        public bool Load(Backup backup)
        {
            // `as int?` gives null when the backup entry is not a boxed int, and that null goes to
            // SetValue unchanged.
            var value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
            return true;
        }

        /// <summary>
        /// 設定値を変更する
        /// </summary>
        /// <param name="effect">無効化するならtrue</param>
        /// <returns>変更成功ならtrue</returns>
        public bool Execute(bool effect)
        {
            // For example, true writes 0 and false writes 1, both as ints.
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, effect ? EFFECT : DEFAULT);
            return true;
        }
    }
}
