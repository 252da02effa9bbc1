using System.Management;

namespace WinAccel.Utilities {
    /// <summary>
    /// システムの復元情報
    /// </summary>
    internal enum RestorePointStatus {
        /// <summary>
        /// 正常に作成できた
        /// </summary>
        CREATED,
        /// <summary>
        /// 失敗した
        /// </summary>
        FAILED,
        /// <summary>
        /// システムの復元が無効になっている
        /// </summary>
        DISABLED
    }

}
