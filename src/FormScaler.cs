/*
 * Scales a WinForms control tree by one factor. Init first snapshots the bounds and font size of
 * each descendant control, the font sizes of tool strip items and the widths of grid columns into
 * dictionaries. ApplyScale then recomputes those values from the snapshots rather than from the
 * current sizes. Snapshots are cleared and retaken on every Init, so the factor applies to the
 * layout as it stands at that call. The root's own size is multiplied last, after all its
 * descendants have been placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// 폼의 원본 레이아웃을 유지한 채 비율만 확대/축소하는 클래스.
/// </summary>
public class FormScaler
{
    /// <summary>
    /// Original bounds and font size per descendant, keyed by control instance; ApplyScale skips
    /// any control missing from it, such as one added after Init.
    /// </summary>
    private readonly Dictionary<Control, ControlInfo> _controlMap = new Dictionary<Control, ControlInfo>();
    /// <summary>
    /// Original font sizes of tool strip items, including items nested in drop-downs;
    /// FixStatusStrip also reads status label sizes from here.
    /// </summary>
    private readonly Dictionary<ToolStripItem, float> _toolStripFontMap = new Dictionary<ToolStripItem, float>();
    private readonly Dictionary<DataGridViewColumn, int> _gridColumnWidthMap = new Dictionary<DataGridViewColumn, int>();
    /// <summary>
    /// Set for the duration of Init so that a call made while scaling is in progress returns
    /// without doing anything.
    /// </summary>
    private bool _isScaling = false;

    private class ControlInfo
    {
        public Rectangle Bounds;
        public float FontSize;
    }

    /// <summary>
    /// Reflection handle for the non-public DataGridView.DoubleBuffered property, looked up once
    /// and shared by all instances.
    /// </summary>
    private static PropertyInfo _doubleBufferProp;

    public void Init(Control root, float scale)
    {
        if (root == null) return;
        // Zero or negative factors fall back to 1, which leaves sizes unchanged apart from the
        // 6-point font floor.
        if (scale <= 0) scale = 1f;
        if (_isScaling) return;

        _isScaling = true;

        try
        {
            // The snapshot reflects the current layout, so calling Init(root, 2) twice gives four
            // times the first size, since the second call saves already-doubled bounds.
            _controlMap.Clear();
            _toolStripFontMap.Clear();
            _gridColumnWidthMap.Clear();

            // Saving must finish before ApplyScale, which only touches controls already in the
            // map.
            SaveControlInfo(root);
            ApplyScale(root, scale);

            // The casts truncate: a 301-pixel form at scale 1.5 becomes 451, not 452.
            root.Width = (int)(root.Width * scale);
            root.Height = (int)(root.Height * scale);
        }
        finally
        {
            _isScaling = false;
        }
    }

    private void SaveControlInfo(Control parent)
    {
        // Depth-first walk; a control already in the map keeps its first snapshot.
        foreach (Control c in parent.Controls)
        {
            if (!_controlMap.ContainsKey(c))
            {
                _controlMap[c] = new ControlInfo
                {
                    Bounds = c.Bounds,
                    FontSize = c.Font.Size
                };
            }

            if (c is MenuStrip ms) SaveToolStrip(ms.Items);
            // MenuStrip derives from ToolStrip, so both checks match a menu; the ContainsKey test
            // in SaveToolStrip keeps each item saved once.
            if (c is ToolStrip ts) SaveToolStrip(ts.Items);

            if (c is DataGridView dgv)
            {
                // Double buffering is switched on here, during the save pass, for every grid
                // found.
                EnableDoubleBuffer(dgv);
                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    if (!_gridColumnWidthMap.ContainsKey(col)) _gridColumnWidthMap[col] = col.Width;
                }
            }

            if (c.HasChildren) SaveControlInfo(c);
        }
    }

    private void SaveToolStrip(ToolStripItemCollection items)
    {
        if (items == null) return;

        foreach (ToolStripItem item in items)
        {
            // Null items and items without a font are not recorded, and ScaleToolStripItems later
            // skips them.
            if (item?.Font != null && !_toolStripFontMap.ContainsKey(item)) _toolStripFontMap[item] = item.Font.Size;

            if (item is ToolStripDropDownItem drop) SaveToolStrip(drop.DropDownItems);
        }
    }

    private void ApplyScale(Control parent, float scale)
    {
        // Layout is suspended for this level while its children move; deeper levels suspend their
        // own in the recursive call.
        parent.SuspendLayout();

        foreach (Control ctrl in parent.Controls)
        {
            if (!_controlMap.TryGetValue(ctrl, out var info)) continue;

            // Each value comes from the saved original, e.g. a saved Left of 10 at scale 1.5 gives
            // 15.
            ctrl.Left = (int)(info.Bounds.Left * scale);
            ctrl.Top = (int)(info.Bounds.Top * scale);
            ctrl.Width = (int)(info.Bounds.Width * scale);
            ctrl.Height = (int)(info.Bounds.Height * scale);

            if (ctrl is ComboBox comboBox)
            {
                // Capture the selection before changing the font
                int savedIndex = comboBox.SelectedIndex;
                // Font floor: a 9-point font at scale 0.5 gives 4.5, raised to 6.
                float fontSize = Math.Max(6f, info.FontSize * scale);
                comboBox.Font = new Font(comboBox.Font.FontFamily, fontSize, comboBox.Font.Style);
                // Re-apply position after Font change
                comboBox.Left = (int)(info.Bounds.Left * scale);
                comboBox.Top = (int)(info.Bounds.Top * scale);
                comboBox.Width = (int)(info.Bounds.Width * scale);
                // The height of a DropDownList combobox follows its font size
                if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    comboBox.Height = (int)(info.Bounds.Height * scale);
                }
                // Restore selection
                if (savedIndex >= 0 && savedIndex < comboBox.Items.Count)
                    comboBox.SelectedIndex = savedIndex;
            }
            else
            {
                float fontSize = Math.Max(6f, info.FontSize * scale);
                ctrl.Font = new Font(ctrl.Font.FontFamily, fontSize, ctrl.Font.Style);
            }

            // StatusStrip is excluded from ScaleToolStrip and handled by FixStatusStrip, which
            // sets a fixed height and fits label fonts to it.
            if (ctrl is MenuStrip ms) ScaleToolStrip(ms, scale);
            else if (ctrl is ToolStrip ts && !(ctrl is StatusStrip)) ScaleToolStrip(ts, scale);
            if (ctrl is StatusStrip ss) FixStatusStrip(ss, scale);

            if (ctrl is TabControl tc)
            {
                // Resize the tab caption band; re-selecting the current tab forces a repaint.
                tc.SuspendLayout();
                // Tab header size comes from a fixed 100 by 30 base, not a saved value; at scale
                // 1.5 it is 150 by 45, while vertical padding stays 3.
                tc.ItemSize = new Size((int)(100 * scale), (int)(30 * scale));
                tc.Padding = new Point((int)(6 * scale), 3);
                int sel = tc.SelectedIndex;
                if (sel >= 0)
                {
                    tc.SelectedIndex = -1;
                    tc.SelectedIndex = sel;
                }
                tc.ResumeLayout();
            }

            if (ctrl is DataGridView dgv)
            {
                // Row height uses a fixed base of 22 pixels, so scale 2 gives 44.
                dgv.RowTemplate.Height = (int)(22 * scale);
                foreach (DataGridViewColumn col in dgv.Columns)
                {
                    // Columns added after Init have no saved width and keep their current one.
                    if (_gridColumnWidthMap.TryGetValue(col, out var originalWidth))
                        col.Width = (int)(originalWidth * scale);
                }
            }

            // Children are scaled after their parent has been resized.
            if (ctrl.HasChildren) ApplyScale(ctrl, scale);
        }

        parent.ResumeLayout();
    }

    private void ScaleToolStrip(ToolStrip ts, float scale)
    {
        if (ts == null) return;

        ts.SuspendLayout();
        ts.AutoSize = false;
        ts.GripStyle = ToolStripGripStyle.Hidden;
        ts.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
        // Image size derives from a 16-pixel base, e.g. 32 at scale 2.
        ts.ImageScalingSize = new Size((int)(16 * scale), (int)(16 * scale));
        ts.Padding = new Padding((int)(2 * scale), (int)(2 * scale), (int)(2 * scale), (int)(2 * scale));

        ScaleToolStripItems(ts.Items, scale);
        // Layout is resumed without forcing an immediate layout pass.
        ts.ResumeLayout(false);
    }

    private void FixStatusStrip(StatusStrip ss, float scale)
    {
        if (ss == null) return;

        ss.SuspendLayout();
        ss.AutoSize = false;
        ss.SizingGrip = false;

        // At scale 1.5 the strip is 36 pixels high, padV is 3, and each label has 30 pixels for
        // text.
        int targetH = (int)(24f * scale);
        ss.Height = targetH;

        foreach (ToolStripItem item in ss.Items)
        {
            if (item is ToolStripStatusLabel lbl)
            {
                lbl.AutoSize = false;
                lbl.Spring = false;
                lbl.Overflow = ToolStripItemOverflow.Never;

                int padV = Math.Max(1, targetH / 10);
                // The saved font size is scaled, not the current one, which may already be the
                // strip's scaled font.
                float fontSize = Math.Max(6f, _toolStripFontMap[lbl] * scale);
                Font f = new Font(lbl.Font.FontFamily, fontSize, lbl.Font.Style);

                // Shrink the font until the text fits vertically within the strip
                int textH = TextRenderer.MeasureText("A", f).Height;
                // The font steps down by half a point, disposing each discarded font, until the
                // measured height of "A" falls below the available height or the size reaches 6.
                while (textH >= targetH - (padV * 2) && fontSize > 6f)
                {
                    fontSize -= 0.5f;
                    f.Dispose();
                    f = new Font(lbl.Font.FontFamily, fontSize, lbl.Font.Style);
                    textH = TextRenderer.MeasureText("A", f).Height;
                }
                lbl.Font = f;

                lbl.Height = targetH - (padV * 2);
                lbl.Padding = new Padding(2, padV, 2, padV);
                // Width only grows, to at least 80 pixels times the scale.
                lbl.Width = Math.Max(lbl.Width, (int)(80f * scale));
            }
        }

        ss.ResumeLayout(false);
    }

    private void ScaleToolStripItems(ToolStripItemCollection items, float scale)
    {
        if (items == null) return;

        foreach (ToolStripItem item in items)
        {
            // Separators get no font change.
            if (item == null || item is ToolStripSeparator) continue;
            if (!_toolStripFontMap.TryGetValue(item, out var savedFontSize)) continue;

            float fontSize = Math.Max(6f, savedFontSize * scale);
            item.Font = new Font(item.Font.FontFamily, fontSize, item.Font.Style);

            if (item is ToolStripButton btn)
            {
                btn.AutoSize = false;
                // Button size is derived from its current size, not from a snapshot.
                btn.Size = new Size((int)(btn.Width * scale), (int)(btn.Height * scale));
            }

            if (item is ToolStripDropDownItem drop) ScaleToolStripItems(drop.DropDownItems, scale);
        }
    }

    private void EnableDoubleBuffer(DataGridView dgv)
    {
        if (_doubleBufferProp == null)
        {
            // The lookup happens on the first grid seen; if it returns null, SetValue is skipped
            // and the grid is left unchanged.
            _doubleBufferProp = typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        _doubleBufferProp?.SetValue(dgv, true, null);
    }
}
