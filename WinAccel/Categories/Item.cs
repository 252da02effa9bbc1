/*
 * Wraps one IOperation for display and editing. It caches the operation's Enabled and Effect
 * answers and holds a check state the user sets, then applies, backs up or restores the operation.
 * On success, Configure and Restore clear all three cached values, so the next read asks the
 * operation again.
 */
namespace WinAccel.Categories {
	using global::System;
	using global::System.Diagnostics;
	using global::System.Security;
	using WinAccel.Utilities;

	class Item {
		bool? enabledCache;
		bool? effectCache;

		internal Category Category { get; private set; }
		internal string Title { get; private set; }
		internal string Description { get; private set; }

		IOperation operation;

		void ClearCache() {
			this.enabledCache = null;
			this.effectCache = null;
			this.isChecked = null;
		}

		internal bool Enabled {
			get {
				if (this.enabledCache == null) {
					this.enabledCache = this.operation.Enabled;
				}

				return (bool)this.enabledCache;
			}
		}

		internal bool Effect {
			get {
				if (this.effectCache == null) {
					this.effectCache = this.operation.Effect;
				}

				return (bool)this.effectCache;
			}
		}

		/// <summary>
		/// The check state is passed even when it equals Effect. A false result, or a security or
		/// access exception, leaves the caches and the check state as they were and returns false.
		/// </summary>
		internal bool Configure() {
			try {
				if (this.operation.Execute(Checked)) {
					ClearCache();
					return true;
				}
			}
			catch (SecurityException) {
			}
			catch (UnauthorizedAccessException) {
			}

			return false;
		}

		internal bool Backup(Backup backup) {
			// Records the current Effect under the operation's full type name before the operation
			// saves its own data. Restore reads that entry back to tell whether this item was in
			// the backup.
			backup.WriteValue(this.operation.GetType().FullName, Effect);
			return this.operation.Save(backup);
		}

		internal bool Restore(Backup backup) {
			try {
				// No entry under this type name means the item was not in the backup, so nothing
				// is loaded and the result is still true.
				if (backup.ReadValue(this.operation.GetType().FullName) == null) {
					return true;
				}

				if (this.operation.Load(backup)) {
					ClearCache();
					return true;
				}
			}
			catch (SecurityException) {
			}
			catch (UnauthorizedAccessException) {
			}

			return false;
		}

		bool? isChecked;

		internal bool Checked {
			get {
				if (!Enabled) {
					return false;
				}

				// With nothing set, the checkbox shows the live Effect. A disabled item always
				// reads unchecked and ignores writes.
				return this.isChecked ?? Effect;
			}
			set {
				if (!Enabled) {
					return;
				}

				this.isChecked = value;
			}
		}

		internal bool CheckStatusChanged {
			get {
				if (!Enabled) {
					return false;
				}

				return !(Checked == Effect);
			}
		}

		internal Item(Category category, string title, string description, IOperation operation) {
			this.Category = category;
			this.Title = title == null ? string.Empty : title;
			this.Description = string.IsNullOrEmpty(description) ? ItemConstants.HOME_FILE_PATH : description;
			this.operation = operation;
		}

		public override string ToString() {
			return Title;
		}
	}
}
