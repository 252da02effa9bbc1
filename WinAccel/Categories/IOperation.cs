using WinAccel.Utilities;

namespace WinAccel.Categories {
	/// <summary>
	/// Categorieのインタフェース
	/// </summary>
	internal interface IOperation {

		/// <summary>
		/// 設定を適応できるかどうか
		/// </summary>
		bool Enabled { get; }
		
		/// <summary>
		/// 現在の設定値が高速化用かどうか
		/// </summary>
		bool Effect { get; }

		/// <summary>
		/// 実行
		/// </summary>
		/// <param name="effect">高速化するかどうか</param>
		/// <returns>true:実行成功 false:実行不要</returns>
		bool Execute(bool effect);
		
		/// <summary>
		/// システムのバックアップ
		/// </summary>
		bool Save(Backup backup);

		/// <summary>
		/// システムのバックアップ値を復元
		/// </summary>
		bool Load(Backup backup);

	}

}
