/*
 * A CheckedListBox whose items are Item objects. An item is drawn bold when its check state has
 * changed and greyed out when it is disabled. OnDrawItem sets isBold for the item being drawn, so
 * the overridden Font getter hands back a bold copy during that draw, and then clears the flag.
 * Disabled items get a hand-drawn inactive check box, and OnItemCheck forces them to Unchecked.
 * WmReflectCommand restores the earlier check state whenever the cursor is outside the glyph
 * column, so only clicks on the check box change it.
 */
using System;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

using WinAccel;
using WinAccel.Categories;
using WinAccel.Utilities;

namespace System.Windows.Forms
{
    public class ModifiedCheckedListBox : CheckedListBox
    {
        /// <summary>
        /// Slack in pixels added to the glyph width when WmReflectCommand decides whether the
        /// cursor was on the check box.
        /// </summary>
        private const int border = 1;
        /// <summary>
        /// Glyph width in pixels. It is 13 until DrawInactiveCheckBox replaces it with the
        /// visual-style glyph width, and WmReflectCommand reads it for its hit test.
        /// </summary>
        private int idealCheckSize = 13;

        /// <summary>
        /// True only during OnDrawItem, and only for an item whose CheckStatusChanged is set.
        /// </summary>
        private bool isBold;
        private Font boldFont;
        /// <summary>
        /// The base font that boldFont was built from, kept so a change of base font can be
        /// noticed.
        /// </summary>
        private Font boldFontBase;

        public ModifiedCheckedListBox()
        {
            this.CheckOnClick = true;
        }

        public override Font Font
        {
            get
            {
                // Bold while the item being drawn has a changed check state. The bold font is built
                // once for each base font and reused on later reads.
                if (isBold && boldFontBase != base.Font)
                {
                    if (boldFont != null)
                    {
                        boldFont.Dispose();
                    }
                    boldFontBase = base.Font;
                    boldFont = CommonUtilities.createFont(base.Font, FontStyle.Bold);
                }
                return isBold ? boldFont : base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 or one past the end has no Item to cast, so the base draw runs
            // unchanged.
            if (e.Index < 0 || this.Items.Count <= e.Index)
            {
                base.OnDrawItem(e);
                return;
            }

            this.isBold = ((Item)this.Items[e.Index]).CheckStatusChanged;

            if (!((Item)this.Items[e.Index]).Enabled)
            {
                Color foreColor = SystemColors.GrayText;
                // A selected disabled item uses InactiveBorder in place of the normal highlight,
                // and the new args carry only the Inactive state.
                Color backColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.InactiveBorder : e.BackColor;
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, DrawItemState.Inactive, foreColor, backColor);
                
                base.OnDrawItem(e);
                // Paints the greyed glyph over the row after the base pass.
                DrawInactiveCheckBox(e);
            }
            else
            {
                if (e.Index != SelectedIndex)
                {
                    // Every item other than the selected one gets NoFocusRect, so the focus
                    // rectangle shows only on the selected row.
                    e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State | DrawItemState.NoFocusRect, e.ForeColor, e.BackColor);
                }
                
                base.OnDrawItem(e);
            }
            // Cleared so that reads of Font outside item drawing return the normal font.
            this.isBold = false;
        }

