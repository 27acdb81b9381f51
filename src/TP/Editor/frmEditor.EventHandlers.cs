/*
 * Handles the editor form's menu, grid, text-box and print-setting events for a label document
 * held in localFileData, which is a list of pages (segments) plus a current index. Most page
 * handlers follow one order: change a page or the page list, then call RefreshDgvData and
 * RefreshPreview with CurrentPageIndex so the grid and preview match the data. Setting controls
 * first write their values back, into the current page through SavePageSetting/SavePageInput or
 * into file-level settings through SaveFileSetting. localPageDataTemp is shared state: Cut and
 * Copy fill it as a one-page clipboard and Paste consumes it, while the "apply to following
 * segments" handlers and the print check reuse it as scratch. EditLine records which text line
 * last had focus and decides where tags are appended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using InTheHand.Net.Sockets;
using Newtonsoft.Json;
using Vellevia.TP.Editor.Properties;
using SevenZip.Compression.LZMA;

namespace Vellevia.TP.Editor
{
    /// <summary>
    /// 标签打印软件
    /// </summary>
    public partial class frmEditor : Form
    {
        #region Event Handler

        void tsmExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Removes the current page and keeps it in localPageDataTemp by reference, not as a clone,
        /// since the page leaves the list. The clipboard is cleared first, so a refused cut leaves
        /// nothing to paste.
        /// </summary>
        void tsmCut_Click(object sender, EventArgs e)
        {
            localPageDataTemp = null;
            int index = localFileData.CurrentPageIndex;
            if (index == -1)
            {
                return;
            }

            // A cut is refused while only one page remains, so cutting never empties the page
            // list.
            if (localFileData.Pages.Count <= 1)
            {
                return;
            }
            localPageDataTemp = localFileData.Pages[index];

            localFileData.Pages.RemoveAt(index);

            // Keeps the current index in range after removal; e.g. with 3 pages and index 2 cut, 2
            // pages remain and the index is clamped to 1.
            if (localFileData.CurrentPageIndex >= localFileData.Pages.Count)
            {
                localFileData.CurrentPageIndex = localFileData.Pages.Count - 1;
            }
            RefreshPreview(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
        }

        void tsmCopy_Click(object sender, EventArgs e)
        {
            localPageDataTemp = null;
            int index = localFileData.CurrentPageIndex;
            if (index == -1)
            {
                return;
            }
            // A clone is held, so later edits to the page do not change what will be pasted.
            localPageDataTemp = localFileData.Pages[index].Clone();
        }

        void tsmPaste_Click(object sender, EventArgs e)
        {
            int index = localFileData.CurrentPageIndex;
            if (index == -1)
            {
                return;
            }

            if (localPageDataTemp == null)
            {
                return;
            }
            // Paste overwrites the current page rather than inserting a new one, and stores a
            // fresh clone so the pasted page and the held copy are not the same object.
            localFileData.Pages[index] = localPageDataTemp.Clone();

            // Pasting onto the last page also appends a blank page with the pasted formatting, as
            // pressing Enter on the last line does.
            if (index == localFileData.Pages.Count - 1)
            {
                LocalPageData newPage = localPageDataTemp.Clone();
                newPage.FirstLineText = "";
                newPage.SecondLineText = "";
                newPage.LOGOImage = null;
                localFileData.Pages.Add(newPage);
            }
            // The clipboard is emptied after one paste, so a second paste does nothing until
            // another Copy or Cut.
            localPageDataTemp = null;
            RefreshPreview(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
        }

        void tsmDeleteSegment_Click(object sender, EventArgs e)
        {
            //Don't delete All
            if (localFileData.Pages.Count <= 1)
            {
                return;
            }

            // Refuses when the selection covers every page; e.g. 3 pages with 3 rows selected
            // gives 0 and nothing is removed.
            if (localFileData.Pages.Count - dgvData.SelectedRows.Count <= 0)
            {
                return;
            }

            List<int> selectedIndexes = new List<int>();
            for (int i = 0; i < dgvData.SelectedRows.Count; i++)
            {
                // Grid row indexes are used directly as page indexes, so rows and pages must stay
                // in the same order.
                selectedIndexes.Add(dgvData.SelectedRows[i].Index);
            }
            // Sorting, then removing from the highest index down, keeps the lower indexes valid;
            // e.g. rows selected as 3 then 1 sort to 1, 3, so page 3 is removed before page 1
            // shifts anything.
            selectedIndexes.Sort();
            for (int i = selectedIndexes.Count - 1; i >= 0; i--)
            {
                localFileData.Pages.RemoveAt(selectedIndexes[i]);
            }

            if (localFileData.CurrentPageIndex >= localFileData.Pages.Count)
            {
                localFileData.CurrentPageIndex = localFileData.Pages.Count - 1;
            }

            RefreshPreview(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// 当前位置插入空白段，原当前段会往后移
        /// </summary>
        void tsmInsertSegment_Click(object sender, EventArgs e)
        {
            int index = localFileData.CurrentPageIndex;
            if (index == -1)
            {
                return;
            }

            // The blank page is cloned from the current one so it keeps its formatting; only the
            // two text lines and the logo are cleared.
            LocalPageData newPage = localFileData.Pages[index].Clone();
            //Clear
            newPage.FirstLineText = "";
            newPage.SecondLineText = "";
            newPage.LOGOImage = null;
            // Inserting at the current index without changing CurrentPageIndex makes the blank
            // page the current one and moves the old current page to index + 1.
            localFileData.Pages.Insert(index, newPage);
            RefreshPreview(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
        }

        void tsmInsertImage_Click(object sender, EventArgs e)
        {
            if (this.fileOpenDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = this.fileOpenDialog.FileName;
                FileInfo fileInfo = new FileInfo(fileName);
                List<string> extensionList = new List<string>();
                extensionList.Add(".bmp");
                extensionList.Add(".png");
                extensionList.Add(".jpg");
                extensionList.Add(".jpeg");
                // Only these four extensions are accepted, compared in lower case, so ".PNG"
                // passes; any other file is ignored without a message.
                if (extensionList.Contains(fileInfo.Extension.ToLowerInvariant()))
                {
                    // Refreshes the material fields, including printHeightpoint, which the dialog
                    // then receives as ImageHeight.
                    GetMaterialInfo(out materialCode, out materialHeightmm, out materialHeightpoint, out printHeightpoint, 12);
                    frmSymbol symbolForm = new frmSymbol(Thread.CurrentThread.CurrentCulture.Name);
                    Bitmap fileBitmap = new Bitmap(fileName);
                    symbolForm.Bitmap = fileBitmap;
                    symbolForm.ImageHeight = this.printHeightpoint;
                    if (symbolForm.ShowDialog() == DialogResult.OK)
                    {
                        if (symbolForm.Bitmap != null)
                        {
                            // The dialog's bitmap replaces the current page's logo; a cancelled
                            // dialog or a null bitmap leaves the page unchanged.
                            localFileData.Pages[localFileData.CurrentPageIndex].LOGOImage = symbolForm.Bitmap;
                            RefreshPreview(localFileData.CurrentPageIndex);
                            RefreshDgvData(localFileData.CurrentPageIndex);
                        }
                    }
                    // The dialog keeps its own scaled copy, so the file's bitmap and its lock are
                    // released here, unless the dialog could not scale it and handed it back.
                    if (symbolForm.Bitmap != fileBitmap) fileBitmap.Dispose();
                    symbolForm.Dispose();
                }
            }
        }

        /// <summary>
        /// Same flow as image insertion, but the dialog is opened without a bitmap set, so any
        /// result comes from the dialog itself.
        /// </summary>
        void tsmInsertSymbol_Click(object sender, EventArgs e)
        {
            GetMaterialInfo(out materialCode, out materialHeightmm, out materialHeightpoint, out printHeightpoint, 12);
            frmSymbol symbolForm = new frmSymbol(Thread.CurrentThread.CurrentCulture.Name);
            symbolForm.ImageHeight = this.printHeightpoint;
            if (symbolForm.ShowDialog() == DialogResult.OK)
            {
                if (symbolForm.Bitmap != null)
                {
                    localFileData.Pages[localFileData.CurrentPageIndex].LOGOImage = symbolForm.Bitmap;
                    RefreshPreview(localFileData.CurrentPageIndex);
                    RefreshDgvData(localFileData.CurrentPageIndex);
                }
            }
            symbolForm.Dispose();
        }

        void tsmHelpWeb_Click(object sender, EventArgs e)
        {
            //浏览器打开官方地址
            // Under Mono, Process.Start throws when no program opens the URL, which closed the editor.
            try { System.Diagnostics.Process.Start("https://www.labelvendor.example/use1"); } catch { }
        }

        /// <summary>
        /// Errors from opening the link are swallowed, as for the help link above.
        /// </summary>
        void tsmSuport_Click(object sender, EventArgs e)
        {
            try { System.Diagnostics.Process.Start("https://www.labelvendor.example/services"); } catch { }
        }

        void tsmAbout_Click(object sender, EventArgs e)
        {
            try { System.Diagnostics.Process.Start("https://www.labelvendor.example/contact"); } catch { }
        }

        /// <summary>
        /// After a Yes in the current UI language, copies the current page's Length and AutoLength
        /// to it and to every later page; earlier pages keep their values.
        /// </summary>
        void tsmsetlength_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段段长？" : "Set length to following segment?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                // A clone is the source so the values stay fixed while the loop also rewrites the
                // current page. Because localPageDataTemp is reused here and reset to null, this
                // also discards anything held by Copy or Cut.
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].Length = localPageDataTemp.Length;
                    localFileData.Pages[i].AutoLength = localPageDataTemp.AutoLength;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Same pattern as the length handler, applied to Repeat from the current page to the last.
        /// </summary>
        void tsmsetrepeat_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段重复？" : "Set repeat to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].Repeat = localPageDataTemp.Repeat;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Copies FontName and FontSize together, so following pages get the whole font choice and
        /// not only its size.
        /// </summary>
        void tsmsetfontsize_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段字体字号？" : "Set the char size to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].FontName = localPageDataTemp.FontName;
                    localFileData.Pages[i].FontSize = localPageDataTemp.FontSize;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Same pattern, applied to Direction.
        /// </summary>
        void tsmsetdirection_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段方向？" : "Set direction to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].Direction = localPageDataTemp.Direction;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Same pattern, applied to Effect.
        /// </summary>
        void tsmseteffect_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段字效？" : "Set effects to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].Effect = localPageDataTemp.Effect;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Same pattern, applied to Align.
        /// </summary>
        void tsmsetalign_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段对齐？" : "Set alignment to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].Align = localPageDataTemp.Align;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Same pattern, applied to CharSpace.
        /// </summary>
        void tsmsetcharpace_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段字间距？" : "Set char space to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].CharSpace = localPageDataTemp.CharSpace;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Same pattern, applied to CharWidth.
        /// </summary>
        void tsmsetcharwidth_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置后续段字宽？" : "Set char width to following segments?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].CharWidth = localPageDataTemp.CharWidth;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        /// <summary>
        /// Combines the single-property handlers above in one pass; text, logo, margins and serial
        /// settings are not copied.
        /// </summary>
        void tsmsetall_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "设置全部到后续段？" : "Set all to following segment?",
                Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "提示" : "Tips", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                localPageDataTemp = null;
                int index = localFileData.CurrentPageIndex;
                if (index == -1)
                {
                    return;
                }
                localPageDataTemp = localFileData.Pages[index].Clone();
                for (int i = index; i < localFileData.Pages.Count; i++)
                {
                    localFileData.Pages[i].Length = localPageDataTemp.Length;
                    localFileData.Pages[i].AutoLength = localPageDataTemp.AutoLength;
                    localFileData.Pages[i].Repeat = localPageDataTemp.Repeat;
                    localFileData.Pages[i].FontName = localPageDataTemp.FontName;
                    localFileData.Pages[i].FontSize = localPageDataTemp.FontSize;
                    localFileData.Pages[i].Direction = localPageDataTemp.Direction;
                    localFileData.Pages[i].Effect = localPageDataTemp.Effect;
                    localFileData.Pages[i].Align = localPageDataTemp.Align;
                    localFileData.Pages[i].CharSpace = localPageDataTemp.CharSpace;
                    localFileData.Pages[i].CharWidth = localPageDataTemp.CharWidth;
                }
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                localPageDataTemp = null;
            }
        }

        void tsmcheckprint_Click(object sender, EventArgs e)
        {
            int width = 0;
            int abnormalCount = 0;
            // SaveFileSetting runs first so the print range read below matches the controls.
            SaveFileSetting();
            GetMaterialInfo(out materialCode, out materialHeightmm, out materialHeightpoint, out printHeightpoint, 12);

            // PrintRangeStart is 1-based like the row headers; e.g. start 2 and end 4 check
            // indexes 1, 2 and 3, and the loop also stops at the last page.
            int startIndex = localFileData.PrintRangeStart - 1;
            while (startIndex < localFileData.PrintRangeEnd && startIndex < localFileData.Pages.Count)
            {
                localPageDataTemp = localFileData.Pages[startIndex];
                if (localPageDataTemp == null)
                {
                    startIndex++;
                    continue;
                }
                else if (String.IsNullOrEmpty(localPageDataTemp.FirstLineText) && String.IsNullOrEmpty(localPageDataTemp.SecondLineText) && localPageDataTemp.LOGOImage == null)
                {
                    startIndex++;
                    continue;
                }

                // A page with a serial range is measured with intSnCount - 1 passed where the
                // branch below passes 0; a count of 0 or less takes that other branch.
                int intSnCount = GetSnCount(FindIndex(this.SNTypeDATA, localPageDataTemp.SNType), localPageDataTemp.SNStart, localPageDataTemp.SNEnd, localPageDataTemp.SNStep);
                if (intSnCount > 0)
                {
                    // The bitmap is drawn only to obtain its width and is disposed at once.
                    Bitmap bitmap = GetPreviewBitmap(startIndex, printHeightpoint, out width, intSnCount - 1, 12f, 11.8f, 144, false);
                    bitmap?.Dispose();
                    // A fixed-length page is flagged when Length is less than width / dpiY minus
                    // Margins; e.g. width 300 with dpiY 100 and Margins 1 gives 2, so Length 1.5
                    // turns the row red. Auto-length pages always pass.
                    if (!localPageDataTemp.AutoLength && (float)localPageDataTemp.Length < ((float)width / dpiY - (float)localPageDataTemp.Margins))
                    {
                        dgvData.Rows[startIndex].DefaultCellStyle.BackColor = Color.Red;
                        abnormalCount++;
                    }
                    else
                    {
                        dgvData.Rows[startIndex].DefaultCellStyle.BackColor = Color.White;
                    }
                }
                else
                {
                    Bitmap bitmap = GetPreviewBitmap(startIndex, printHeightpoint, out width, 0, 12f, 11.8f, 144, false);
                    bitmap?.Dispose();
                    if (!localPageDataTemp.AutoLength && (float)localPageDataTemp.Length < ((float)width / dpiY - (float)localPageDataTemp.Margins))
                    {
                        dgvData.Rows[startIndex].DefaultCellStyle.BackColor = Color.Red;
                        abnormalCount++;
                    }
                    else
                    {
                        dgvData.Rows[startIndex].DefaultCellStyle.BackColor = Color.White;
                    }
                }
                // Each loop pass overwrites localPageDataTemp, so running a check replaces any
                // page held by Copy or Cut.
                localPageDataTemp = null;
                startIndex++;
            }
            // The total counts only measured pages that failed, not skipped ones.
            if (abnormalCount == 0)
            {
                MessageBox.Show(Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? "检查完毕,全部合格" : "All segments  are normal");
            }
            else
            {
                MessageBox.Show(Thread.CurrentThread.CurrentCulture.Name.Equals("zh-CN") ? string.Format("检查完毕,{0}段打印不全,请修改段信息。", abnormalCount) : string.Format("Total {0} segments are abnormal。", abnormalCount));
            }
        }

        /// <summary>
        /// Header clicks arrive as row -1 and are ignored, and re-clicking the current row skips
        /// the reload. Only the setting controls and the preview are refreshed here, not the grid.
        /// </summary>
        void dgvData_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int index = e.RowIndex;
            if (index < 0)
                return;
            if (localFileData.CurrentPageIndex == index)
                return;
            localFileData.CurrentPageIndex = index;
            RefreshPageSetting(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void dgvData_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Row headers show 1-based numbers, the same numbering the print range uses.
            e.Row.HeaderCell.Value = String.Format("{0}", e.Row.Index + 1);
        }

        /// <summary>
        /// Enter stores the line into the current page. On the last page it also appends a blank
        /// page with the same formatting and moves to it, so typing line after line grows the
        /// document; on any other page the current page stays selected.
        /// </summary>
        void txtfirstLine_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SavePageInput(localFileData.CurrentPageIndex);
                int index = localFileData.CurrentPageIndex;
                if (index == localFileData.Pages.Count - 1)
                {
                    LocalPageData newPage = localFileData.Pages[localFileData.Pages.Count - 1].Clone();
                    newPage.FirstLineText = "";
                    newPage.SecondLineText = "";
                    newPage.LOGOImage = null;
                    localFileData.Pages.Add(newPage);
                    localFileData.CurrentPageIndex = localFileData.Pages.Count - 1;
                    RefreshPreview(localFileData.CurrentPageIndex);
                }

                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                // SuppressKeyPress keeps the Enter keystroke from reaching the text box after it
                // has been handled here.
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Same Enter behaviour as the first line, so either line can add the next page.
        /// </summary>
        void txtsecondLine_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SavePageInput(localFileData.CurrentPageIndex);
                int index = localFileData.CurrentPageIndex;
                if (index == localFileData.Pages.Count - 1)
                {
                    LocalPageData newPage = localFileData.Pages[localFileData.Pages.Count - 1].Clone();
                    newPage.FirstLineText = "";
                    newPage.SecondLineText = "";
                    newPage.LOGOImage = null;
                    localFileData.Pages.Add(newPage);
                    localFileData.CurrentPageIndex = localFileData.Pages.Count - 1;
                    RefreshPreview(localFileData.CurrentPageIndex);
                }

                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// EditLine keeps the last focused line, so the serial and superscript/subscript handlers
        /// can still append to it after focus moves to their own controls.
        /// </summary>
        void txtfirstLine_Enter(object sender, EventArgs e)
        {
            EditLine = 1;
        }

        void txtsecondLine_Enter(object sender, EventArgs e)
        {
            EditLine = 2;
        }

        /// <summary>
        /// Each page-setting control follows this order: store the controls into the current page,
        /// then redraw the grid and the preview from the stored data.
        /// </summary>
        void numlength_ValueChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// Repeat only refreshes the grid; the preview is not redrawn for it.
        /// </summary>
        void numrepeat_ValueChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
        }

        void cmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On a network device index 0 is replaced by index 3. Assigning SelectedIndex raises
            // this event again with index 3, so the save and refresh run in that nested call and
            // once more when the outer call resumes.
            if (ShareMemery.IsNetWorkDevice)
            {
                if (cmbFontSize.SelectedIndex == 0)
                {
                    cmbFontSize.SelectedIndex = 3;
                }
            }
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void cmbfontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void cmbDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void cmbeffect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void numcharSpace_ValueChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// Both serial fields are cleared between SetControlEvent(false) and SetControlEvent(true),
        /// so the range starts empty after the type changes.
        /// </summary>
        void cmbSnType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlEvent(false);
            txtSnStart.Text = "";
            txtSnEnd.Text = "";
            SetControlEvent(true);
        }

        /// <summary>
        /// Runs only when ValidSn returns true. SNTag is then appended to the line being edited
        /// unless it is already there, so repeated edits add it once; with EditLine neither 1 nor 2
        /// no tag is added, but the page is still saved and redrawn.
        /// </summary>
        void txtSnStart_TextChanged(object sender, EventArgs e)
        {
            if (ValidSn())
            {
                if (EditLine == 1 && !txtfirstLine.Text.Contains(SNTag))
                {
                    this.txtfirstLine.Text = this.txtfirstLine.Text + SNTag;
                }
                else if (EditLine == 2 && !txtsecondLine.Text.Contains(SNTag))
                {
                    this.txtsecondLine.Text = this.txtsecondLine.Text + SNTag;
                }
                SavePageInput(localFileData.CurrentPageIndex);
                SavePageSetting(localFileData.CurrentPageIndex);
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
            }
        }

        /// <summary>
        /// Same as the start-field handler, so editing either end of the range gives the same
        /// result.
        /// </summary>
        void txtSnEnd_TextChanged(object sender, EventArgs e)
        {
            if (ValidSn())
            {
                if (EditLine == 1 && !txtfirstLine.Text.Contains(SNTag))
                {
                    this.txtfirstLine.Text = this.txtfirstLine.Text + SNTag;
                }
                else if (EditLine == 2 && !txtsecondLine.Text.Contains(SNTag))
                {
                    this.txtsecondLine.Text = this.txtsecondLine.Text + SNTag;
                }
                SavePageInput(localFileData.CurrentPageIndex);
                SavePageSetting(localFileData.CurrentPageIndex);
                RefreshDgvData(localFileData.CurrentPageIndex);
                RefreshPreview(localFileData.CurrentPageIndex);
            }
        }

        void cmbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void cmbcharSpace_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void chkAutoLength_CheckedChanged(object sender, EventArgs e)
        {
            // Manual length is disabled while auto length is on, matching the print check, which
            // ignores Length for auto-length pages.
            numlength.Enabled = !this.chkAutoLength.Checked;
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }
        void cmbcharWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        void chkDoubleRotate_CheckedChanged(object sender, EventArgs e)
        {
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// Appends the superscript tag to the end of the last focused line, not at the caret; with
        /// EditLine unset nothing is added, but the page is still saved and redrawn.
        /// </summary>
        void btnsup_Click(object sender, EventArgs e)
        {
            if (EditLine == 1)
            {
                this.txtfirstLine.Text = this.txtfirstLine.Text + SUPTag; //上标
            }
            else if (EditLine == 2)
            {
                this.txtsecondLine.Text = this.txtsecondLine.Text + SUPTag;  //上标
            }
            SavePageInput(localFileData.CurrentPageIndex);
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// Same as the superscript button, using the subscript tag.
        /// </summary>
        void btnsub_Click(object sender, EventArgs e)
        {
            if (EditLine == 1)
            {
                this.txtfirstLine.Text = this.txtfirstLine.Text + SUBTag; //下标
            }
            else if (EditLine == 2)
            {
                this.txtsecondLine.Text = this.txtsecondLine.Text + SUBTag;  //下标
            }
            SavePageInput(localFileData.CurrentPageIndex);
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// TEXTTag is added only when the line already contains a superscript or subscript tag, so
        /// a plain line gets no return-to-text marker.
        /// </summary>
        void btnEndsupsub_Click(object sender, EventArgs e)
        {
            if (EditLine == 1)
            {
                if (txtfirstLine.Text.Contains(SUBTag) || txtfirstLine.Text.Contains(SUPTag))
                {
                    this.txtfirstLine.Text = this.txtfirstLine.Text + TEXTTag;  //回到正文
                }
            }
            else if (EditLine == 2)
            {
                if (txtsecondLine.Text.Contains(SUBTag) || txtsecondLine.Text.Contains(SUPTag))
                {
                    this.txtsecondLine.Text = this.txtsecondLine.Text + TEXTTag; //回到正文
                }
            }
            SavePageInput(localFileData.CurrentPageIndex);
            SavePageSetting(localFileData.CurrentPageIndex);
            RefreshDgvData(localFileData.CurrentPageIndex);
            RefreshPreview(localFileData.CurrentPageIndex);
        }

        /// <summary>
        /// Toggles the thread culture between en-US and zh-CN; any other culture is kept and only
        /// the resources are reapplied. The zh-CN checks in this file read CurrentCulture, so later
        /// prompts follow the switch.
        /// </summary>
        void tsmLanguage_Click(object sender, EventArgs e)
        {
            switch (Thread.CurrentThread.CurrentCulture.Name)
            {
                case "en-US":
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                    ApplyResource(this);
                    break;
                case "zh-CN":
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    ApplyResource(this);
                    break;
                default:
                    ApplyResource(this);
                    break;
            }
            //Reinitialize
            InitLocalFileData(localFilePath);
            //Reload data
            RefreshDgvData(localFileData.CurrentPageIndex);
            GetDeviceName();
        }

        #endregion

        #region Right Click Menu
        /// <summary>
        /// Ctrl+V pastes in mode 0, the same mode as the double paste menu item. ModifierKeys must
        /// equal Control exactly, so Ctrl+Shift+V is ignored, and the exact-type check excludes
        /// subclasses of DataGridView.
        /// </summary>
        void dgvData_KeyDown(object sender, KeyEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.V)
            {
                if (sender != null && sender.GetType() == typeof(DataGridView))
                {
                    DataGridViewCellPaste(0);
                }
            }
        }

        /// <summary>
        /// Right click opens the context menu at the cursor; Control.MousePosition is in screen
        /// coordinates, which this Show overload takes.
        /// </summary>
        void dgvData_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        /// <summary>
        /// The three paste menu items differ only in the mode passed: 1 for up, 2 for down, 0 for
        /// double.
        /// </summary>
        void pasteUp_Click(object sender, EventArgs e)
        {
            DataGridViewCellPaste(1);
        }
        void pasteDown_Click(object sender, EventArgs e)
        {
            DataGridViewCellPaste(2);
        }

        void pasteDouble_Click(object sender, EventArgs e)
        {
            DataGridViewCellPaste(0);
        }
        #endregion

        #region Print Control


        /// <summary>
        /// Each print control writes all file-level settings back through SaveFileSetting, so
        /// localFileData follows the controls without a separate save step.
        /// </summary>
        void cmbMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }
        void cmbcuttype_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }

        void numdeepness_ValueChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }

        void numcopy_ValueChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }

        void chkOnebyOne_CheckedChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }
        void numoffsetH_ValueChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }
        void numoffsetV_ValueChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }

        /// <summary>
        /// Range changes are stored at once; the print check reads PrintRangeStart and
        /// PrintRangeEnd from the file data, not from these controls.
        /// </summary>
        void numrangeStart_ValueChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }

        void numrangeEnd_ValueChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }

        void chkprintRange_CheckedChanged(object sender, EventArgs e)
        {
            SaveFileSetting();
        }
        #endregion
    }
}
