/*
 * Holds a group of items with display text, an image and a numeric priority; items are appended
 * through AddItem, exposed only as a read-only view, and categories sort by ascending priority.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace WinAccel.Categories {
	class Category : IComparable<Category> {
		internal string Label { get; private set; }
		internal string Tips { get; private set; }
		internal Image Image { get; private set; }
		internal float Priority { get; private set; }
		internal string Directory { get; private set; }

		internal IList<Item> Items {
			// Each get wraps the list in a new read-only view, so callers see later additions but
			// cannot change the list.
			get { return items.AsReadOnly(); }
		}

		List<Item> items;

		internal Category(string directory, string label, string tips, Image image, float priority) {
			Directory = directory;
			// Null label and tips become empty strings; directory and image are kept as given.
			Label = label == null ? string.Empty : label;
			Tips = tips == null ? string.Empty : tips;
			Image = image;
			Priority = priority;
			items = new List<Item>();
		}

		internal void AddItem(Item item) {
			items.Add(item);
		}

		/// <summary>
		/// Lower priority sorts first: 1.5 comes before 2.0, and equal priorities return 0.
		/// </summary>
		public int CompareTo(Category other) {
			if (Priority < other.Priority)
				return -1;
			if (Priority > other.Priority)
				return 1;
			return 0;
		}
	}
}