        private void DrawInactiveCheckBox(DrawItemEventArgs e)
        {
            var bounds = e.Bounds;
            // Font may be the bold copy here, because isBold is still set while this runs.
            var itemHeight = Font.Height + 2;
            // Inactive is always set, so the converter below can only return CheckedDisabled or
            // UncheckedDisabled.
            var state = ButtonState.Inactive;
            if (!ThreeDCheckBoxes)
            {
                state |= ButtonState.Flat;
            }
            if (e.Index < Items.Count)
            {
                switch (GetItemCheckState(e.Index))
                {
                    case CheckState.Checked:
                        state |= ButtonState.Checked;
                        break;

                    case CheckState.Indeterminate:
                        // Inactive is already present, so an indeterminate item is drawn like a
                        // checked one.
                        state |= ButtonState.Checked | ButtonState.Inactive;
                        break;
                }
            }
            CheckBoxState checkBoxState;
            if (Application.RenderWithVisualStyles)
            {
                checkBoxState =  ConvertFromButtonState(state, false, (e.State & DrawItemState.HotLight)== DrawItemState.HotLight);
                // Updates the shared idealCheckSize that the click hit test also uses.
                idealCheckSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, checkBoxState).Width;
            }
            // Centres the glyph vertically in a row of Font.Height + 2. For example, with a font
            // height of 15 and a 13-pixel glyph, (17 - 13) / 2 = 2. If the row is too short, the
            // glyph is pinned to the bottom edge just below.
            var offset = Math.Max((itemHeight - idealCheckSize)/2, 0);
            if (offset + idealCheckSize > bounds.Height)
            {
                offset = bounds.Height - idealCheckSize;
            }
            var checkBounds = new Rectangle(bounds.X + 1, bounds.Y + offset, idealCheckSize, idealCheckSize);
            if (RightToLeft == RightToLeft.Yes)
            {
                // In right-to-left layout the glyph sits one pixel in from the right edge instead
                // of the left.
                checkBounds.X = bounds.X + bounds.Width - idealCheckSize - 1;
            }
            if (Application.RenderWithVisualStyles)
            {
                checkBoxState = ConvertFromButtonState(state, false, (e.State & DrawItemState.HotLight)== DrawItemState.HotLight);
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(checkBounds.X, checkBounds.Y), checkBoxState);
            }
            else
            {
                ControlPaint.DrawCheckBox(e.Graphics, checkBounds, state);
            }
        }

        /// <summary>
        /// Maps a ButtonState set to a visual-style state. In the mixed, checked and unchecked
        /// groups alike, Pushed wins over Inactive, Inactive wins over hot, and otherwise the state
        /// is normal.
        /// </summary>
        private static CheckBoxState ConvertFromButtonState(ButtonState state, bool isMixed, bool isHot)
        {
            if (isMixed)
            {
                if ((state & ButtonState.Pushed) == ButtonState.Pushed)
                {
                    return CheckBoxState.MixedPressed;
                }
                if ((state & ButtonState.Inactive) == ButtonState.Inactive)
                {
                    return CheckBoxState.MixedDisabled;
                }
                if (isHot)
                {
                    return CheckBoxState.MixedHot;
                }
                return CheckBoxState.MixedNormal;
            }
            if ((state & ButtonState.Checked) == ButtonState.Checked)
            {
                if ((state & ButtonState.Pushed) == ButtonState.Pushed)
                {
                    return CheckBoxState.CheckedPressed;
                }
                if ((state & ButtonState.Inactive) == ButtonState.Inactive)
                {
                    return CheckBoxState.CheckedDisabled;
                }
                if (isHot)
                {
                    return CheckBoxState.CheckedHot;
                }
                return CheckBoxState.CheckedNormal;
            }
            if ((state & ButtonState.Pushed) == ButtonState.Pushed)
            {
                return CheckBoxState.UncheckedPressed;
            }
            if ((state & ButtonState.Inactive) == ButtonState.Inactive)
            {
                return CheckBoxState.UncheckedDisabled;
            }
            if (isHot)
            {
                return CheckBoxState.UncheckedHot;
            }
            return CheckBoxState.UncheckedNormal;
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            // A disabled item ignores the requested state and is forced to Unchecked before the
            // base handler raises the event.
            if (!((Item)this.Items[ice.Index]).Enabled)
            {
                ice.NewValue = CheckState.Unchecked;
            }
            base.OnItemCheck(ice);
        }

        protected override void WmReflectCommand(ref Message m)
        {
            // Checked state of the selected row before the base handler runs, or null when no
            // valid row is selected.
            bool? isChecked = null;
            if (0 <= this.SelectedIndex && this.SelectedIndex < this.Items.Count)
            {
                isChecked = this.GetItemChecked(this.SelectedIndex);
            }
            base.WmReflectCommand(ref m);
            // The cursor position at the time of handling, converted to client coordinates.
            var x = this.PointToClient(Control.MousePosition).X;
            if (RightToLeft == RightToLeft.Yes)
            {
                // In right-to-left layout the glyph sits at the right edge, so x is measured from
                // that edge.
                x = this.ClientSize.Width - x;
            }
            if (isChecked.HasValue)
            {
                // Outside the glyph column (beyond idealCheckSize + border, which is 14 pixels
                // with the starting size), the state recorded earlier is written back, undoing any
                // toggle made during base handling.
                if (x < 0 || this.idealCheckSize + border < x)
                {
                    this.SetItemChecked(this.SelectedIndex, isChecked.Value);
                }
            }
        }
    }
}
