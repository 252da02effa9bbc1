namespace WinAccel.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WinAccel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   image に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IMG_Accelerate {
            get {
                object obj = ResourceManager.GetObject("IMG_Accelerate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   image に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IMG_Copy {
            get {
                object obj = ResourceManager.GetObject("IMG_Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   image に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IMG_Exit {
            get {
                object obj = ResourceManager.GetObject("IMG_Exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   image に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IMG_SystemRestore {
            get {
                object obj = ResourceManager.GetObject("IMG_SystemRestore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   ローカライズされた {0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_AccessDeletedRegistryKey {
            get {
                return ResourceManager.GetString("MSG_AccessDeletedRegistryKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイル &apos;{0}&apos; を開けないのでスキップしました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_AccessFileFailed {
            get {
                return ResourceManager.GetString("MSG_AccessFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダ &apos;{0}&apos; を開けないのでスキップしました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_AccessFolderFailed {
            get {
                return ResourceManager.GetString("MSG_AccessFolderFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 機能は正常に使用できます。\n問題の詳細につきましてはサポートへ直接お問い合せください。\nそれでも使用したい場合は、OS標準のバックアップ機能を使用してください。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_BackupDisabled {
            get {
                return ResourceManager.GetString("MSG_BackupDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた バックアップに失敗しました。\nシステム設定を変更できません。\n続行しますか？ に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_BackupFailed_Confirm {
            get {
                return ResourceManager.GetString("MSG_BackupFailed_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた よくある理由は「管理者」権限で実行していない、または「制限モード」でアイコンが赤くなります。
        ///詳しくはサポートサイトをご覧ください。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_BackupFailed_Info {
            get {
                return ResourceManager.GetString("MSG_BackupFailed_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた バックアップファイルを保存できませんでした。\nバックアップファイルが壊れています。\nファイルパス：{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_BackupSaveInvalidXML {
            get {
                return ResourceManager.GetString("MSG_BackupSaveInvalidXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた バックアップファイルを保存できませんでした。\nバックアップファイルを作成する権限がありません。\nファイルパス：{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_BackupSavePermissionError {
            get {
                return ResourceManager.GetString("MSG_BackupSavePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 各種設定を変更しています。\nこの処理は数分掛かる場合があります。\n他のアプリケーションの操作が必要なため、キャンセルすることはできません。\n受信メールの保存先変更は、次回起動時に有効になります。\n受信メールの削除はメールを削除する処理が永遠に終わらない場合があります。ご注意ください。\n処理終了後Google日本語入力の変換モードを「全角英数」へ復帰させてください。\n注意：日本語入力モードへ移行時に必ず「直接入力」を選択してください。EnglishFirstモードではGmailで日本語入力ができません。\n{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_ChangeSettings {
            get {
                return ResourceManager.GetString("MSG_ChangeSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 設定の変更に失敗しました。\nコマンド {0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_ChangeSettingsFailed {
            get {
                return ResourceManager.GetString("MSG_ChangeSettingsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 変更対象がなく、状態にも変化がないため、情報の保存はスキップしました。_n に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_CheckStatusNotChanged {
            get {
                return ResourceManager.GetString("MSG_CheckStatusNotChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた エラー原因: {0}\n操作失敗: {1}:{2}\n続行しますか？ に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_CopyErrorMessage {
            get {
                return ResourceManager.GetString("MSG_CopyErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 復元ポイントを作成しています。\nこの処理は時間が掛かります。\nお待ちください。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_CreateRestorePoint {
            get {
                return ResourceManager.GetString("MSG_CreateRestorePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた {0}\n復元ポイントの作成を中止しました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_CreateRestorePointFailed {
            get {
                return ResourceManager.GetString("MSG_CreateRestorePointFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた {0}\n復元ポイントの作成に失敗しました。\nこのまま進めますか？ に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_CreateRestorePointFailed_ConfirmAbort {
            get {
                return ResourceManager.GetString("MSG_CreateRestorePointFailed_ConfirmAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 作成先ファイルパス &apos;{0}&apos; へのアクセス権限がないので、ショートカットの作成に失敗しました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_CreateShortcutFailed {
            get {
                return ResourceManager.GetString("MSG_CreateShortcutFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた エラー原因: {0}\n操作失敗: {1} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_ErrorMessage {
            get {
                return ResourceManager.GetString("MSG_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた  に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_ErrorMessageWithFile {
            get {
                return ResourceManager.GetString("MSG_ErrorMessageWithFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイル(フォルダ)を削除できませんでした。\nファイルパス：{0}\nファイルが他のプロセスに使用されているため、ファイルにアクセスできません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FileDeleteInUseError {
            get {
                return ResourceManager.GetString("MSG_FileDeleteInUseError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイル(フォルダ)を削除できませんでした。\nファイルパス：{0}\nファイルへのアクセス権限がありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FileDeletePermissionError {
            get {
                return ResourceManager.GetString("MSG_FileDeletePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイル(フォルダ)へのアクセスに失敗しました。\nファイルパス:{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FilePathTooLong {
            get {
                return ResourceManager.GetString("MSG_FilePathTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダを作成できませんでした。\nフォルダのパス：&apos;{0}&apos;\n 指定したパスは既に存在する可能性があります。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FolderCreateError {
            get {
                return ResourceManager.GetString("MSG_FolderCreateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダを作成できませんでした。\nフォルダのパス：&apos;{0}&apos;\nフォルダを作成するアクセス権限がありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FolderCreatePermissionError {
            get {
                return ResourceManager.GetString("MSG_FolderCreatePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダを削除できませんでした。\nフォルダパス：{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FolderDeleteError {
            get {
                return ResourceManager.GetString("MSG_FolderDeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダを削除できませんでした。\nフォルダへのアクセス権限がありません。\nフォルダパス：{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FolderDeletePermissionError {
            get {
                return ResourceManager.GetString("MSG_FolderDeletePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダへのアクセスに失敗しました。\nフォルダパス:{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_FolderPathTooLong {
            get {
                return ResourceManager.GetString("MSG_FolderPathTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイルパスが不正です。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_InvalidFilePath {
            get {
                return ResourceManager.GetString("MSG_InvalidFilePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 画像ファイルを読み込みました。
        ///ファイルパス：{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_InvalidImage {
            get {
                return ResourceManager.GetString("MSG_InvalidImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた オペレーション実装に失敗しました。\n実装が不正です。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_InvalidIOperationImpl {
            get {
                return ResourceManager.GetString("MSG_InvalidIOperationImpl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 指定したパス ({0}) は正しいパス形式ではありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_InvalidPathFormat {
            get {
                return ResourceManager.GetString("MSG_InvalidPathFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた レジストリキー &apos;{0}&apos; は存在しないのでスキップしました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_InvalidRegistryKey {
            get {
                return ResourceManager.GetString("MSG_InvalidRegistryKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた XMLファイル &apos;{0}&apos; が不正な形式です。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_InvalidXmlFile {
            get {
                return ResourceManager.GetString("MSG_InvalidXmlFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイル &apos;{0}&apos; が存在しないのでスキップしました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_NotExistFile {
            get {
                return ResourceManager.GetString("MSG_NotExistFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた    ファイルは存在しません に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_NotExistItemFile {
            get {
                return ResourceManager.GetString("MSG_NotExistItemFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた フォルダ &apos;{0}&apos; が存在しないのでスキップしました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_NotFoundFolder {
            get {
                return ResourceManager.GetString("MSG_NotFoundFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた    ファイルが存在しません に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_NotFoundSystemRestore {
            get {
                return ResourceManager.GetString("MSG_NotFoundSystemRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 半角数値4桁で入力してください。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_NotNumber {
            get {
                return ResourceManager.GetString("MSG_NotNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた このシステムは対応していません。\n機能は正常に使用できます。\n問題の詳細につきましてはサポートへ直接お問い合せください。\nそれでも使用したい場合は、バックアップ機能を使用し旧バージョンの高速化プログラムでご使用ください。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_NotSupportedError {
            get {
                return ResourceManager.GetString("MSG_NotSupportedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた レジストリキーを削除できませんでした。\nキーパス：{0}\nキーへのアクセス権限がありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RegistryKeyDeletePermissionError {
            get {
                return ResourceManager.GetString("MSG_RegistryKeyDeletePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた レジストリキーの取得に失敗しました。\nキーパス：{0}\nキーへのアクセス権限がありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RegistryKeyReadPermissionError {
            get {
                return ResourceManager.GetString("MSG_RegistryKeyReadPermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた レジストリキーの更新に失敗しました。\nキーパス：{0}\nキーへのアクセス権限がありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RegistryKeyWritePermissionError {
            get {
                return ResourceManager.GetString("MSG_RegistryKeyWritePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた レジストリ値を削除できませんでした。\n対象キー：{0}\n値名前：{1}\n値へのアクセス権限がありません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RegistryValueDeletePermissionError {
            get {
                return ResourceManager.GetString("MSG_RegistryValueDeletePermissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた バックアップファイルがバージョン情報を含んでいないため、バックアップ情報の復元を中止しました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RestoreFailed {
            get {
                return ResourceManager.GetString("MSG_RestoreFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 設定を変更していません。\n元に戻す操作はデフォルトの状態で進みます\nこの処理にはしばらく時間が掛かります。\n処理終了後Google日本語入力の変換モードを「全角英数」へ復帰させてください。\n注意：日本語入力モードへ移行時に必ず「直接入力」を選択してください。EnglishFirstモードではGmailで日本語入力ができません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RestoreFromDefaultBackup {
            get {
                return ResourceManager.GetString("MSG_RestoreFromDefaultBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 各種設定を復元しています。\nこの処理には{0}分ほど時間が掛かります。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RestoreSettings {
            get {
                return ResourceManager.GetString("MSG_RestoreSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた {0}\n設定を戻せません。\nシステムの復元を実行できません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_RunSystemRestoreFailed {
            get {
                return ResourceManager.GetString("MSG_RunSystemRestoreFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 設定を完了しました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_SettingsChanged {
            get {
                return ResourceManager.GetString("MSG_SettingsChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 設定を元に戻しました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_SettingsRestored {
            get {
                return ResourceManager.GetString("MSG_SettingsRestored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 設定は変更されていません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_SettingsUnchanged {
            get {
                return ResourceManager.GetString("MSG_SettingsUnchanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた {0}\n復元ポイントの取得に失敗しました。\nシステムの復元機能がOFFである可能性が高いため実行できません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_SystemRestoreDisabled {
            get {
                return ResourceManager.GetString("MSG_SystemRestoreDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ユーザ設定値が小さすぎるか、大きすぎるため処理を中断しました。\n入力値：{0}, \n設定された値：{1}\n値を指定しないとライン数が少ない場合にGmailが正常動作しません。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_TooSmallOrLarge {
            get {
                return ResourceManager.GetString("MSG_TooSmallOrLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 未知のエラーが発生しました。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_UnknownError {
            get {
                return ResourceManager.GetString("MSG_UnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 未知のエラーが発生しました。\n操作失敗:{0} に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_UnknownErrorExit {
            get {
                return ResourceManager.GetString("MSG_UnknownErrorExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 高速化後のGmailはChrome専用のブラウザファインダで操作してください。\n通常のブラウザではGmaiが正常に動作しない可能性があります。 に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_UseChromeApplication {
            get {
                return ResourceManager.GetString("MSG_UseChromeApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた  に類似した文字列を検索します。
        /// </summary>
        internal static string MSG_UseOriginalBackup {
            get {
                return ResourceManager.GetString("MSG_UseOriginalBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ※もう少し、我慢　加速操作は止めないでください に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_AccelButton {
            get {
                return ResourceManager.GetString("TXT_AccelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 各種設定を変更しています に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_ChangingSettings {
            get {
                return ResourceManager.GetString("TXT_ChangingSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた バックアップ判定中 に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_CreatingRestorePoint {
            get {
                return ResourceManager.GetString("TXT_CreatingRestorePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 終了 に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_ExitButton {
            get {
                return ResourceManager.GetString("TXT_ExitButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた ファイルシステムのプロパティ を開きます に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_FileSystemProperties {
            get {
                return ResourceManager.GetString("TXT_FileSystemProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた Gmailのアドレスが変更されます。\n該当するアプリケーションを使用されていない場合は気にしないでください。　 に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_GMAIL_DESCRIPTION {
            get {
                return ResourceManager.GetString("TXT_GMAIL_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた WinAccelerator に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_MessageBoxCaption {
            get {
                return ResourceManager.GetString("TXT_MessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた 元に戻す(&amp;B) に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_RestoreButton_AutoBackup {
            get {
                return ResourceManager.GetString("TXT_RestoreButton_AutoBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた システムの復元(&amp;B) に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_RestoreButton_SystemRestore {
            get {
                return ResourceManager.GetString("TXT_RestoreButton_SystemRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた TorviRex WinAccelerator Backup ファイル(*.eez)|*.eez に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_RestoreDialogFilter {
            get {
                return ResourceManager.GetString("TXT_RestoreDialogFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた バックアップファイルを開く に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_RestoreDialogTitle {
            get {
                return ResourceManager.GetString("TXT_RestoreDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた WinAccelerator 高速化直前 に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_RestorePointDescription {
            get {
                return ResourceManager.GetString("TXT_RestorePointDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた システムのプロパティ を開きます に類似した文字列を検索します。
        /// </summary>
        internal static string TXT_SystemProperties {
            get {
                return ResourceManager.GetString("TXT_SystemProperties", resourceCulture);
            }
        }
    }
}
