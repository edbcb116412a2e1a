/*
 * Builds the folder and file item panels shown in folderContainer and handles how the user works
 * with them: naming and creating a new folder, single and Ctrl multi-selection, hover colouring,
 * drag-and-drop moves into a folder, and double-click navigation into a subfolder. selectFileType
 * picks one of three categories (0, 1 or 2); each has its own cached subdirectory arrays, file
 * arrays, name lists and ImageList, and these are refilled from the current filepath by the
 * matching get…Dir method. Shared fields carry state between handlers: folderPanel is the last
 * clicked tile, selectFileName and folderSelectName hold a single selection, and
 * multipleSelectFileName and selectFolderName hold Ctrl selections. clickCount and
 * clickFolderCount record whether the last mouse-down was a plain left click on a file or on a
 * folder. The tile builders read the category's dirname array to choose an insertion index, so the
 * matching get…Dir call has to run before they do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using NoPass.shadow;
using NoPass.Observer;
using NoPass.Utils;

namespace NoPass.Forms
{
    public partial class MainFunction : SkinMain,ComObserver,TransObserver
    {
        #region 新建文件夹
        /// <summary>
        /// Picks the first free name of the form base, "base (1)", "base (2)" and so on among the
        /// current category's subdirectories. It adds a tile for that name in the active view
        /// style, creates the directory on disk, and then opens rename on the new tile.
        /// </summary>
        private void newFolder_Click(object sender, EventArgs e)
        {
            DirectoryInfo[] dir = new DirectoryInfo[1];
            string currentPath = "";
            int index = 0;
            folderName = "新建文件夹";
            // All three name lists are cleared, but only the list for the selected category is
            // refilled by the get…Dir call below.
            mypicname.Clear();
            myvideoname.Clear();
            mydocname.Clear();
            // Joins the non-empty texts of the flowLayoutPanel2 controls, each followed by a
            // backslash, to form the relative path under which the new directory is created.
            foreach (Control cl in flowLayoutPanel2.Controls)
            {
                if (cl.Text != "")
                {
                    currentPath += cl.Text + "\\";
                }
            }
            List<int> index_list = new List<int>();
            // Refreshes the category's listing so that both the name check and the later
            // dirname.Length index see the folders that exist before this one is created.
            if (selectFileType == 0)
            {
                getPicDir();
                dir = new DirectoryInfo[picChildDir.Length];
                dir = picChildDir;
            }
            else if (selectFileType == 1)
            {
                getVideoDir();
                dir = new DirectoryInfo[videoChildDir.Length];
                dir = videoChildDir;
            }
            if (selectFileType == 2)
            {
                getDocDir();
                dir = new DirectoryInfo[docChildDir.Length];
                dir = docChildDir;
            }
            // Collects the suffix numbers already in use: 0 for the bare base name, and k for an
            // exact match of "base (k)". Only k from 1 to dir.Length - 1 is tried; with n folders
            // the smallest free number is at most n, so larger suffixes can never change the
            // result.
            foreach (DirectoryInfo dr in dir)
            {
                if (dr.Name == folderName)
                {
                    index_list.Add(0);
                }
                if (dr.Name.Contains(folderName))
                {
                    index = 1;
                    for (; index < dir.Length; index++)
                    {
                        string associateName = folderName + " (" + index + ")";
                        if (associateName == dr.Name)
                        {
                            index_list.Add(index);
                            break;
                        }
                    }
                }
            }
            // Takes the smallest non-negative number that is not in the sorted list. For example,
            // existing "base", "base (1)" and "base (3)" give [0,1,3], the walk stops at 2, and
            // the new name is "base (2)". When no matching folder exists the list is empty, index
            // stays 0, and the bare base name is used.
            index_list.Sort();
            index = 0;
            foreach (int i in index_list)
            {
                if (i != index)
                    break;
                index++;
            }
            if (index != 0)
            {
                folderName = folderName + " (" + index + ")";
            }
            if (isBigPicSelect)
            {
                bigFolderItem(folderName);
            }
            else
            {
                smallFolderItem(folderName);
            }
            // The directory is created after the tile is added, so the insertion index used by the
            // tile builder still counts only the folders that existed before.
            Directory.CreateDirectory(safeBoxBackupPath + "Encrypt\\" + currentPath + folderName + "\\");
            // The new tile was placed at index dirname.Length + 1, after the title at index 0 and
            // the existing folders. That slot is picked up here so that reName_Click acts on the
            // new folder's panel.
            if (selectFileType == 0)
            {
                folderPanel = (Panel)folderContainer.Controls[picdirname.Length + 1];
            }
            else if (selectFileType == 1)
            {
                folderPanel = (Panel)folderContainer.Controls[videodirname.Length + 1];
            }
            else if (selectFileType == 2)
            {
                folderPanel = (Panel)folderContainer.Controls[docdirname.Length + 1];
            }
            reName_Click(null,null);
        }
        #endregion
        #region childItems

        #region 文件ITEM
        /// <summary>
        /// Handles mouse-down on a file item panel. With Ctrl held it toggles the item in
        /// multipleSelectFileName. Otherwise it makes the item the single selection, highlights
        /// only that item, records its position in fileSelectIndex, and on a single left click
        /// starts a drag of the panel.
        /// </summary>
        private void fileItem_MouseDown(object sender, MouseEventArgs e)
        {
            encFileName = "";
            clickFolderCount = 0;
            // clickCount survives only when it is exactly 1, which means the previous file
            // mouse-down was a plain left click. Any other value is reset.
            if (clickCount != 1)
            {
                clickCount = 0;
            }
            //ctrl组合键
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                int count = 0;
                // On the first Ctrl-click after a plain left click, the earlier single file and
                // folder selections move into the multi-selection lists, so the item clicked first
                // stays selected. Otherwise only a pending folder selection is kept.
                if (clickCount == 1)
                {
                    clickCount = 0;
                    if (selectFileName != "")
                    {
                        multipleSelectFileName.Add(selectFileName);
                        selectFileName = "";
                    }
                    if (folderSelectName != "")
                    {
                        selectFolderName.Add(folderSelectName);
                        folderSelectName = "";
                    }
                }
                else
                {
                    selectFileName = "";
                    if (folderSelectName != "")
                    {
                        selectFolderName.Add(folderSelectName);
                        folderSelectName = "";
                    }
                }
                multipleSelect = true;
                // Toggles the item, matched by the text of its first child control. If it is
                // already in the list it is removed and un-highlighted. The method returns at once
                // because continuing the foreach over a list that has just changed would throw.
                foreach (string fName in multipleSelectFileName)
                {
                    if (((Control)sender).Controls[0].Text.Equals(fName))
                    {
                        multipleSelectFileName.RemoveAt(count);
                        ((Control)sender).BackColor = Color.White;
                        return;
                    }
                    count++;
                }
                multipleSelectFileName.Add(((Control)sender).Controls[0].Text);
                ((Control)sender).BackColor = FormConstUtil.listSelectColor;
            }
            else
            {
                if (e.Button == MouseButtons.Right)
                {
                    // A right-click while both folders and files are multi-selected hides the
                    // rename and recover entries, because those actions only make sense for a
                    // single item.
                    if (selectFolderName.Count != 0 && multipleSelectFileName.Count != 0)
                    {
                        reName.Visible = false;
                        recoverFile.Visible = false;
                    }
                }
                if (e.Button == MouseButtons.Left)
                {
                    folderSelectName = "";
                    selectFolderName.Clear();
                    recoverFile.Visible = true;
                    multipleSelectFileName.Clear();
                    // After a left click clickCount always ends at 1, whether it was 0 or 1
                    // before. The next Ctrl-click uses this to bring the single selection into the
                    // multi-selection.
                    if (clickCount == 1)
                    {
                        clickCount = 0;
                    }
                    clickCount++;
                }
                // Takes the single-selection path after a left click, since that clears the list.
                // After a right click it is taken only when no files are multi-selected.
                if (multipleSelectFileName.Count == 0)
                {
                    multipleSelect = false;
                    encFileName = ((Control)sender).Controls[0].Text;
                    selectFileName = encFileName;
                    if (!sender.Equals(folderPanel))
                    {
                        folderPanel.BackColor = Color.White;
                    }
                    folderPanel = (Panel)sender;
                    fileSelectIndex = 0;
                    // fileSelectIndex is the panel's position among all of folderContainer's
                    // controls, counting the title control at index 0.
                    foreach (Control cl in folderContainer.Controls)
                    {
                        if (sender.Equals(cl))
                            break;
                        fileSelectIndex++;
                    }
                    // Highlights every control whose first child has the same text as the clicked
                    // item, and turns every other control white.
                    foreach (Control cl in folderContainer.Controls)
                    {
                        if (((Control)sender).Controls[0].Text.Equals(cl.Controls[0].Text))
                        {
                            ((Control)sender).BackColor = FormConstUtil.listSelectColor;
                        }
                        else
                        {
                            cl.BackColor = Color.White;
                        }
                    }
                    // DoDragDrop returns only when the drag ends, so the move flags must be set
                    // before it. The flags tell folderItem_DragDrop that a file is being moved,
                    // using encFileName and folderPanel set above.
                    if (e.Clicks != 2 && e.Button == MouseButtons.Left)
                    {
                        isFolderMove = false;
                        isFileMove = true;
                        ((Control)sender).DoDragDrop(sender, DragDropEffects.Move);
                    }
                    isFileSelect = true;
                    ((Control)sender).BackColor = FormConstUtil.listSelectColor;
                }
            }
            folderContainerTitle.BackColor = FormConstUtil.gray;

        }
        /// <summary>
        /// Child controls pass their events on to the parent panel's handler, so a click on the
        /// icon or the label acts like a click on the whole item.
        /// </summary>
        private void fileChildItem_MouseDown(object sender, MouseEventArgs e)
        {
            fileItem_MouseDown(((Control)sender).Parent, e);
        }
        /// <summary>
        /// Moves focus to the container on a plain click. A Ctrl-click returns first so that
        /// multi-selection is not disturbed.
        /// </summary>
        private void folderItem_Click(object sender, EventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                return;
            }
            this.folderContainer.Select();
        }

        private void folderSubitem_DragDrop(object sender, DragEventArgs e)
        {
            folderItem_DragDrop(((Control)sender).Parent, e);
        }

        private void folderSubitem_DragEnter(object sender, DragEventArgs e)
        {
            folderItem_DragEnter(((Control)sender).Parent, e);
        }
        /// <summary>
        /// Runs when a dragged item is dropped on a folder tile. For a file, the file is copied
        /// into the target folder and the original is then deleted; File.Copy does not overwrite,
        /// so a file with the same name already in the target throws before the delete runs. For a
        /// folder, the target path is created if needed and the folder is moved into it. In both
        /// cases the dragged panel is removed from the view.
        /// </summary>
        private void folderItem_DragDrop(object sender, DragEventArgs e)
        {
            moveIndex = 0;
            // The drop target is searched for among the container's controls, and moveIndex is
            // left at its position. The move itself runs only when the target is found.
            foreach (Control cl in folderContainer.Controls)
            {
                if (sender.Equals(cl))
                {
                    if (isFileMove)
                    {
                        File.Copy(filepath + encFileName, filepath + ((Panel)sender).Controls[0].Text + "\\" + encFileName);
                        folderContainer.Controls.Remove(folderPanel);
                        File.Delete(filepath + encFileName);
                    }
                    else if (isFolderMove)
                    {
                        if (!Directory.Exists(filepath + ((Panel)sender).Controls[0].Text + "\\"))
                        {
                            Directory.CreateDirectory(filepath + ((Panel)sender).Controls[0].Text + "\\");
                        }
                        Directory.Move(filepath + folderName, filepath + ((Panel)sender).Controls[0].Text + "\\" + folderName);
                        folderContainer.Controls.Remove(folderPanel);
                    }
                    break;
                }
                moveIndex++;
            }
        }
        private void folderItem_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }
        //子项double click事件
        private void folderSubitem_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            item_MouseDoubleClick(((Control)sender).Parent, e);
        }
        /// <summary>
        /// Builds a list-row folder tile: an icon and a name label inside a panel whose width
        /// follows the form width. For example, a form 1200 pixels wide gives 700 + 200 = 900.
        /// Events from the children are passed to the panel's handlers.
        /// </summary>
        private void smallFolderItem(string folderName)
        {
            Panel panel5 = new Panel();
            PictureBox pictureBox1 = new PictureBox();
            Label label2 = new Label();
            label2.AllowDrop = true;
            label2.AutoSize = false;
            label2.Location = new Point(73, 9);
            label2.Name = "label2";
            label2.Size = new Size(95, 17);
            label2.TabIndex = 1;
            label2.Text = folderName;
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // Child events are sent through forwarding handlers that call the panel handler with
            // Parent, so selection, drag and hover always act on the tile panel.
            label2.MouseDown += new MouseEventHandler(childItem_MouseDown);
            label2.MouseDoubleClick += new MouseEventHandler(subitem_MouseDoubleClick);
            label2.DragDrop += new DragEventHandler(folderSubitem_DragDrop);
            label2.DragEnter += new DragEventHandler(folderSubitem_DragEnter);
            label2.Click += new EventHandler(folderSubitem_Click);
            label2.MouseMove += new MouseEventHandler(folderSubitem_MouseMove);
            label2.MouseLeave += new EventHandler(folderSubitem_MouseLeave);
            toolTip1.SetToolTip((Control)label2, label2.Text);
            panel5.AllowDrop = true;
            panel5.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            panel5.Location = new Point(3, 51);
            panel5.Name = "panel5";
            panel5.Size = new Size(700 + (this.Width - 1000), 35);
            panel5.TabIndex = 1;
            panel5.MouseDoubleClick += new MouseEventHandler(item_MouseDoubleClick);
            panel5.ContextMenuStrip = this.contextMenuStrip5;
            panel5.MouseDown += new MouseEventHandler(folderItem_MouseDown);
            panel5.DragDrop += new DragEventHandler(folderItem_DragDrop);
            panel5.DragEnter += new DragEventHandler(folderItem_DragEnter);
            panel5.Click += new EventHandler(folderItem_Click);
            panel5.MouseMove += new MouseEventHandler(folderItem_MouseMove);
            panel5.MouseLeave += new EventHandler(folderItem_MouseLeave);
            panel5.Margin = new Padding(3, 0, 0, 0);
            panel5.Paint += new PaintEventHandler(folderItem_Paint);
            toolTip1.SetToolTip((Control)panel5, label2.Text);

            pictureBox1.AllowDrop = true;
            pictureBox1.Location = new Point(Fenvolin_HTTOPLEFT, 2);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(40,38);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Image = global::NoPass.Properties.Resources.small_folder;
            pictureBox1.MouseDown += new MouseEventHandler(childItem_MouseDown);
            pictureBox1.MouseDoubleClick += new MouseEventHandler(subitem_MouseDoubleClick);
            pictureBox1.DragDrop += new DragEventHandler(folderSubitem_DragDrop);
            pictureBox1.DragEnter += new DragEventHandler(folderSubitem_DragEnter);
            pictureBox1.Click += new EventHandler(folderSubitem_Click);
            pictureBox1.MouseMove += new MouseEventHandler(folderSubitem_MouseMove);
            pictureBox1.MouseLeave += new EventHandler(folderSubitem_MouseLeave);
            toolTip1.SetToolTip((Control)pictureBox1, label2.Text);

            // The label is added first so that Controls[0] is the label. Every handler reads the
            // folder name as Controls[0].Text.
            panel5.Controls.Add(label2);
            panel5.Controls.Add(pictureBox1);
            folderContainer.Controls.Add(panel5);
            // Places the tile at dirname.Length + 1, which is after the title at index 0 and the
            // existing folders. For example, three existing folders give index 4. Categories
            // outside 0 to 2 leave the index at 0.
            int controlIndex = 0;
            if (selectFileType == 0)
            {
                controlIndex = picdirname.Length + 1;
            }
            else if (selectFileType == 1)
            {
                controlIndex = videodirname.Length + 1;
            }
            else if (selectFileType == 2)
            {
                controlIndex = docdirname.Length + 1;
            }
            this.folderContainer.Controls.SetChildIndex(panel5, controlIndex);
        }
        private void subitem_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            item_MouseDoubleClick(((Control)sender).Parent, e);
        }
        
        #endregion

        #region 文件夹ITEM
        private void childItem_MouseDown(object sender, MouseEventArgs e)
        {
            folderItem_MouseDown(((Control)sender).Parent, e);
        }
        /// <summary>
        /// Handles mouse-down on a folder tile. It mirrors fileItem_MouseDown: Ctrl toggles the
        /// tile in selectFolderName, a plain click makes it the single selection and records its
        /// position in selectFolderContainerIndex, and a right click outside a mixed
        /// multi-selection highlights it for the context menu.
        /// </summary>
        private void folderItem_MouseDown(object sender, MouseEventArgs e)
        {
            folderPanel = (Panel)sender;
            // Resetting clickCount means a later Ctrl-click on a file does not treat an earlier
            // file click as the last plain left click.
            clickCount = 0;
            this.folderContainer.Select();
            selectFolderContainerIndex = 0;
            if (clickFolderCount != 1)
            {
                clickFolderCount = 0;
            }
            //ctrl组合键
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                //判断是否已选中
                int count = 0;
                clickCount = 0;
                // folderName is left unchanged while isTextChange is set; otherwise it follows the
                // clicked tile.
                if (!isTextChange)
                {
                    folderName = ((Control)sender).Controls[0].Text;
                }
                // clickFolderCount is 1 only after a plain left click on a folder. In that case
                // the earlier single folder and file selections move into the multi-selection
                // lists; otherwise only a pending file selection is kept.
                if (clickFolderCount == 1)
                {
                    clickFolderCount = 0;
                    if (folderSelectName != "")
                    {
                        selectFolderName.Add(folderSelectName);
                        folderSelectName = "";
                    }
                    if (selectFileName != "")
                    {
                        multipleSelectFileName.Add(selectFileName);
                        selectFileName = "";
                    }
                }
                else
                {
                    folderSelectName = "";
                    if (selectFileName != "")
                    {
                        multipleSelectFileName.Add(selectFileName);
                        selectFileName = "";
                    }
                }
                multipleSelectFolder = true;
                // Same toggle as for files. The method returns right after RemoveAt so that the
                // foreach does not go on over a modified list.
                foreach (string fName in selectFolderName)
                {
                    if (((Control)sender).Controls[0].Text.Equals(fName))
                    {
                        selectFolderName.RemoveAt(count);
                        ((Control)sender).BackColor = Color.White;
                        return;
                    }
                    count++;
                }
                selectFolderName.Add(((Control)sender).Controls[0].Text);
                ((Control)sender).BackColor = FormConstUtil.listSelectColor;
            }
            else
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (selectFolderName.Count != 0 && multipleSelectFileName.Count != 0)
                    {
                        reName.Visible = false;
                        recoverFile.Visible = false;
                    }
                    else
                    {
                        encFileName = "";
                        folderName = ((Control)sender).Controls[0].Text;
                        ((Control)sender).BackColor = FormConstUtil.listSelectColor;
                    }
                }
                if (e.Button == MouseButtons.Left)
                {
                    selectFileName = "";
                    multipleSelectFileName.Clear();
                    reName.Visible = true;
                    selectFolderName.Clear();
                    // After a left click clickFolderCount always ends at 1, which marks a plain
                    // left click for the next Ctrl-click.
                    if (clickFolderCount == 1)
                    {
                        clickFolderCount = 0;
                    }
                    clickFolderCount++;
                }
                if (!isTextChange)
                {
                    folderName = ((Control)sender).Controls[0].Text;
                    folderSelectName = folderName;
                }
                // When no folders are multi-selected, every other control is turned white, the
                // tile's index in the container is counted, and the tile is highlighted. isSelect
                // tells the hover handlers to leave the selected tile's colour alone.
                if (selectFolderName.Count == 0)
                {
                    foreach (Control cl in folderContainer.Controls)
                    {
                        if (!sender.Equals(cl))
                        {
                            cl.BackColor = Color.White;
                        }
                    }
                    foreach (Control cl in folderContainer.Controls)
                    {
                        if (sender.Equals(cl))
                            break;
                        selectFolderContainerIndex++;
                    }
                    isSelect = true;
                    ((Control)sender).BackColor = FormConstUtil.listSelectColor;
                }
            }
            folderContainerTitle.BackColor = FormConstUtil.gray;
        }

        private void fileChildItem_Leave(object sender, EventArgs e)
        {
        }

        private void childItem_TextChanged(object sender, EventArgs e)
        {
        }
        private void folderItem_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Adds one large tile per subdirectory in array order, and increments i once for each.
        /// </summary>
        private void AddDir(DirectoryInfo[] diritems)
        {
            foreach (DirectoryInfo di in diritems)
            {
                bigFolderItem(di.Name);
                i++;
            }
        }


        #endregion

        /// <summary>
        /// Opens the double-clicked folder. It adds the folder name to viewFolderName, appends it
        /// and a backslash to filepath, and rebuilds the container from the picture-category
        /// listing of the new path. The title control is added back first, so it sits at index 0
        /// again before any tile is inserted.
        /// </summary>
        private void item_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            mypicname.Clear();
            MyPicImageList.Images.Clear();
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            viewFolderName.Add(((Panel)sender).Controls[0].Text);
            filepath = filepath + ((Panel)sender).Controls[0].Text + "\\";
            getPicDir();
            if (isBigPicSelect)
            {
                AddDir(picChildDir);
                AddItemsToEncFileContainer(mypicname, MyPicImageList);
            }
            else
            {
                folderItems(picChildDir);
                fileItems(myPic, MyPicImageList);
            }
            // A title button for the opened folder is added, and folderName is cleared so that no
            // folder stays current after navigation.
            addTitleButton(((Panel)sender).Controls[0].Text);
            folderName = "";
        }
        #region
        /// <summary>
        /// Rereads the current filepath for the picture category. Subfolders are stored as
        /// DirectoryInfo objects and as path strings. For each file an icon and its name are added
        /// in the same order, so image i in MyPicImageList always belongs to name i in mypicname.
        /// </summary>
        private void getPicDir()
        {
            picChildDir = null;
            picdirname = null;
            myPic = null;
            MyPicImageList.Images.Clear();
            mypicname.Clear();
            DirectoryInfo thisFolder = new DirectoryInfo(filepath);
            picChildDir = thisFolder.GetDirectories();
            picdirname = Directory.GetDirectories(filepath);
            myPic = Util.FileEnum(filepath);
            Icon icon;
            for (int i = 0; i < myPic.Length; i++)
            {
                icon = Util.GetFileIcon(myPic[i].FullName);
                MyPicImageList.Images.Add(icon);
                mypicname.Add(myPic[i].Name);
            }   
        }
        /// <summary>
        /// Same refresh as getPicDir, for the video category's arrays, name list and image list.
        /// </summary>
        private void getVideoDir()
        {
            videoChildDir = null;
            videodirname = null;
            myVideo = null;
            MyVideoImageList.Images.Clear();
            myvideoname.Clear();
            DirectoryInfo thisFolder = new DirectoryInfo(filepath);
            //获取目录
            videoChildDir = thisFolder.GetDirectories();
            videodirname = Directory.GetDirectories(filepath);
            myVideo = Util.FileEnum(filepath);
            Icon icon;
            for (int i = 0; i < myVideo.Length; i++)
            {
                icon = Util.GetFileIcon(myVideo[i].FullName);
                MyVideoImageList.Images.Add(icon);
                myvideoname.Add(myVideo[i].Name);
            }
        }
        /// <summary>
        /// Same refresh as getPicDir, for the document category's arrays, name list and image list.
        /// </summary>
        private void getDocDir()
        {
            docChildDir = null;
            docdirname = null;
            myDoc = null;
            MyDocImageList.Images.Clear();
            mydocname.Clear();
            DirectoryInfo thisFolder = new DirectoryInfo(filepath);
            docChildDir = thisFolder.GetDirectories();
            docdirname = Directory.GetDirectories(filepath);
            myDoc = Util.FileEnum(filepath);
            Icon icon;
            for (int i = 0; i < myDoc.Length; i++)
            {
                icon = Util.GetFileIcon(myDoc[i].FullName);
                MyDocImageList.Images.Add(icon);
                mydocname.Add(myDoc[i].Name);
            }
        }
        /// <summary>
        /// Clears the container, adds the title back at index 0, and redraws the picture category
        /// for the current filepath: large tiles plus file items in the large view, or rows through
        /// folderItems and fileItems in the small view.
        /// </summary>
        private void getPic(string filepath)
        {
            mypicname.Clear();
            MyPicImageList.Images.Clear();
            folderContainer.Controls.Clear();
            folderContainer.Controls.Add(folderContainerTitle);
            getPicDir();
            if (isBigPicSelect)
            {
                AddDir(picChildDir);
                AddItemsToEncFileContainer(mypicname, MyPicImageList);
            }
            else
            {
                folderItems(picChildDir);
                fileItems(myPic, MyPicImageList);
            }
        }
        /// <summary>
        /// Redraws the video category in the current view style. Unlike getPic it does not clear
        /// folderContainer, so its items are added to whatever the container already holds.
        /// </summary>
        private void getVideo(string filepath)
        {
            myvideoname.Clear();
            MyVideoImageList.Images.Clear();
            getVideoDir();
            if (isBigPicSelect)
            {
                AddDir(videoChildDir);
                AddItemsToEncFileContainer(myvideoname, MyVideoImageList);
            }
            else
            {
                folderItems(videoChildDir);
                fileItems(myVideo, MyVideoImageList);
            }
        }
        /// <summary>
        /// Redraws the document category like getVideo, also without clearing folderContainer
        /// first.
        /// </summary>
        private void getDoc(string filepath)
        {
            mydocname.Clear();
            MyDocImageList.Images.Clear();
            getDocDir();
            if (isBigPicSelect)
            {
                AddDir(docChildDir);
                AddItemsToEncFileContainer(mydocname, MyDocImageList);
            }
            else
            {
                folderItems(docChildDir);
                fileItems(myDoc, MyDocImageList);
            }
        }
        /// <summary>
        /// Attached only to large tiles, after folderItem_DragDrop, so both run on one drop in that
        /// order. It looks for selectItem in the container, copies selectfilename into the target
        /// folder, and removes the control at the index found. If selectItem is not in the
        /// container, nothing happens.
        /// </summary>
        private void item_DragDrop(object sender, DragEventArgs e)
        {
                moveIndex = 0;
                foreach (Control cl in folderContainer.Controls)
                {
                    if (cl.Equals(selectItem))
                    {
                        File.Copy(filepath + selectfilename, filepath + ((Panel)sender).Controls[0].Text + "\\" + selectfilename);
                        folderContainer.Controls.RemoveAt(moveIndex);
                        break;
                    }
                    moveIndex++;
                }
        }

        private void item_DragEnter(object sender, DragEventArgs e)
        {
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Hover colouring for a tile. Nothing changes while Ctrl is held or while folders are
        /// multi-selected. When a tile is selected (isSelect), that tile, folderPanel, keeps its
        /// selection colour.
        /// </summary>
        private void folderItem_MouseMove(object sender,MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                return;
            }
            if (selectFolderName.Count == 0)
            {
                if (!isSelect)
                {
                    ((Control)sender).BackColor = FormConstUtil.safeBoxItemMoveColor;
                }
                else
                {
                    if (!sender.Equals(folderPanel))
                    {
                        ((Control)sender).BackColor = FormConstUtil.safeBoxItemMoveColor;
                    }
                    
                }
            }          
        }
        /// <summary>
        /// Restores white when the pointer leaves a tile, under the same Ctrl, multi-selection and
        /// selected-tile rules as the hover handler, so the two stay consistent.
        /// </summary>
        private void folderItem_MouseLeave(object sender, EventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                return;
            }
            if (selectFolderName.Count == 0)
            {
                if (!isSelect)
                {
                    ((Control)sender).BackColor = Color.White;
                }
                else
                {
                    if (!sender.Equals(folderPanel))
                    {
                        ((Control)sender).BackColor = Color.White;
                    }
                    
                }
            }
        }
        private void folderSubitem_MouseMove(object sender, MouseEventArgs e)
        {
            folderItem_MouseMove(((Control)sender).Parent, e);
        }
        private void folderSubitem_MouseLeave(object sender, EventArgs e)
        {
            folderItem_MouseLeave(((Control)sender).Parent, e);
        }
        #endregion

        /// <summary>
        /// Builds a large folder tile: a folder image above a centred name label in an 87×89 panel.
        /// It has the same event forwarding and insertion index rule as smallFolderItem, plus
        /// item_DragDrop as a second drop handler.
        /// </summary>
        private void bigFolderItem(string folderName)
        {
            Panel panel1 = new Panel();
            Label textBox1 = new Label();
            PictureBox pictureBox1 = new PictureBox();
            // 
            // textBox1
            // 
            textBox1.BackColor = Color.Transparent;
            textBox1.BorderStyle = BorderStyle.None;
            textBox1.Location = new Point(0, 68);
            textBox1.AutoSize = false;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(87, 18);
            textBox1.TabIndex = 1;
            textBox1.Text = folderName;
            textBox1.Leave += new EventHandler(fileChildItem_Leave);
            textBox1.TextChanged += new EventHandler(childItem_TextChanged);
            textBox1.TextAlign = ContentAlignment.MiddleCenter;
            textBox1.MouseDown += new MouseEventHandler(childItem_MouseDown);
            textBox1.MouseDoubleClick += new MouseEventHandler(folderSubitem_MouseDoubleClick);
            textBox1.DragDrop += new DragEventHandler(folderSubitem_DragDrop);
            textBox1.DragEnter += new DragEventHandler(folderSubitem_DragEnter);
            textBox1.MouseMove += new MouseEventHandler(folderSubitem_MouseMove);
            textBox1.MouseLeave += new EventHandler(folderSubitem_MouseLeave);
            toolTip1.SetToolTip((Control)textBox1, textBox1.Text);
            // 
            // panel1
            // 
            panel1.AllowDrop = true;
            panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            panel1.BorderStyle = BorderStyle.None;
            panel1.Location = new Point(136, 648);
            panel1.Name = "panel1";
            panel1.Size = new Size(87, 89);
            panel1.TabIndex = 0;
            panel1.MouseDoubleClick += new MouseEventHandler(item_MouseDoubleClick);
            panel1.ContextMenuStrip = this.contextMenuStrip5;
            panel1.MouseDown +=new MouseEventHandler(folderItem_MouseDown);
            panel1.DragDrop += new DragEventHandler(folderItem_DragDrop);
            panel1.DragEnter += new DragEventHandler(folderItem_DragEnter);
            panel1.Click += new EventHandler(folderItem_Click);
            panel1.MouseMove += new MouseEventHandler(folderItem_MouseMove);
            panel1.MouseLeave += new EventHandler(folderItem_MouseLeave);
            panel1.Margin = new Padding(0, 0, 0, 0);
            toolTip1.SetToolTip((Control)panel1, textBox1.Text);
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Location = new Point(7, -3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(70, 74);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.Image = global::NoPass.Properties.Resources.big_folder;
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.Leave += new EventHandler(fileChildItem_Leave);
            pictureBox1.TextChanged += new EventHandler(childItem_TextChanged);
            pictureBox1.MouseDown += new MouseEventHandler(childItem_MouseDown);
            
            pictureBox1.MouseDoubleClick += new MouseEventHandler(folderSubitem_MouseDoubleClick);
            pictureBox1.DragDrop += new DragEventHandler(folderSubitem_DragDrop);
            pictureBox1.DragEnter += new DragEventHandler(folderSubitem_DragEnter);
            pictureBox1.MouseMove += new MouseEventHandler(folderSubitem_MouseMove);
            pictureBox1.MouseLeave += new EventHandler(folderSubitem_MouseLeave);
            pictureBox1.Click += new EventHandler(folderSubitem_Click);
            toolTip1.SetToolTip((Control)pictureBox1, textBox1.Text);

            // The label is added first so that Controls[0].Text is the folder name, which the
            // handlers rely on.
            panel1.Controls.Add(textBox1);
            panel1.Controls.Add(pictureBox1);
            panel1.DragDrop += new DragEventHandler(item_DragDrop);
            panel1.DragEnter += new DragEventHandler(item_DragEnter);
            folderContainer.Controls.Add(panel1);
            // Inserts the tile after the title and the folders counted by the category's dirname
            // array, so folders stay ahead of file items. This needs the matching get…Dir to have
            // run already.
            int controlIndex = 0;
            if (selectFileType == 0)
            {
                controlIndex = picdirname.Length + 1;
            }
            else if (selectFileType == 1)
            {
                controlIndex = videodirname.Length + 1;
            }
            else if (selectFileType == 2)
            {
                controlIndex = docdirname.Length + 1;
            }
            this.folderContainer.Controls.SetChildIndex(panel1, controlIndex);
        }

        /// <summary>
        /// Adds one file item per name and pairs name i with image i. This relies on the get…Dir
        /// methods filling both lists in the same order; an image list shorter than the name list
        /// throws.
        /// </summary>
        private void AddItemsToEncFileContainer(List<string> fileName,ImageList imgList)
        {
            int i = 0;
            foreach (string cs in fileName)
            {
                fileSubitem(cs, imgList.Images[i]);
                i++;
            }
        }
        /// <summary>
        /// Adds a file item for the most recently appended entry only. It takes the name at
        /// position fileName.Count - 1 from the selected category's list, and the last image in
        /// imgList. For example, with five names it uses index 4 and the fifth image.
        /// </summary>
        private void AddItemToEncFileContainer(List<string> fileName, ImageList imgList)
        {
            string s = "";
            if (selectFileType == 0)
            {
                s = mypicname[fileName.Count - 1];
            }
            else if (selectFileType == 1)
            {
                s = myvideoname[fileName.Count - 1];
            }
            else if (selectFileType == 2)
            {
                s = mydocname[fileName.Count - 1];
            }
            fileSubitem(s, imgList.Images[imgList.Images.Count - 1]);
        }
        #endregion
    }
}
